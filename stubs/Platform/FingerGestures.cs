// Stand-in for FingerGestures events (DragGesture, FingerDownEvent): plain data the game's gesture bridge fills in.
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

public class FingerDownEvent
{
}
