using strange.extensions.signal.impl;

/// <summary>
/// Unlocks (true) or greys and locks (false) the daily gift boxes not yet opened.
/// </summary>
public class ControlRewardItem : Signal<bool>
{
	public ControlRewardItem()
	{
	}
}
