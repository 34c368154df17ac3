using strange.extensions.signal.impl;

/// <summary>
/// A tool step of the hair salon is done: it is recorded and the finish particles play on the role.
/// </summary>
public class HairSalonPlayCompletePSSignal : Signal<HairsalonCategory>
{
	public HairSalonPlayCompletePSSignal()
	{
	}
}
