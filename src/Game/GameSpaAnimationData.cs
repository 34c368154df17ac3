namespace Game
{
	/// <summary>
	/// The spa character's animation set; the spa scene only declares it.
	/// </summary>
	public class GameSpaAnimationData
	{
	}
}
