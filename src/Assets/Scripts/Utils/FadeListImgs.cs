/*
 * Plays the steps one after another, setting each target's alpha to currentSinValue, which by
 * default rises from 0 to 1 and back over the step's time. When a step ends, its own callBack runs
 * and the next step starts. After the last step, the component's callBack runs instead and the
 * sequence stops.
 */
using System;
using UnityEngine;

public class FadeListImgs : CalculatePercent
{
	public delegate void CallBackMethod ();
	
	public CallBackMethod callBack;
	
	[Serializable]
	public class FadeObject
	{
		public Transform target;
		public float time;
		public float minAlpha;
		public float maxAlpha;
		public CallBackMethod callBack;
	}
	
	[SerializeField]
	public FadeObject[] steps;

	int _currentIndex = 0;
	
	void Start ()
	{
	}
	
	public override bool StartCalculate ()
	{
		_currentIndex = 0;
		SetParametersForCurrentIndex ();
		base.StartCalculate ();
		return true;
	}
	
	public override void StopCalculate ()
	{
		base.StopCalculate ();
	}
	
	
	protected override void Update ()
	{
		if (!isRunning) {
			return;
		}
		base.Update ();
		
		float res = currentSinValue;
		SetValueRecursively.SetAlpha (steps [_currentIndex].target, res, true);
		if (currentPercent == 1) {
			if (_currentIndex == steps.Length - 1) {
				isRunning = false;
				if (callBack != null) {
					callBack ();
				}
			} else {
				if (steps [_currentIndex].callBack != null) {
					steps [_currentIndex].callBack ();
				}
				// Clearing isRunning lets base.StartCalculate pass its guard and reset the clock
				// for the next step.
				isRunning = false;
				_currentIndex++;
				SetParametersForCurrentIndex ();
				base.StartCalculate ();
			}
		}
	}
	
	void SetParametersForCurrentIndex ()
	{
		time = steps [_currentIndex].time;
	}
	
	public bool SetStepCallBack (int index, CallBackMethod cb)
	{
		if (index >= 0 && index < steps.Length) {
			steps [index].callBack = cb;
			return true;
		}
		return false;
	}
}
