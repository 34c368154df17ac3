/*
 * A role's currency balance, held as a single whole number.
 */
namespace Game
{
	public class GameGLDCurrency
	{
		public int Value;
	}
}
