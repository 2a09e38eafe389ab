// Stand-in for the FingerGestures plug-in: the gestures that it hands to OnDrag and OnPinch.
using UnityEngine;

public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public enum GestureRecognitionState { Ready, Started, InProgress, Failed, Ended }

public class DragGesture
{
	public ContinuousGesturePhase Phase;
	public GestureRecognitionState State;
	public Vector2 Position;
}

public class PinchGesture
{
	public ContinuousGesturePhase Phase;
	public float Delta;
}
