/*
 * Rotates target about its local Z axis through a chain of steps, each turning by its angle in
 * degrees over its time, then calls callBack after the last one; step 0 is animated here too.
 */
using UnityEngine;

public class RotateStepByStep : CalculatePercent {
	[System.Serializable]
	public class StepByStep {
		public float angle;
		public float time;
		public float alpha;
	}

	[SerializeField]
	public StepByStep[] steps;

	public float angleOnStart;

	public Transform target;
	public CallBackMethod callBack;
	
	public float totalRotatedAngle {get; private set;}
	
	private int _currentIndex;
	private float _currentAngle;

	public bool isCalculateAlpha;

	public bool isSkipPreviewRotOnStart = true;
	public delegate void CallBackMethod();

	void Start() {
		totalRotatedAngle = 0;
	}

	public override bool StartCalculate () {
		if (!target) {
			throw new UnassignedReferenceException();
		}

		// Turns back by the degrees of the previous run so a restart begins from the orientation
		// it had before.
		if (isSkipPreviewRotOnStart) {
			target.Rotate(Vector3.forward, -totalRotatedAngle);
		}
		totalRotatedAngle = 0;

		_currentIndex = 0;
		_currentAngle = angleOnStart;
		SetParametersForCurrentIndex();

		base.StartCalculate();
		return true;
	}

	public override void StopCalculate () {
		base.StopCalculate ();
	}
	// Update is called once per frame
	protected override void Update () {
		if (!isRunning) {
			return;
		}

		base.Update ();

		// Only the change since the last frame is applied, so each step's total turn equals its
		// angle; totalRotatedAngle keeps the running sum in degrees.
		float newAngle = currentPercent * steps[_currentIndex].angle;
		float r =  newAngle - _currentAngle;
		_currentAngle = newAngle;
		totalRotatedAngle += r;
		target.Rotate(Vector3.forward, r);


		if (currentPercent == 1) {
			if (_currentIndex == steps.Length - 1) {
				isRunning = false;

				if (callBack != null) {
					callBack.Invoke();
				}
			} else {
				isRunning = false;

				_currentIndex++;
				SetParametersForCurrentIndex();
				base.StartCalculate();
			}
		}
	}


	void SetParametersForCurrentIndex() {
		time = steps[_currentIndex].time;
		_currentAngle = 0;
	}
}
