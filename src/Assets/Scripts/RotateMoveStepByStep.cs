/*
 * Plays a chain of steps on target, each lasting its own time and optionally turning it about the
 * world Z axis, moving it to the step's marker transform, fading its alpha and scaling it. Element
 * 0 only supplies start values. StartCalculate applies them and arms step 1, then Update
 * interpolates by currentPercent and, when a step finishes, loads the next one and restarts the
 * base timer, wrapping to step 1 when looping or calling callBack after the last step.
 */
using UnityEngine;

public class RotateMoveStepByStep : CalculatePercent {
	[System.Serializable]
	public class StepByStep {
		public float angle;
		public float time;
		public float alpha;
		public Transform tr;
		public Vector3 scale = new Vector3(1, 1, 1);
		public CallBackMethod callBack;
	}

	[SerializeField]
	public StepByStep[] steps;
	public Transform target;
	
	public CallBackMethod callBack;
	[HideInInspector]
	public float totalRotatedAngle {get; private set;}

	private int _currentIndex;

	private float _currentAngle;
	
	public bool isCalculateRotation;
	public bool isCallRotationSin;
	private float startRotation;
	private float endRotation;

	public bool isCalculatePosition;
	public bool isCalcPosSin;
	private Vector3 startPos;
	private Vector3 endPos;

	public bool isCalculateAlpha;
	public bool isCalcAlphaSin;
	private float startAlpha;
	private float endAlpha;

	public bool isCalculateScale;
	private Vector3 startScale = new Vector3(1, 1, 1);
	private Vector3 endScale = new Vector3(1, 1, 1);

	public bool loopCycle;

	public bool autoStart;

	public bool isSkipPreviewRotOnStart = true;
	public delegate void CallBackMethod();

	void Awake() {
		totalRotatedAngle = 0;
	}

	void Start() {
		if (autoStart) {
			StartCalculate();
		}
	}

	public override bool StartCalculate () {
		if (!target) {
			throw new UnassignedReferenceException();
		}

		// Step 0 holds start values only, so at least two entries are needed for any motion; this
		// only logs and does not stop the run.
		if (steps.Length <= 1) {
			Debug.LogError("steps array must be more than 1 element. First element for start values.");
		}

		if (isRunning) {
			return false;
		}

		if (isCalculateRotation) {
			// totalRotatedAngle holds the radians turned by earlier steps, so turning back by it
			// undoes them before the step 0 offset is applied.
			if (isSkipPreviewRotOnStart) {
				target.RotateAround(Vector3.forward, -totalRotatedAngle);
			}
			totalRotatedAngle = 0;
			target.RotateAround(Vector3.forward, steps[0].angle * Mathf.Deg2Rad);
		}

		if (isCalculatePosition) {
			target.position = steps[0].tr.position;
		}
		if (isCalculateAlpha) {
			endAlpha = steps[0].alpha;
		}

		if (isCalculateScale) {
			endScale = steps[0].scale;
		}

		_currentIndex = 1;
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

		if (isCalculateRotation) {
			// Only the change since the last frame is applied: a 90 degree step reaching 45 at one
			// frame and 90 at a later one gives two 45 degree turns, converted to radians for this
			// RotateAround overload.
			float newAngle = steps[_currentIndex].angle * (isCalcPosSin ? currentSinValue : currentPercent);
			float r =  (newAngle - _currentAngle) * Mathf.Deg2Rad;
			_currentAngle = newAngle;
			totalRotatedAngle += r;
			target.RotateAround(Vector3.forward, r);
		}

		if (isCalculatePosition) {
			target.position = Vector3.Lerp(startPos, endPos, currentPercent);
		}

		if (isCalculateAlpha) {
			float newAlpha = Mathf.Lerp(startAlpha, endAlpha, currentPercent);
			SetValueRecursively.SetAlpha(target, newAlpha, true);
		}

		if (currentPercent >= 1) {

			// When looping, the index wraps to 1, not 0, because step 0 only carries start values;
			// the callback of the step about to start is invoked.
			_currentIndex++;
			if (loopCycle) {
				if (_currentIndex == steps.Length) {
					_currentIndex = 1;
				}
				if (steps[_currentIndex].callBack != null) {
					steps[_currentIndex].callBack.Invoke();
				}
				isRunning = false;
				SetParametersForCurrentIndex();
				base.StartCalculate();
			} else {
				if (_currentIndex == steps.Length) {
					isRunning = false;
					if (callBack != null) {
						callBack.Invoke();
					}
				} else {
					if (steps[_currentIndex].callBack != null) {
						steps[_currentIndex].callBack.Invoke();
					}
					isRunning = false;
					SetParametersForCurrentIndex();
					base.StartCalculate();
				}
			}
		}

		if (isCalculateScale) {
			target.localScale = Vector3.Lerp(startScale, endScale, currentPercent);
		}
	}

	void SetParametersForCurrentIndex() {
		time = steps[_currentIndex].time;
		_currentAngle = 0;
		if (isCalculatePosition) {
			// Each move starts from wherever the target is now, so the path chains through the
			// step markers.
			startPos = target.position;
			endPos = steps[_currentIndex].tr.position;
		}
		
		if (isCalculateAlpha) {
			// Alpha and scale start from the previous step's end value, seeded from step 0 in
			// StartCalculate.
			startAlpha = endAlpha;
			endAlpha = steps[_currentIndex].alpha;
		}

		if (isCalculateScale) {
			startScale = endScale;
			endScale = steps[_currentIndex].scale;
		}
	}

	/// <summary>
	/// Returns false and changes nothing when index is outside the steps array.
	/// </summary>
	public bool SetStepCallBack(int index, CallBackMethod cb) {
		if (index >= 0 && index < steps.Length) {
			steps[index].callBack = cb;
			return true;
		}
		return false;
	}
}
