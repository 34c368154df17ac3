namespace ZenmeNia
{
	/// <summary>
	/// The framework's view of the game's global data: the scene being played and the clearing
	/// of rewarded-video unlocks, which the game overrides.
	/// </summary>
	public abstract class TallenorGlobalData
	{
		public Game.TallenorSceneID CurSceneID;

		public virtual void ClearRvRelease(){
		}
	}
}
