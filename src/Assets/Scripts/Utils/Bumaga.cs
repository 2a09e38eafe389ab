/*
 * Fades listok in or out over fadeTime, with isVizible choosing the direction of the running fade.
 * ShowFade enables backCollider and fades in, enabling hideCollider once opaque. HideFade disables
 * hideCollider and fades out, then deactivates listok and backCollider. Either call is ignored
 * while a fade runs or when already in the requested state.
 */
using UnityEngine;

public class Bumaga : CalculatePercent
{

	public GameObject listok;
	
	bool isVizible;
	
	public float fadeTime = 1;
	public GameObject hideCollider;
	public GameObject backCollider;
	void Awake()
	{
		isVizible = false;
		listok.SetActive(false);

		hideCollider.SetActive(false);
		backCollider.SetActive(false);
		// time is set only here, so later changes to fadeTime take no effect.
		time = fadeTime;
	}
	
	public void HideFade ()
	{
		if (isRunning || !isVizible) {
			return;
		}
		hideCollider.SetActive(false);
		StartCalculate ();
	}
	
	public void ShowFade ()
	{
		if (isRunning || isVizible) {
			return;
		}
		backCollider.SetActive(true);
		SetValueRecursively.SetAlpha (listok.transform, 0, true);
		listok.SetActive (true);
		StartCalculate ();
	}

	void OnEnable ()
	{
		if (isRunning) {
			StopCalculate ();
		}
		isVizible = false;
	}
	
	/// <summary>
	/// Leaves everything hidden so a later enable starts from the invisible state.
	/// </summary>
	void OnDisable ()
	{
		if (isRunning) {
			StopCalculate();
		}
		isVizible = false;
		if (listok != null) {
			listok.SetActive(false);
		}
		if (hideCollider != null) {
			hideCollider.SetActive(false);
		}
		if (backCollider != null) {
			backCollider.SetActive(false);
		}
	}
	
	public void PrepareForHide ()
	{
		// Stops a fade midway, keeping the current alpha and isVizible.
		if (isRunning) {
			StopCalculate ();
			isRunning =		
			false;
		}
	}
	
	protected override void Update ()
	{
		
		
		base.Update ();
		if (isRunning) {
			if (!isVizible) {
				SetValueRecursively.SetAlpha (listok.transform, currentPercent, true);
				
				
				if (currentPercent >= 1f) {
					StopCalculate ();
					isVizible = true;
					hideCollider.SetActive(true);
				}
			} else {
				SetValueRecursively.SetAlpha (listok.transform, 1 - currentPercent, true);
				if (currentPercent >= 1f) {
					StopCalculate ();
					isVizible = false;
					listok.SetActive (false);
					backCollider.SetActive(false);

				}
			}
		}
	}
}
