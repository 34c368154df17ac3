// Stand-in for FingerGestures events (DragGesture, FingerDownEvent, the global finger event): plain data the game's gesture bridge fills in.
using UnityEngine;

public enum ContinuousGesturePhase
{
    None,
    Started,
    Updated,
    Ended,
}

public class DragGesture
{
    public ContinuousGesturePhase Phase { get; set; }
    public Vector2 Position { get; set; }
    public Vector2 DeltaMove { get; set; }
}

public class FingerEvent
{
}

public class FingerDownEvent : FingerEvent
{
}

public delegate void FingerEventHandler(FingerEvent eventData);

public static class FingerGestures
{
    public static event FingerEventHandler OnFingerEvent;

    static FingerGestures()
    {
        Player.OnReset += () => OnFingerEvent = null;
    }

    // Stand-in only: the host or a test reports a finger event, as the touch screen would.
    public static void FireEvent(FingerEvent eventData)
    {
        if (OnFingerEvent != null)
            OnFingerEvent(eventData);
    }
}
