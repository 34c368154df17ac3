using strange.extensions.signal.impl;
using ZenmeNia;

/// <summary>
/// Sent with the gold a coin brings to the counter as it lands (and true to resync the counter);
/// the counters that show the wallet refresh on it.
/// </summary>
public class GoldUpdateSignal : Signal<int, bool>
{
	public GoldUpdateSignal(){
		AddListener ((pAmount, pResync) => TallenorSignals.GameCoinsUpdate.Dispatch ());
	}
}
