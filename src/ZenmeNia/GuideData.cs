using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// First-time guide steps. Every step is enabled until it is finished; finished steps are
	/// saved in PlayerPrefs.
	/// </summary>
	public static class GuideData
	{
		const string KeyPrefix = "GuideFinished_";

		/// <summary>
		/// The main guide sequence, from dressup up to the makeup step on the map.
		/// </summary>
		static readonly string[] MainGuideKeys = new string[]{
			"guide_dressup", "guide_contest", "guide_skatestore", "guide_dailybonus", "guide_dailybonus_button", "guide_map_makeup"
		};

		public static bool GetGuideEnable(string pKey){
			return PlayerPrefs.GetInt (KeyPrefix + pKey, 0) == 0;
		}

		public static void SetGuideFinished(string pKey){
			PlayerPrefs.SetInt (KeyPrefix + pKey, 1);
			PlayerPrefs.Save ();
		}

		/// <summary>
		/// Ends the main guide sequence: its steps not yet played are finished too. The later
		/// story guides stay enabled.
		/// </summary>
		public static void SetGuideOver(){
			foreach (string _key in MainGuideKeys) {
				PlayerPrefs.SetInt (KeyPrefix + _key, 1);
			}
			PlayerPrefs.Save ();
		}
	}
}
