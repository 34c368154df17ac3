using strange.extensions.signal.impl;

namespace Game
{
	/// <summary>
	/// Sent when the current role changes; the map views of one role show only while it is current.
	/// </summary>
	public class GameCurrentRoleChangeSignal : Signal
	{
	}
}
