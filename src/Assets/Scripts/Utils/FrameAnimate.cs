using UnityEngine;

/// <summary>
/// Frame by frame animation: shows the frames one after another in animateTime; the last frame stays shown.
/// With isLoop it starts again, until it is disabled.
/// </summary>
public class FrameAnimate : CalculatePercent
{
	public delegate void CallBackMethod ();
	
	public CallBackMethod callBack;
	
	public GameObject[] frames;
	public float animateTime = 1;
	public bool isAutoStart;
	public bool isLoop;
	
	int visibleIndex = -1;
	
	void Start ()
	{
		if (isAutoStart) {
			StartAnimate ();
		}
	}
	
	public bool StartAnimate ()
	{
		if (isRunning) {
			return false;
		}
		time = animateTime;
		visibleIndex = -1;
		SetVisible (0);
		StartCalculate ();
		return true;
	}
	
	protected override void Update ()
	{
		if (!isRunning) {
			return;
		}
		base.Update ();
		SetVisible ((int)((frames.Length - 1) * currentPercent));
		if (currentPercent >= 1) {
			StopCalculate ();
			if (isLoop) {
				StartAnimate ();
			} else if (callBack != null) {
				callBack ();
			}
		}
	}
	
	void SetVisible (int index)
	{
		if (visibleIndex == index || frames.Length == 0) {
			return;
		}
		for (int i = 0; i < frames.Length; i++) {
			frames [i].SetActive (i == index);
		}
		visibleIndex = index;
	}
}
