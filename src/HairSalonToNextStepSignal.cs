using strange.extensions.signal.impl;

/// <summary>
/// A tool step of the hair salon is done; HairSalonAllItemView shows the next one.
/// </summary>
public class HairSalonToNextStepSignal : Signal<HairsalonCategory>
{
	public HairSalonToNextStepSignal()
	{
	}
}
