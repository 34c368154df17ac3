using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Sent with a popup's key once the popup has closed.
	/// </summary>
	public class TallenorPopupClosedSignal : Signal<string>
	{
	}
}
