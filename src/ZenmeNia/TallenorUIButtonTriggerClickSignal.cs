using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Clicks, from code, the buttons whose key matches the property.
	/// </summary>
	public class TallenorUIButtonTriggerClickSignal : Signal<TallenorUIButtonIDProperty>
	{
	}
}
