using strange.extensions.signal.impl;

namespace Game
{
	/// <summary>
	/// Sent with the new name when the player's role is renamed; the player's rank row follows it.
	/// </summary>
	public class RoleNameChangeSignal : Signal<string>
	{
	}
}
