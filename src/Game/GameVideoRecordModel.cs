/*
 * Loads both video lists from PlayerPrefs when it is constructed, and an absent key gives an empty
 * list. A list is written back only by assigning it through its property. Changing a returned list
 * in place does not save it, so it must be assigned again. The latest player video is the last
 * entry in its list.
 */
using System.Collections.Generic;
using LitJson;
using strange.extensions.signal.impl;
using TabTale;
using UnityEngine;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The recorded videos (LitJson strings of GameVideoData) and the state of the video popup.
	/// Assigning a list saves it.
	/// </summary>
	public class GameVideoRecordModel
	{
		const string RankVideoKey = "BalletRankVideoList";
		const string PlayerVideoKey = "PlayerBalletVideoList";

		List<string> m_BalletRankVideoList;
		List<string> m_PlayerBalletVideoList;

		/// <summary>
		/// The model itself never dispatches these signals; it only holds them so they can be
		/// shared through it.
		/// </summary>
		public readonly Signal videoReadySignal = new Signal ();
		public readonly Signal videoEndSignal = new Signal ();
		public readonly Signal triggerVideoCloseSignal = new Signal ();

		public string curVideoData;
		public VideoFormatData curVideoFormat;
		public bool autoPlayInVideoPopup = true;
		public bool isPlayingVideo;
		public RenderTexture videoRenderTexture;
		public DanceVideoMusicControl videoMusicControl;

		public GameVideoRecordModel(){
			m_BalletRankVideoList = Load (RankVideoKey);
			m_PlayerBalletVideoList = Load (PlayerVideoKey);
		}

		public List<string> BalletRankVideoList{
			get{ return m_BalletRankVideoList; }
			set{
				m_BalletRankVideoList = value;
				Save (RankVideoKey, value);
			}
		}

		public List<string> PlayerBalletVideoList{
			get{ return m_PlayerBalletVideoList; }
			set{
				m_PlayerBalletVideoList = value;
				Save (PlayerVideoKey, value);
			}
		}

		public string GetLatestPlayerVideoJson{
			get{
				// An empty list gives an empty string, which GetLatestPlayerVideoData turns into
				// null instead of parsing it.
				if (m_PlayerBalletVideoList.Count == 0) {
					return string.Empty;
				}
				// The newest video is the last entry: with three videos saved, this returns the
				// one at index 2.
				return m_PlayerBalletVideoList [m_PlayerBalletVideoList.Count - 1];
			}
		}

		public GameVideoData GetLatestPlayerVideoData{
			get{
				string _json = GetLatestPlayerVideoJson;
				if (string.IsNullOrEmpty (_json)) {
					return null;
				}
				return JsonMapper.ToObject<GameVideoData> (_json);
			}
		}

		/// <summary>
		/// Only checks for null, such as the null that GetLatestPlayerVideoData returns when no
		/// player video exists.
		/// </summary>
		public bool CaneShowVideo(GameVideoData pVideoData){
			return pVideoData != null;
		}

		/// <summary>
		/// An empty json makes the popup generate a random dance for the player.
		/// </summary>
		public void ShowVideoPopup(string pVideoJson){
			curVideoData = pVideoJson;
			TallenorMainController.ShowPopup ("DanceFinal/DanceVideoPopup", IModalMaskType.NonMasked, TallenorAudioID.None);
		}

		static List<string> Load(string pKey){
			if (!PlayerPrefs.HasKey (pKey)) {
				return new List<string> ();
			}
			return JsonMapper.ToObject<List<string>> (PlayerPrefs.GetString (pKey));
		}

		/// <summary>
		/// PlayerPrefs.Save flushes to storage at once, so every list assignment is written
		/// immediately.
		/// </summary>
		static void Save(string pKey, List<string> pList){
			PlayerPrefs.SetString (pKey, JsonMapper.ToJson (pList));
			PlayerPrefs.Save ();
		}
	}
}
