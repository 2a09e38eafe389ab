using UnityEngine;

/// <summary>
/// Base of the menu windows: fades the window in (ShowFade) and out (HideFade) over fadeTime.
/// A window sets its elements' alpha in SetUIAlpha; Show and Hide are called when a fade ends.
/// </summary>
public class UIBaseElement : CalculatePercent
{
	public float fadeTime = 0.5f;

	public bool IsShow { get; protected set; }

	public bool isAnimatingToShow = false;
	public bool isAnimatingToHide = false;

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected override void Update()
	{
		base.Update();

		// Nothing happens unless CalculatePercent runs and a fade was asked for.
		if (!isRunning || (!isAnimatingToShow && !isAnimatingToHide))
			return;

		// When hiding, the alpha runs the other way, from 1 down to 0; a percent of 0.25 gives
		// alpha 0.75.
		SetUIAlpha(isAnimatingToShow ? currentPercent : 1f - currentPercent);

		// At the end the percent is stopped first, then Show or Hide runs, then the after-fade
		// hook.
		if (currentPercent >= 1f)
		{
			StopCalculate();
			if (isAnimatingToShow)
			{
				isAnimatingToShow = false;
				Show();
				AfterFadeAnimateToShow();
			}
			else
			{
				isAnimatingToHide = false;
				Hide();
				AfterFadeAnimateToHide();
			}
		}
	}

	public virtual bool ShowFade()
	{
		// A fade is refused while another one runs.
		if (IsShow || isRunning)
			return false;
		// IsShow turns true at the start of the fade, not at its end.
		IsShow = true;
		isAnimatingToShow = true;
		time = fadeTime;
		return true;
	}

	public virtual bool HideFade()
	{
		if (!IsShow || isRunning)
			return false;
		isAnimatingToHide = true;
		time = fadeTime;
		return true;
	}

	public virtual bool Show()
	{
		return true;
	}

	public virtual bool Hide()
	{
		return true;
	}

	protected virtual void SetUIAlpha(float alpha)
	{
	}

	protected virtual void AfterFadeAnimateToShow()
	{
	}

	protected virtual void AfterFadeAnimateToHide()
	{
	}
}
