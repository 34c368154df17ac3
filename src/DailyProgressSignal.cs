using strange.extensions.signal.impl;

/// <summary>
/// Sent with the current streak day and whether today's gift is still to be taken; each day marker of the strip picks its state from it.
/// </summary>
public class DailyProgressSignal : Signal<int, bool>
{
	public DailyProgressSignal()
	{
	}
}
