namespace Game
{
	/// <summary>
	/// The hairstyle texture picked in the salon, kept for the session only.
	/// </summary>
	public class GameCharacterHairData
	{
		public int m_Index;
	}
}
