/*
 * Flickers the alpha of target's material. With isRunWithPause it alternates a pause of random
 * length, at alpha 0 or 1 with isRevertAlpha, with a random number of fades; without it, fades
 * repeat forever. Each fade picks a random duration between minFadeTime and maxFadeTime and a
 * random peak between minAlpha and maxAlpha.
 */
using UnityEngine;

public class FlashingLights : CalculatePercent
{
	private enum FleshingPhase
	{
		Pause,
		Fade
	}
	public float minAlpha = 0.7f;
	public float maxAlpha = 1;
	
	float _maxAlpha;
	
	public float roundAlphaFrom = 0.3f;
	
	public float minFadeTime = 0.1f;
	public float maxFadeTime = 1;

	public bool isAutoStart = true;
	
	public float minPauseTime = 0.5f;
	public float maxPauseTime = 5f;
	
	public int minFadeCount = 1;
	public int maxFadeCount = 10;

	public bool isRunWithPause;
	
	public MeshRenderer target;
	Material _mat;
	int _elapsedFadeCount;


	public bool isRevertAlpha;
	
	FleshingPhase currentPhase;
	
	void Awake ()
	{
		// Renderer.material gives this renderer its own material instance, so other objects
		// sharing the material are untouched.
		_mat = target.material;
	}
	
	void Start ()
	{
		if (isAutoStart) {
			StartAnimate ();
		}
	}
	
	public void StartAnimate ()
	{	
		if (isRunWithPause) {
			StartPause ();
		} else {
			StartFade ();
		}
	}
	
	void StartPause ()
	{
		StopCalculate ();
		if (isRevertAlpha) {
			SetValueRecursively.SetAlpha (_mat, 1f);
		} else {
			SetValueRecursively.SetAlpha (_mat, 0f);
		}
		currentPhase = FleshingPhase.Pause;
		time = UnityEngine.Random.Range (minPauseTime, maxPauseTime);
		StartCalculate ();
	}
	
	void StartFade ()
	{
		StopCalculate ();
		time = UnityEngine.Random.Range (minFadeTime, maxFadeTime);
		_maxAlpha = UnityEngine.Random.Range (minAlpha, maxAlpha);
		currentPhase = FleshingPhase.Fade;
		StartCalculate ();
	}
	
	protected override void Update ()
	{
		
		base.Update ();
		
		if (isRunning) {
			switch (currentPhase) {
			case FleshingPhase.Pause:
				if (currentPercent >= 1) {
					// Integer Random.Range excludes its maximum, so the defaults give 1 to 9
					// fades.
					_elapsedFadeCount = UnityEngine.Random.Range (minFadeCount, maxFadeCount);
					StartFade ();
				}
				break;
			case FleshingPhase.Fade:
				
				float _p;
				// Above roundAlphaFrom the sine snaps to the full peak, and below it the sine is
				// scaled down. With 0.3, a sine of 0.5 gives 1 and a sine of 0.2 gives 0.06, so
				// fades have steep edges and a flat top.
				if (currentSinValue > roundAlphaFrom) {
					_p = 1;
				} else {
					_p = roundAlphaFrom * currentSinValue;
				}
				
				if (isRevertAlpha) {
					SetValueRecursively.SetAlpha (_mat, 1 - _p * _maxAlpha);
				} else {
					SetValueRecursively.SetAlpha (_mat, _p * _maxAlpha);
				}
				
				if (currentPercent >= 1) {
					_elapsedFadeCount--;
					if (isRunWithPause && _elapsedFadeCount <= 0) {
						StartPause ();
					} else {
						StartFade ();
					}
				}
				break;
			}
		}
		
	}
	
}
