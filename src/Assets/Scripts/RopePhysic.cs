using UnityEngine;

/// <summary>
/// Swings its object around z like a pendulum that was pushed: swingCount swings in animateTime, dying down from
/// maxAngle to rest.
/// </summary>
public class RopePhysic : CalculatePercent
{
	public float maxAngle = 10;
	public float swingCount = 3;
	public float animateTime = 3;

	float _currentAngle;

	public void StartAnimate ()
	{
		time = animateTime;
		StartCalculate ();
	}

	public void StopAnimate ()
	{
		StopCalculate ();
		SetAngle (0);
	}

	protected override void Update ()
	{
		if (!isRunning) {
			return;
		}
		base.Update ();
		SetAngle (maxAngle * (1 - currentPercent) * Mathf.Sin (2f * Mathf.PI * swingCount * currentPercent));
		if (currentPercent >= 1) {
			StopAnimate ();
		}
	}

	void SetAngle (float angle)
	{
		transform.Rotate (0, 0, angle - _currentAngle);
		_currentAngle = angle;
	}
}
