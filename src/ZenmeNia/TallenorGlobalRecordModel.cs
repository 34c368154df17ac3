using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Launch count and total play time in seconds, for analytics. The boot calls StartSession
	/// once; SaveDuration keeps the time played when the app pauses or quits.
	/// </summary>
	public class TallenorGlobalRecordModel
	{
		const string SessionKey = "GlobalRecord_SessionNumber";
		const string DurationKey = "GlobalRecord_GameDuration";

		float m_SessionStart;

		public int SessionNumber{
			get{ return PlayerPrefs.GetInt (SessionKey, 0); }
		}

		public int GameDuration{
			get{ return PlayerPrefs.GetInt (DurationKey, 0) + (int)(Time.realtimeSinceStartup - m_SessionStart); }
		}

		public void StartSession(){
			PlayerPrefs.SetInt (SessionKey, SessionNumber + 1);
			PlayerPrefs.Save ();
			m_SessionStart = Time.realtimeSinceStartup;
		}

		public void SaveDuration(){
			PlayerPrefs.SetInt (DurationKey, GameDuration);
			PlayerPrefs.Save ();
			m_SessionStart = Time.realtimeSinceStartup;
		}
	}
}
