using System.Collections.Generic;

namespace Game
{
	/// <summary>
	/// The dancer of a recorded video: role, name, dress, hair colour, face and makeup.
	/// </summary>
	public class GameCharacterVideoData
	{
		public GameRoleID m_CurRoleID;
		public string playerName;
		public List<string> m_CurPlayerDressData;
		public int m_CurPlayerHairColorIndex;
		public List<GameCharacterRoleData> m_CurPlayerHomeData;
		public List<GameCharacterMakeupData> m_CurPlayerMakeupData;
	}
}
