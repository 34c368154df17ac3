using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Sent when a finger touches down anywhere on the screen (FingerGestures' finger-down event).
	/// </summary>
	public class DownEventSignal : Signal<FingerDownEvent>
	{
	}
}
