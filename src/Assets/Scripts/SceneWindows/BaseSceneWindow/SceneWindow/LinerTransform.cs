using UnityEngine;

/// <summary>
/// Moves its object linearly from start to end: with isCalclWithTransOrPos from startTr to endTr (position and
/// rotation), else from startPos to endPos.
/// </summary>
public class LinerTransform : CalculatePercent
{
	public delegate void CallBackMethod ();

	public CallBackMethod callBack;

	public bool isCalclWithTransOrPos;
	public Transform startTr;
	public Transform endTr;
	public Vector3 startPos;
	public Vector3 endPos;
	public float animateTime = 1;

	public override bool StartCalculate ()
	{
		time = animateTime;
		if (!base.StartCalculate ()) {
			return false;
		}
		SetValues ();
		return true;
	}

	protected override void Update ()
	{
		if (!isRunning) {
			return;
		}
		base.Update ();
		SetValues ();
		if (currentPercent >= 1) {
			StopCalculate ();
			if (callBack != null) {
				callBack ();
			}
		}
	}

	void SetValues ()
	{
		if (isCalclWithTransOrPos) {
			transform.position = Vector3.Lerp (startTr.position, endTr.position, currentPercent);
			transform.rotation = Quaternion.Slerp (startTr.rotation, endTr.rotation, currentPercent);
		} else {
			transform.position = Vector3.Lerp (startPos, endPos, currentPercent);
		}
	}
}
