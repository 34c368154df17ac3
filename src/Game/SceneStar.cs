namespace Game
{
	/// <summary>
	/// Stars earned in a scene that have not yet flown to the map's star bar.
	/// </summary>
	public class SceneStar
	{
		public TallenorSceneID sceneid;
		public int starcount;
	}
}
