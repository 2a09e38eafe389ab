/*
 * Moves go with the mouse at a fixed z, offset by relateDist pixels, from StartTransforming until
 * the button is released. On release it raycasts from go's screen point. If the hit object's
 * DragHandler accepts DragName through DragPredmet, callBack gets true; otherwise go hops back to
 * basePos over 0.3 seconds and callBack gets false. Either way the component then destroys itself,
 * leaving go where it is.
 */
using UnityEngine;

public class DragGOFinger : CalculatePercent
{
	public delegate void CallBackMethod (DragGOFinger me, bool isDragHappend);
	public Transform go;
	public Vector3 basePos;
	public string DragName = string.Empty;
	public float transformZValue = -1300f;
	public CallBackMethod callBack;
	
	private Vector3 currentPos;
	private float distane;
	public float jumpFactor = 0.35f;
	public bool isTransforming{ get; private set;}
	
	public Vector2 relateDist = new Vector2(-80, 40);
	
	void Awake ()
	{
		isTransforming = false;
		isReturnToBase = false;
	}
	
	public void StartTransforming ()
	{
		if (go == null) {
			Debug.LogError ("GO is null");
			return;
		}
		if (DragName.Equals (string.Empty)) {
			Debug.LogError ("DragName is empty");
			return;
		}
		// basePos is overwritten here, so any inspector value is replaced by go's position at drag
		// start.
		basePos = go.position;
		isTransforming = true;

		UpdateForTransfomrmingForMouse ();
	}
	
	private bool RaycastForTransformingGO (Vector2 touchPos)
	{
		Ray ray = Camera.main.ScreenPointToRay (touchPos);
		RaycastHit hit;
		// Only hits within 2000 units count.
		if (Physics.Raycast (ray, out hit, 2000)) {
			DragHandler d = hit.transform.gameObject.GetComponent<DragHandler> ();
				
			if (d) {
				if (d.DragPredmet (DragName)) {

					return true;
				}
				return false;
			}
			return false;
		}
		return false;
	}
	
	protected override void Update ()
	{
		base.Update ();
		if (isTransforming) {
			UpdateForTransfomrmingForMouse ();
		}
		
		if (isReturnToBase) {
			UpdateReturnToBase ();
		}
	}
	
	void UpdateForTransfomrmingForMouse ()
	{
		Vector3 v = Input.mousePosition;

		v.x = v.x+ relateDist.x;
		v.y = v.y+ relateDist.y;
		v = Camera.main.ScreenToWorldPoint (v);
		v.z = transformZValue;
		go.position = v;
		if (Input.GetMouseButtonUp (0)) {
			Vector3 vForScreen = Camera.main.WorldToScreenPoint (v);
			bool isdrag = RaycastForTransformingGO (vForScreen);
			if (isdrag) {
				if (callBack != null) {
					callBack (this, true);
				}
				Destroy (this);			
			} else {
				isTransforming = false;
				StartReturnToBase ();
			}
		}
		
		
	}
	
	void UpdateForTransfomrmingForTouch ()
	{
	}
	
	public bool isReturnToBase{ get; private set;}
	
	void StartReturnToBase ()
	{
		currentPos = go.position;
		distane = Vector3.Distance (basePos, currentPos);
		time = 0.3f;
		isReturnToBase = true;
		StartCalculate ();
	}
	
	
	
	void UpdateReturnToBase ()
	{
		
		// The lift is distance × sine × jumpFactor, and the default base sine runs sin(π·p).
		// Returning from 200 units away with jumpFactor 0.35 therefore peaks 70 units up at
		// mid-time.
		Vector3 nexPos = Vector3.Lerp (currentPos, basePos, currentPercent);
		nexPos += Vector3.up * distane * currentSinValue * jumpFactor;
		go.position = nexPos;
		if (currentPercent >= 1) {
			if (callBack != null) {
				callBack (this, false);
			}
			Destroy (this);
		}
	}
}
