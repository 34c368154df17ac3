using strange.extensions.signal.impl;

/// <summary>
/// The salon role plays an animation: with isFull on the whole body, otherwise on the face layer
/// only (a blink), the body keeping its pose.
/// </summary>
public class HairSalonSwitchAnimationSignal : Signal<CCAnimationData, bool>
{
	public HairSalonSwitchAnimationSignal()
	{
	}

	public void Dispatch(CCAnimationData pAnimation, bool isFull)
	{
		base.Dispatch(pAnimation, isFull);
	}
}
