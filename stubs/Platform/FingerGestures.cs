// Stand-in for FingerGestures (DragGesture, FingerDownEvent, the global finger event, DragRecognizer): the recognizer follows the first
// touch of Input on the frame loop; when a touch starts it raises the global OnFingerEvent with a FingerDownEvent, and it raises
// OnGesture each frame of a drag (Started, Updated, Ended).
using System;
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

    internal static void Raise(FingerEvent eventData)
    {
        if (OnFingerEvent != null)
            OnFingerEvent(eventData);
    }
}

public class DragRecognizer : MonoBehaviour
{
    DragGesture gesture;

    public event Action<DragGesture> OnGesture;

    void Update()
    {
        if (Input.touchCount > 0)
        {
            Vector2 position = Input.GetTouch(0).position;
            if (gesture == null)
            {
                FingerGestures.Raise(new FingerDownEvent());
                gesture = new DragGesture { Phase = ContinuousGesturePhase.Started, Position = position, DeltaMove = new Vector2(0f, 0f) };
            }
            else
            {
                gesture.Phase = ContinuousGesturePhase.Updated;
                gesture.DeltaMove = position - gesture.Position;
                gesture.Position = position;
            }
        }
        else if (gesture != null)
        {
            gesture.Phase = ContinuousGesturePhase.Ended;
            gesture.DeltaMove = new Vector2(0f, 0f);
        }
        else
            return;
        if (OnGesture != null) OnGesture(gesture);
        if (gesture.Phase == ContinuousGesturePhase.Ended) gesture = null;
    }
}
