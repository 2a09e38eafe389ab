/*
 * Shows the bliki objects one at a time in sequence over animateTime, then hides them all and
 * invokes callBack. With isAutoRepeat it alternates forever between a hidden wait of random length
 * and a sweep, calling callBack at the end of each. Timing comes from the CalculatePercent base,
 * whose Update runs first each frame.
 */
using System;
using UnityEngine;

public class BlikAnimate : CalculatePercent
{
	public delegate void CallBackMethod ();
	
	public CallBackMethod callBack;
	
	public GameObject[] bliki;
	public float animateTime = 1;
	public bool isAutoStart;
	public bool isAutoRepeat;
	public float autoRepeatWairTimeMin = 3;
	public float autoRepeatWairTimeMax = 10;
	
	int visibleIndex = -1;
	int count;
	int countMinusOne;
	bool _isWairPeriud;
	public bool isBlikForward = true;
	
	// Use this for initialization
	void Start ()
	{
		if (isAutoStart) {
			StartAnimate ();
		}
	}
	
	protected override void Update ()
	{
		base.Update ();
		
		if (isRunning) {
			if (isAutoRepeat) {
				
			
				if (_isWairPeriud) {
					if (currentPercent >= 1) {
						StopCalculate ();
						if (callBack != null) {
							callBack ();
						}
						_isWairPeriud = false;
						time = animateTime;
						StartCalculate ();
					}
				} else {
					// The index is the percent scaled to the last slot: with 5 objects at 0.5 the
					// third shows, and the last appears only at 1, just before all are hidden.
					SetVisible ((int)(countMinusOne * currentPercent));
					if (currentPercent >= 1) {
						StopCalculate ();
						HideBliki ();
						if (callBack != null) {
							callBack ();
						}
						_isWairPeriud = true;
						time = UnityEngine.Random.Range (autoRepeatWairTimeMin, autoRepeatWairTimeMax);
						StartCalculate ();
					}
				}
			} else {
				SetVisible ((int)(countMinusOne * currentPercent));
				
				if (currentPercent >= 1) {
					StopCalculate ();
					HideBliki ();
					if (callBack != null) {
						callBack ();
					}
				}
			}
		}
	}
	
	public bool StartAnimate ()
	{
		if (isRunning) {
			return false;
		}
		// count is set only here, so SetVisible and HideBliki touch nothing before the first
		// StartAnimate.
		count = bliki.Length;
		countMinusOne = count - 1;
		
		if (!isAutoRepeat) {
			// Resetting to -1 keeps SetVisible(0) from being skipped as unchanged.
			visibleIndex = -1;
			SetVisible (0);
			time = animateTime;
		} else {
			_isWairPeriud = true;
			visibleIndex = -1;
			HideBliki ();
			time = UnityEngine.Random.Range (autoRepeatWairTimeMin, autoRepeatWairTimeMax);
			
		}
		StartCalculate ();
		return true;
	}
	
	void SetVisible (int index)
	{
		if (visibleIndex == index) {
			return;
		}
		for (int i = 0; i < count; i++) {
			bliki [i].SetActive (false);
		}
		if (index != -1) {
			if (isBlikForward) {
				bliki [index].SetActive (true);
			} else {
				// Reverse order maps index 0 to the last object.
				bliki [(count - index - 1)].SetActive (true);
			}
		}
		visibleIndex = index;
	}
	
	void HideBliki ()
	{
		for (int i = 0; i < count; i++) {
			bliki [i].SetActive (false);
		}
	}
}
