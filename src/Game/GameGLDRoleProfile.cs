/*
 * A role's profile, which holds that role's currency object.
 */
namespace Game
{
	public class GameGLDRoleProfile
	{
		public readonly GameGLDCurrency Currency = new GameGLDCurrency ();
	}
}
