/*
 * Turns target around z by angle degrees over the base class's time, then calls callBack once.
 * Each frame it rotates only by the difference from the last angle, so other rotations of target
 * are kept.
 */
using UnityEngine;

/// <summary>
/// Turns target linearly by angle (degrees, around z) in time seconds.
/// </summary>
public class LinerRotate : CalculatePercent
{
	public delegate void CallBackMethod ();

	public CallBackMethod callBack;

	public float angle;
	public Transform target;

	float _currentAngle;

	public override bool StartCalculate ()
	{
		if (!base.StartCalculate ()) {
			return false;
		}
		// The angle restarts at 0 so a second run turns target by angle again. For example, with
		// angle 90 at percent 0.5 the total turn is 45.
		_currentAngle = 0;
		return true;
	}

	protected override void Update ()
	{
		if (!isRunning) {
			return;
		}
		base.Update ();
		float newAngle = angle * currentPercent;
		target.Rotate (0, 0, newAngle - _currentAngle);
		_currentAngle = newAngle;
		if (currentPercent >= 1) {
			StopCalculate ();
			if (callBack != null) {
				callBack ();
			}
		}
	}
}
