using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves its object to target in totalSpeed seconds along a curve that leaves towards face (a quadratic curve with
/// the control point at the start position + face), so two objects swapping places pass each other.
/// With isCheckBeforeAfter the callBack is called once, by the last of the objects with the same callBack to arrive;
/// without it, by the first: the others with the same callBack, which the callBack destroys, do not call it again.
/// </summary>
public class SwapAnimatedObjects : CalculatePercent
{
	public delegate void CallBackMethod (SwapAnimatedObjects me);

	public CallBackMethod callBack;

	public Vector3 target;
	public Vector3 face;
	public float totalSpeed = 1;
	public bool isCheckBeforeAfter;

	static List<SwapAnimatedObjects> _running = new List<SwapAnimatedObjects> ();

	Vector3 _startPos;

	public bool StartAnimate ()
	{
		_startPos = transform.position;
		time = totalSpeed;
		if (!StartCalculate ()) {
			return false;
		}
		_running.Add (this);
		return true;
	}

	protected override void Update ()
	{
		if (!isRunning) {
			return;
		}
		base.Update ();
		float p = currentPercent;
		Vector3 control = _startPos + face;
		transform.position = _startPos * ((1 - p) * (1 - p)) + control * (2 * (1 - p) * p) + target * (p * p);
		if (currentPercent >= 1) {
			StopCalculate ();
			if (!_running.Remove (this) || isCheckBeforeAfter && _running.Exists (s => s && s.callBack == callBack)) {
				return;
			}
			_running.RemoveAll (s => s.callBack == callBack);
			if (callBack != null) {
				callBack (this);
			}
		}
	}

	void OnDestroy ()
	{
		_running.Remove (this);
	}
}
