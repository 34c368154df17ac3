namespace Game
{
	/// <summary>
	/// A whole recorded dance, saved as LitJson. isMainRole shows the player's own name on replay.
	/// </summary>
	public class GameVideoData
	{
		public GameCharacterVideoData m_CurCharacterData;
		public GameSceneVideoData m_CurSceneData;
		public bool isMainRole;
	}
}
