using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The popup after the show ("DanceFinal/DanceVideoSaveUIPrefab"): it shows the run's thumbnail and
	/// keeps the performance as the player's latest video (stage, moves, dances, tapped effects, music,
	/// board and looks), which the result popup and the leaderboard play back. It closes as
	/// "DanceVideoSave".
	/// </summary>
	public class GameDanceVideoSavePopup : TallenorGenericPopupBase
	{
		[SerializeField]
		private RawImage m_VideoImage;

		[Inject]
		public GameDanceData danceData{ get; set; }

		[Inject]
		public GameGlobalData GlobalData{ get; set; }

		[Inject]
		public GameVideoRecordModel recordVideoModel{ get; set; }

		protected override void Init()
		{
			base.Init ();
			m_VideoImage.texture = danceData.m_CurVideoImage;
			List<string> _videos = recordVideoModel.PlayerBalletVideoList;
			_videos.Add (JsonMapper.ToJson (GetPlayerVideoData ()));
			// The list is saved when it is assigned.
			recordVideoModel.PlayerBalletVideoList = _videos;
		}

		/// <summary>
		/// The player is built again from the current role's looks and makeup; the dress is the one
		/// the role is made with, so no dress item is added.
		/// </summary>
		GameVideoData GetPlayerVideoData()
		{
			GameCharacterVideoData _characterData = new GameCharacterVideoData ();
			_characterData.m_CurRoleID = GlobalData.curRole;
			_characterData.playerName = GlobalData.curRoleInfos.name;
			_characterData.m_CurPlayerDressData = new List<string> ();
			_characterData.m_CurPlayerHairColorIndex = GlobalData.curRoleInfos.hairColorIndex;
			_characterData.m_CurPlayerHomeData = GlobalData.GetCurRoleHomeData ();
			_characterData.m_CurPlayerMakeupData = GlobalData.GetCurRoleMakeupData;

			GameSceneVideoData _sceneData = new GameSceneVideoData ();
			_sceneData.m_CurDanceStageData = danceData.m_CurDanceStageData;
			_sceneData.m_CurPlayerSkillData = danceData.SelectSkills;
			_sceneData.bgMusicId = danceData.bgMusicId;
			_sceneData.danceEffectList = danceData.danceEffectRecordList;
			_sceneData.danceAnimList = danceData.danceAnimsList;
			_sceneData.boardData = GlobalData.curRoleInfos.BoardItemData;
			_sceneData.m_havePickedSong = danceData.havePickedSong;
			_sceneData.m_PickedSongInfo = danceData.pickedSongInfo;

			GameVideoData _videoData = new GameVideoData ();
			_videoData.m_CurCharacterData = _characterData;
			_videoData.m_CurSceneData = _sceneData;
			_videoData.isMainRole = true;
			return _videoData;
		}
	}
}
