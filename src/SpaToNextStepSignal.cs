using strange.extensions.signal.impl;

/// <summary>
/// A spa tool finished its step (the category it belongs to); the category control moves on.
/// </summary>
public class SpaToNextStepSignal : Signal<SpaCategory>
{
}
