/*
 * Pulses a mesh material's alpha between minAlpha and maxAlpha, each half-cycle lasting fadeTime;
 * whenever the base timer completes it is restarted with the direction flipped.
 */
using UnityEngine;

public class RunaPredmetVziat : CalculatePercent {

	public MeshRenderer target;
	public float fadeTime = 0.2f;
	public float minAlpha = 0.3f;
	public float maxAlpha = 0.7f;
	private float deltaAlpha;
	private Material _mat;
	public bool isAutoStart = true;
	
	// Use this for initialization
	void Start () {
		if (isAutoStart) {
			StartAnimate();
		}
	}

	public void StartAnimate() {
		deltaAlpha = maxAlpha - minAlpha;
		_mat = target.material;
		time = fadeTime;
		isFadeIn = true;
		StartCalculate();
	}
	bool isFadeIn = true;
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
		if (isRunning) {
			if (currentPercent >= 1f) {
				StopCalculate();
				isFadeIn = !isFadeIn;
				StartCalculate();
			} else {
				if (isFadeIn) {
					// With min 0.3 and max 0.7, percent 0.25 gives 0.4 while fading in and 0.6
					// while fading out.
					SetValueRecursively.SetAlpha(_mat, minAlpha + currentPercent * deltaAlpha);
				} else {
					SetValueRecursively.SetAlpha(_mat, maxAlpha - currentPercent * deltaAlpha);
				}
			}
		}
	}
}
