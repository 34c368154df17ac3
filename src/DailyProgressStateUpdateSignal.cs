using strange.extensions.signal.impl;

/// <summary>
/// Sent with the day just claimed; the marker of that day plays its tick.
/// </summary>
public class DailyProgressStateUpdateSignal : Signal<int>
{
	public DailyProgressStateUpdateSignal()
	{
	}
}
