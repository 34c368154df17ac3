using System;
using UnityEngine;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// A timer whose target time is saved in PlayerPrefs. A new timer has already reached its
	/// target; ChangeInterval with pIsChangeTagetTime starts the next interval from now.
	/// </summary>
	public class GameGLDTimerData : ITallenorTimerData
	{
		readonly string m_Key;

		public GameGLDTimerData(string pKey, TimeSpan pInterval){
			m_Key = pKey;
			IntervalTime = pInterval;
		}

		public DateTime TargetTime{
			get{ return new DateTime (long.Parse (PlayerPrefs.GetString (m_Key, "0"))); }
		}

		public TimeSpan IntervalTime{ get; private set; }

		public bool IsTargetReached{
			get{ return DateTime.Now >= TargetTime; }
		}

		public bool IsTiming{
			get{ return !IsTargetReached; }
		}

		/// <summary>
		/// How many intervals ran to their end before the timer was started again.
		/// </summary>
		public int FinishCount{
			get{ return PlayerPrefs.GetInt (m_Key + "_FinishCount", 0); }
		}

		public void ChangeInterval(TimeSpan pInterval, bool pIsChangeTagetTime = false){
			IntervalTime = pInterval;
			if (pIsChangeTagetTime) {
				if (IsTargetReached) {
					PlayerPrefs.SetInt (m_Key + "_FinishCount", FinishCount + 1);
				}
				PlayerPrefs.SetString (m_Key, (DateTime.Now + pInterval).Ticks.ToString ());
				PlayerPrefs.Save ();
			}
		}

		/// <summary>
		/// No local notifications are scheduled here, so the text is not kept.
		/// </summary>
		public void ChangeNotificationText(string pNotificationText){
		}
	}
}
