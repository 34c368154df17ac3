namespace Game
{
	/// <summary>
	/// The game's wallet and timers.
	/// </summary>
	public class GameGLDControl
	{
		public readonly GameGLDRoleProfileUnit RoleProfileUnit = new GameGLDRoleProfileUnit ();
		public readonly GameGLDTimerUnit TimerUnit = new GameGLDTimerUnit ();
	}
}
