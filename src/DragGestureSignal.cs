using strange.extensions.signal.impl;

/// <summary>
/// A one-finger drag from FingerGestures (started, moved, ended), sent on by the main controller.
/// </summary>
public class DragGestureSignal : Signal<DragGesture>
{
	public DragGestureSignal()
	{
	}
}
