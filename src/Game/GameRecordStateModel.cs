/*
 * Loads the player's record from PlayerPrefs when it is constructed and writes it back through
 * PublicSave. When a key is absent, the record starts on Ballet with zero contests. SetData stores
 * any value in its string form and saves at once, so each call rewrites all four keys.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Game
{
	/// <summary>
	/// The player's record: every role's progress, the chosen role, the number of contests and
	/// general flags. Each part is kept under its own PlayerPrefs key as LitJson.
	/// </summary>
	public class GameRecordStateModel
	{
		const string RoleDBKey = "GameRecordState_roleDB";
		const string RoleIDKey = "GameRecordState_CurrentRoleID";
		const string DanceTimeKey = "GameRecordState_EnterDanceTime";
		const string DataKey = "GameRecordState_Data";

		public List<GameRoleDB> roleDB = new List<GameRoleDB> ();
		public int EnterDanceTime;
		Dictionary<string, string> m_Data = new Dictionary<string, string> ();

		public GameRoleID CurrentRoleID{ get; set; }

		public GameRecordStateModel(){
			CurrentRoleID = (GameRoleID)PlayerPrefs.GetInt (RoleIDKey, (int)GameRoleID.Ballet);
			EnterDanceTime = PlayerPrefs.GetInt (DanceTimeKey, 0);
			if (PlayerPrefs.HasKey (RoleDBKey)) {
				// A missing key keeps the empty list from the field initializer, so a fresh
				// install starts with no role records.
				roleDB = JsonMapper.ToObject<List<GameRoleDB>> (PlayerPrefs.GetString (RoleDBKey));
			}
			if (PlayerPrefs.HasKey (DataKey)) {
				m_Data = JsonMapper.ToObject<Dictionary<string, string>> (PlayerPrefs.GetString (DataKey));
			}
		}

		public bool HasKey(string pKey){
			return m_Data.ContainsKey (pKey);
		}

		public void SetData(string pKey, object pValue){
			// A key that is set twice keeps only its last value, and readers always get text back.
			m_Data [pKey] = Convert.ToString (pValue);
			PublicSave ();
		}

		public void PublicSave(){
			PlayerPrefs.SetString (RoleDBKey, JsonMapper.ToJson (roleDB));
			PlayerPrefs.SetInt (RoleIDKey, (int)CurrentRoleID);
			PlayerPrefs.SetInt (DanceTimeKey, EnterDanceTime);
			PlayerPrefs.SetString (DataKey, JsonMapper.ToJson (m_Data));
			PlayerPrefs.Save ();
		}
	}
}
