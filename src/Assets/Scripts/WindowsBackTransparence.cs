using UnityEngine;

/// <summary>
/// The dark half-transparent back behind an open scene window: fades in to maxAlpha when a window opens and out
/// when it closes.
/// </summary>
public class WindowsBackTransparence : CalculatePercent
{
	public float maxAlpha = 0.7f;
	public float fadeTime = 0.5f;

	bool _isFadeIn;

	public void FadeIn ()
	{
		StartFade (true);
	}

	public void FadeOut ()
	{
		StartFade (false);
	}

	void StartFade (bool isFadeIn)
	{
		StopCalculate ();
		_isFadeIn = isFadeIn;
		time = fadeTime;
		gameObject.SetActive (true);
		StartCalculate ();
		SetValueRecursively.SetAlpha (transform, GetAlpha (), true);
	}

	protected override void Update ()
	{
		if (!isRunning) {
			return;
		}
		base.Update ();
		SetValueRecursively.SetAlpha (transform, GetAlpha (), true);
		if (currentPercent >= 1) {
			StopCalculate ();
			if (!_isFadeIn) {
				gameObject.SetActive (false);
			}
		}
	}

	float GetAlpha ()
	{
		return maxAlpha * (_isFadeIn ? currentPercent : 1 - currentPercent);
	}
}
