using UnityEngine;

/// <summary>
/// Candle light: its alpha goes up and down between minAlpha and maxAlpha every period seconds while enabled.
/// </summary>
public class SvetSvech : CalculatePercent
{
	public float minAlpha = 0.5f;
	public float maxAlpha = 1;
	public float period = 1;

	void Start ()
	{
		time = period;
		StartCalculate ();
	}

	protected override void Update ()
	{
		base.Update ();
		SetValueRecursively.SetAlpha (transform, minAlpha + (maxAlpha - minAlpha) * currentSinValue, true);
		if (currentPercent >= 1) {
			StopCalculate ();
			StartCalculate ();
		}
	}
}
