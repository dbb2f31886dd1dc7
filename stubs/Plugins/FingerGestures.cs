// Stand-in for the FingerGestures plug-in: the drag gesture the host sends as OnDrag(gesture).
using UnityEngine;

public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public class DragGesture
{
    public ContinuousGesturePhase Phase;
    public Vector2 StartPosition;
    public Vector2 Position;
}
