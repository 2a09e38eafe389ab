/*
 * Pans and zooms an orthographic camera from drag and pinch gestures, keeping the view inside a
 * world rectangle 1024 × Globals.ResizeFactorSceneHor wide and 768 tall. OnDrag and OnPinch only
 * record gesture state. Update moves the camera while a drag is held, and LateUpdate re-clamps
 * while pinching, both through CorrectCamPos. Gestures are ignored while blockEvents is set, which
 * lasts from StartActionHOGCameraGesture to EndActionHOGCameraGesture, and while
 * Shtraf.Instance.IsInShtraf is true.
 */
using UnityEngine;

public class HOGCameraGestures : MonoBehaviour
{
	public Vector2 cameraStartPos = Vector2.zero;
	Vector2 fingerStartPos = Vector2.zero;
	public Vector2 centerPos;
	public float correctPosTime = 1f;
	public float correctPosDist = 100f;
	bool blockEvents;
	public float maxZoomAmount = 160f;
	public float minZoomAmount;
	public float pinchScaleFactor = 0.02f;
	
	void Start ()
	{
		centerPos = transform.position;
	}
	
	public bool BlockEvents {
		get { return this.blockEvents; }
	}
	
	/// <summary>
	/// Clamps the camera centre so the visible half-extents stay inside the rectangle. With
	/// orthographicSize 192 and a factor of 1, halfW is 256 and halfH 192, so x = 100 is moved to
	/// 256.
	/// </summary>
	void CorrectCamPos ()
	{
		int width = (int)(1024 * Globals.ResizeFactorSceneHor);
		int height = 768;
		float scaleFactor = 1f * camera.orthographicSize / 384f;
		int halfW = (int)(1f * width * scaleFactor / 2);
		int halfH = (int)(1f * height * scaleFactor / 2);
		Vector3 newPos = Vector3.zero;
		bool change = false;
		Vector2 curPos = transform.position;
		if (curPos.x - halfW < 0) {
			curPos.x = halfW;
			change = true;
		}
		if (curPos.y - halfH < 0) {
			curPos.y = halfH;
			change = true;
		}
		if (curPos.x + halfW > width) {
			curPos.x = width - halfW;
			change = true;
		}
		if (curPos.y + halfH > height) {
			curPos.y = height - halfH;
			change = true;
		}
		newPos = new Vector3 (curPos.x, curPos.y, transform.position.z);
		if (!change) {
			return;
		}
		transform.position = newPos;
	}
	
	public void StartActionHOGCameraGesture ()
	{
		// Cancels any gesture in progress and returns to the unzoomed view before events are
		// blocked; size 384 is half of 768.
		Pinching = false;
		Dragging = false;
		currentZoom = 0;
		blockEvents = true;
		camera.orthographicSize = 384f;
		CorrectCamPos ();
	}
	
	public void EndActionHOGCameraGesture ()
	{
		blockEvents = false;
	}
	
	bool pinching;
	
	bool Pinching {
		get {
			return pinching;
		}
		set {
			if (pinching != value) {
				pinching = value;
			}
		}
	}
	
	private float currentZoom;
	
	void OnPinch (PinchGesture gesture)
	{
		if (blockEvents) {
			return;
		}
		if (Shtraf.Instance.IsInShtraf) {
			dragGesture = null;
			return;
		}
		
		if (gesture.Phase == ContinuousGesturePhase.Started) { 
			Pinching = true;
		} else if (gesture.Phase == ContinuousGesturePhase.Updated) {
			if (Pinching) {
				UpdateCamera (gesture.Delta * pinchScaleFactor);
			}
		} else {
			if (Pinching) {
				Pinching = false;
			}
		}
	}
	
	void UpdateCamera (float delta)
	{
		
		currentZoom += delta;
		// With the default limits the size ranges from 384 down to 224, and a pinch delta of 100
		// adds 2 to the zoom.
		currentZoom = Mathf.Clamp (currentZoom, minZoomAmount, maxZoomAmount);
		camera.orthographicSize = 384f - currentZoom;
	}
	
	DragGesture
		dragGesture;
	
	public bool Dragging { 
		get {
			return (dragGesture != null);
		} 
		set {
			if (value == false) {
				dragGesture = null;
			}
		}
	}
	
	void OnDrag (DragGesture gesture)
	{
		if (blockEvents) {
			return;
		}
		if (Shtraf.Instance.IsInShtraf) {
			dragGesture = null;
			return;
		}
		if (gesture.Phase == ContinuousGesturePhase.Started) {
			fingerStartPos = gesture.Position;
			cameraStartPos = transform.localPosition;
			Shtraf.Instance.DragClicked ();
		}
		dragGesture = (gesture.State == GestureRecognitionState.Ended) ? null : gesture;
	}
	
	void Update ()
	{
		if (dragGesture != null) {
			Vector2 offset = dragGesture.Position - fingerStartPos;
			
			// Screen pixels are scaled by size/384 so the scene point under the finger stays under
			// it at any zoom. Subtracting the offset moves the camera opposite the finger.
			float scaleFactor = 1f * camera.orthographicSize / 384f;
			
			Vector2 newPos = cameraStartPos - offset * scaleFactor;
			transform.localPosition = new Vector3 (newPos.x, newPos.y, transform.position.z);
			CorrectCamPos ();
		}
	}

	void LateUpdate ()
	{
		if (Pinching) {
			CorrectCamPos ();
		}
	}

}
