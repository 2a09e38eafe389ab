// Stand-in for the FingerGestures plug-in: the gestures that it hands to OnDrag and OnPinch, and a recognizer that
// reads the fingers (Input.touches) and sends those messages to the object it sits on.
using UnityEngine;

public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public enum GestureRecognitionState { Ready, Started, InProgress, Failed, Ended }

public class DragGesture
{
	public ContinuousGesturePhase Phase;
	public GestureRecognitionState State;
	/// <summary>Where the finger is now (screen pixels).</summary>
	public Vector2 Position;
}

public class PinchGesture
{
	public ContinuousGesturePhase Phase;
	/// <summary>How much the gap between the two fingers grew since the last message (screen pixels).</summary>
	public float Delta;
}

/// <summary>
/// One finger that moves further than dragThreshold is a drag: OnDrag when it starts (at the point where the finger
/// went down), while it moves, and when it lifts. Two fingers are a pinch: OnPinch when they land, whenever their gap
/// changes, and when they lift. The same gesture object is handed over for the whole gesture.
/// </summary>
public class DragPinchRecognizer : MonoBehaviour
{
	public float dragThreshold = 5f;

	DragGesture drag;
	PinchGesture pinch;
	bool fingerDown;
	Vector2 fingerFrom;
	float gap;

	void Update()
	{
		Touch[] touches = Input.touches;
		if (touches.Length >= 2)
		{
			fingerDown = false;
			EndDrag();
			Pinch(touches[0], touches[1]);
			return;
		}
		if (pinch != null)
		{
			Send("OnPinch", pinch, ContinuousGesturePhase.Ended);
			pinch = null;
		}
		if (touches.Length == 1) Drag(touches[0]);
		else EndDrag();
	}

	void Drag(Touch touch)
	{
		if (touch.phase == TouchPhase.Began)
		{
			fingerDown = true;
			fingerFrom = touch.position;
		}
		if (fingerDown && drag == null && Vector2.Distance(touch.position, fingerFrom) >= dragThreshold)
		{
			drag = new DragGesture { Position = fingerFrom, State = GestureRecognitionState.Started };
			Send("OnDrag", drag, ContinuousGesturePhase.Started);
		}
		if (drag != null && drag.Position != touch.position)
		{
			drag.Position = touch.position;
			drag.State = GestureRecognitionState.InProgress;
			Send("OnDrag", drag, ContinuousGesturePhase.Updated);
		}
		if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			fingerDown = false;
			EndDrag();
		}
	}

	void EndDrag()
	{
		if (drag == null) return;
		drag.State = GestureRecognitionState.Ended;
		Send("OnDrag", drag, ContinuousGesturePhase.Ended);
		drag = null;
	}

	void Pinch(Touch a, Touch b)
	{
		float now = Vector2.Distance(a.position, b.position);
		if (pinch == null)
		{
			pinch = new PinchGesture();
			gap = now;
			Send("OnPinch", pinch, ContinuousGesturePhase.Started);
		}
		else if (now != gap)
		{
			pinch.Delta = now - gap;
			gap = now;
			Send("OnPinch", pinch, ContinuousGesturePhase.Updated);
		}
		if (a.phase == TouchPhase.Ended || b.phase == TouchPhase.Ended)
		{
			Send("OnPinch", pinch, ContinuousGesturePhase.Ended);
			pinch = null;
		}
	}

	void Send(string message, DragGesture gesture, ContinuousGesturePhase phase)
	{
		gesture.Phase = phase;
		gameObject.SendMessage(message, gesture, SendMessageOptions.DontRequireReceiver);
	}

	void Send(string message, PinchGesture gesture, ContinuousGesturePhase phase)
	{
		gesture.Phase = phase;
		if (phase != ContinuousGesturePhase.Updated) gesture.Delta = 0;
		gameObject.SendMessage(message, gesture, SendMessageOptions.DontRequireReceiver);
	}
}
