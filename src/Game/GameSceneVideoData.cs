using System.Collections.Generic;
using TabTale;

namespace Game
{
	/// <summary>
	/// The stage of a recorded video. m_CurDanceStageData holds BG, floor, decoration, route and
	/// music indexes, in the order InitSceneStage takes them.
	/// </summary>
	public class GameSceneVideoData
	{
		public int[] m_CurDanceStageData;
		public List<GameSkillsData> m_CurPlayerSkillData;
		public string bgMusicId;
		public List<GameSceneEffectData> danceEffectList;
		public List<string> danceAnimList;
		public SkateboardItemData boardData;
		public bool m_havePickedSong;
		public MusicSongInfo m_PickedSongInfo;
	}
}
