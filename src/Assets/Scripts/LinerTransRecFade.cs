using UnityEngine;

/// <summary>
/// Moves and scales target linearly between startTr and endTr, fading it (with all its children) in on the way
/// to the end and out on the way back to the start.
/// </summary>
public class LinerTransRecFade : CalculatePercent
{
	public delegate void CallBackMethod (bool isFadeStartToEnd);

	public Transform target;
	public Transform startTr;
	public Transform endTr;
	public float fadeTime = 0.5f;

	CallBackMethod _callBack;
	bool _isFadeStartToEnd;

	protected virtual void Start ()
	{
	}

	public bool FadeStartToEnd (CallBackMethod cb)
	{
		return StartFade (true, cb);
	}

	public bool FadeEndToStart (CallBackMethod cb)
	{
		return StartFade (false, cb);
	}

	bool StartFade (bool isFadeStartToEnd, CallBackMethod cb)
	{
		if (isRunning) {
			return false;
		}
		_isFadeStartToEnd = isFadeStartToEnd;
		_callBack = cb;
		time = fadeTime;
		StartCalculate ();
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
			if (_callBack != null) {
				_callBack (_isFadeStartToEnd);
			}
		}
	}

	void SetValues ()
	{
		float p = _isFadeStartToEnd ? currentPercent : 1 - currentPercent;
		target.position = Vector3.Lerp (startTr.position, endTr.position, p);
		target.localScale = Vector3.Lerp (startTr.localScale, endTr.localScale, p);
		SetValueRecursively.SetAlpha (target, p, true);
	}
}
