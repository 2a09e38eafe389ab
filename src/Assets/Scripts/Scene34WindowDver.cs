/*
 * Runs a close-up window whose puzzle moves through the manager's flags in stages. First
 * P_B34Chasha goes on the right. Then P_B35VinoBeloe (left) and P_B35VinoKrasnoe (right) are
 * poured in either order; the second pour triggers StartChashiAnim, which clears
 * isAllChashiPresent. Then P_B34Serdechko and P_B34Angelochek go in, in either order. Each drop
 * calls a manager setter that saves at once, plays an animation chain with _otherProcesses true,
 * and redraws in the last callback. When the second of serdce and angel is in place, the MG10 map
 * level opens and the window hides.
 */
using UnityEngine;

public class Scene34WindowDver : SceneWindow
{
	public Scene34Manager sceneManager;
	public RotateMoveStepByStep rightchasha;
	public GameObject rightChashDragHandler;
	public GameObject leftVinoDragHandler;
	public GameObject rightVinoDragHandler;
	public AudioClip vstavlyaem_chashu_2;
	public AudioClip nalivaem_krasnoe_vino;
	public AudioClip nalivaem_beloe_vino;
	public FrameAnimate leftButilka;
	public RotateMoveStepByStep leftButilkaLastFrame;
	public RotateMoveStepByStep leftButilkaVina;
	public FrameAnimate rightButilka;
	public RotateMoveStepByStep rightButilkaLastFrame;
	public RotateMoveStepByStep rightButilkaVina;
	public RotateMoveStepByStep dverChashi;
	public RotateMoveStepByStep dverChashiOpened;
	public GameObject angelSerdceDragHandler;
	public RotateMoveStepByStep serdce;
	public AudioClip vstavlyaem_serdechko_2;
	public RotateMoveStepByStep angel;
	public AudioClip vstavlyaem_angelochka;

	protected override void Start ()
	{
		base.Start ();
	}
	
	protected override void Update ()
	{
		base.Update ();
	}
	
	public override bool ShowWindow ()
	{
		if (!sceneManager.IsAllowOperation ())
			return false;
		DrawObjectByState ();
		base.ShowWindow ();
		return true;
	}
	
	public override bool HideWindow ()
	{
		if (!sceneManager.IsAllowOperation ())
			return false;
		base.HideWindow ();
		if (zakrytieOknaAudio) {
			audio.PlayOneShot (zakrytieOknaAudio);
		}
		return true;
	}
	
	/// <summary>
	/// While isAllChashiPresent is true, leftVinoDragHandler stays on until isVino1Present. Without
	/// isRightChashaPresent, the right chasha handler is on and rightVinoDragHandler is off, so the
	/// right pour needs the chasha first. After OtkrivatZamok clears the flag, all three handlers
	/// go off, and angelSerdceDragHandler turns on only when both wines are present. serdce and
	/// angel follow their own flags in every stage.
	/// </summary>
	public override void DrawObjectByState() {
		target.gameObject.SetActive (true);
		back.SetActive (true);
		if (sceneManager.isAllChashiPresent) {
			dverChashi.gameObject.SetActive (true);
			dverChashiOpened.gameObject.SetActive (false);
			if (sceneManager.isVino1Present) {
				leftVinoDragHandler.SetActive(false);
			} else {
				leftVinoDragHandler.SetActive(true);
			}
			if (sceneManager.isRightChashaPresent) {
				rightchasha.gameObject.SetActive (true);
				rightChashDragHandler.SetActive (false);
				if (sceneManager.isVino2Present) {
					rightVinoDragHandler.SetActive(false);
				} else {
					rightVinoDragHandler.SetActive(true);
				}
			} else {
				rightchasha.gameObject.SetActive (false);
				rightChashDragHandler.SetActive (true);
				rightVinoDragHandler.SetActive(false);
			}
			angelSerdceDragHandler.SetActive(false);
		} else {
			dverChashi.gameObject.SetActive (false);
			dverChashiOpened.gameObject.SetActive (true);
			rightChashDragHandler.SetActive (false);
			leftVinoDragHandler.SetActive(false);
			rightVinoDragHandler.SetActive(false);
			if (sceneManager.isVino1Present && sceneManager.isVino2Present) {
				angelSerdceDragHandler.SetActive(true);
			} else {
				angelSerdceDragHandler.SetActive(false);
			}
		}
		serdce.gameObject.SetActive (sceneManager.isSerdceNaDverePresent);
		angel.gameObject.SetActive (sceneManager.isAngelNaDverePresent);
		sceneManager.UpdateSceneObjectStates ();
	}
	
	public override void AfterFadeWindow (bool isFadeStartToEnd)
	{
		base.AfterFadeWindow (isFadeStartToEnd);
		if (isFadeStartToEnd) {
		} else {
			target.gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// Unknown names return false without going to the base. P_B34Serdechko is the same id that
	/// VziatSerdce adds.
	/// </summary>
	public override bool DragPredmetAndRemove (string predmetName)
	{
		if (!sceneManager.IsAllowDragPredmet ())
			return false;
		if (predmetName == "P_B34Chasha") {
			StartRightChashaAnim();
			return true;
		} else if (predmetName == "P_B35VinoBeloe") {
			StartVinoLeftAnim();
			return true;
		} else if (predmetName == "P_B35VinoKrasnoe") {
			StartVinoRightAnim();
			return true;
		} else if (predmetName == "P_B34Angelochek") {
			StartAngelAnim();
			return true;
		} else if (predmetName == "P_B34Serdechko") {
			StartSerdceAnim();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Saves the flag first. rightchasha is set to alpha 0 before activation so its step animation
	/// starts from invisible, and AfterRightChasha then clears _otherProcesses and redraws.
	/// </summary>
	void StartRightChashaAnim ()
	{
		audio.PlayOneShot(vstavlyaem_chashu_2);
		sceneManager.ChashaNameste ();
		SetValueRecursively.SetAlpha (rightchasha.transform, 0, true);
		rightchasha.gameObject.SetActive(true);
		rightchasha.callBack = AfterRightChasha;
		rightchasha.StartCalculate ();
		_otherProcesses = true;
	}
	
	void AfterRightChasha ()
	{
		_otherProcesses = false;
		DrawObjectByState ();
	}

	/// <summary>
	/// The clip depends on pour order, not on side: the first pour plays nalivaem_beloe_vino and
	/// the second plays nalivaem_krasnoe_vino. For example, if the right bottle went first,
	/// isVino2Present is already true here, so the krasnoe clip plays.
	/// </summary>
	void StartVinoLeftAnim ()
	{
		if (sceneManager.isVino2Present) {
			audio.PlayOneShot(nalivaem_krasnoe_vino);
		} else {
			audio.PlayOneShot(nalivaem_beloe_vino);
		}
		sceneManager.NalivalBeloeVino ();
		leftVinoDragHandler.SetActive (false);
		leftButilka.gameObject.SetActive (true);
		leftButilka.callBack = AfterLeftButilkaAnim;
		leftButilka.StartAnimate ();
		_otherProcesses = true;
	}
	
	/// <summary>
	/// This is the second stage of the pour. After the frame animation, leftButilkaLastFrame and
	/// leftButilkaVina run together, and the last-frame callback ends the chain.
	/// </summary>
	void AfterLeftButilkaAnim ()
	{
		leftButilkaLastFrame.gameObject.SetActive (true);
		leftButilkaLastFrame.StartCalculate ();
		leftButilkaLastFrame.callBack = AfterLeftButilkaVinoAnim;
		SetValueRecursively.SetAlpha (leftButilkaVina.transform, 0, true);
		leftButilkaVina.gameObject.SetActive (true);
		leftButilkaVina.StartCalculate ();
	}
	
	/// <summary>
	/// Whichever pour finishes second opens the lock. For example, if the right side was poured
	/// earlier, isVino2Present is true here, so StartChashiAnim runs instead of a plain redraw.
	/// </summary>
	void AfterLeftButilkaVinoAnim ()
	{
		leftButilka.gameObject.SetActive (false);
		_otherProcesses = false;
		if (sceneManager.isVino2Present) {
			StartChashiAnim();
		} else {
			DrawObjectByState ();
		}
	}

	/// <summary>
	/// Mirrors StartVinoLeftAnim for the right bottle, calling NalivalKrasnoeVino and checking
	/// isVino1Present for the clip.
	/// </summary>
	void StartVinoRightAnim ()
	{
		if (sceneManager.isVino1Present) {
			audio.PlayOneShot(nalivaem_krasnoe_vino);
		} else {
			audio.PlayOneShot(nalivaem_beloe_vino);
		}
		sceneManager.NalivalKrasnoeVino ();
		rightVinoDragHandler.SetActive (false);
		rightButilka.gameObject.SetActive (true);
		rightButilka.callBack = AfterRightButilkaAnim;
		rightButilka.StartAnimate ();
		_otherProcesses = true;
	}
	
	void AfterRightButilkaAnim ()
	{
		rightButilkaLastFrame.gameObject.SetActive (true);
		rightButilkaLastFrame.StartCalculate ();
		rightButilkaLastFrame.callBack = AfterRightButilkaVinoAnim;
		SetValueRecursively.SetAlpha (rightButilkaVina.transform, 0, true);
		rightButilkaVina.gameObject.SetActive (true);
		rightButilkaVina.StartCalculate ();
	}
	
	void AfterRightButilkaVinoAnim ()
	{
		rightButilka.gameObject.SetActive (false);
		_otherProcesses = false;
		if (sceneManager.isVino1Present) {
			StartChashiAnim();
		} else {
			DrawObjectByState ();
		}
	}
	
	/// <summary>
	/// Clears and saves isAllChashiPresent before animating. dverChashi plays while
	/// dverChashiOpened starts from alpha 0, and _otherProcesses stays true until
	/// AfterDverChashiOpened redraws into the opened stage.
	/// </summary>
	void StartChashiAnim ()
	{
		sceneManager.OtkrivatZamok ();
		dverChashi.StartCalculate ();
		SetValueRecursively.SetAlpha (dverChashiOpened.transform, 0, true);
		dverChashiOpened.gameObject.SetActive (true);
		dverChashiOpened.callBack = AfterDverChashiOpened;
		dverChashiOpened.StartCalculate();
		_otherProcesses = true;
	}
	
	void AfterDverChashiOpened ()
	{
		_otherProcesses = false;
		DrawObjectByState ();
	}
	
	/// <summary>
	/// Saves isSerdceNaDverePresent before the animation, so the angel callback sees it whichever
	/// insert finishes last.
	/// </summary>
	void StartSerdceAnim ()
	{
		audio.PlayOneShot(vstavlyaem_serdechko_2);
		sceneManager.SerdceNaDvere ();
		SetValueRecursively.SetAlpha (serdce.transform, 0, true);
		serdce.gameObject.SetActive (true);
		serdce.callBack = AfterSerdceAnim;
		serdce.StartCalculate ();
		_otherProcesses = true;
	}
	
	/// <summary>
	/// If angel is already in place, this is the second insert, so it opens MG10 on the map and
	/// hides the window after clearing _otherProcesses and redrawing. With only serdce placed, it
	/// just redraws.
	/// </summary>
	void AfterSerdceAnim ()
	{
		_otherProcesses = false;
		DrawObjectByState ();
		if (sceneManager.isAngelNaDverePresent) {
			sceneManager.hudManager.OpenMapLevel ("MG10");
			HideWindow ();
		}
	}

	void StartAngelAnim ()
	{
		audio.PlayOneShot(vstavlyaem_angelochka);
		sceneManager.AngelNaDvere ();
		SetValueRecursively.SetAlpha (angel.transform, 0, true);
		angel.gameObject.SetActive (true);
		angel.callBack = AfterAngelAnim;
		angel.StartCalculate ();
		_otherProcesses = true;
	}
	
	/// <summary>
	/// Mirrors AfterSerdceAnim with the roles swapped: it proceeds to MG10 only if serdce is
	/// already on the door.
	/// </summary>
	void AfterAngelAnim ()
	{
		_otherProcesses = false;
		DrawObjectByState ();
		if (sceneManager.isSerdceNaDverePresent) {
			sceneManager.hudManager.OpenMapLevel ("MG10");
			HideWindow ();
		}
	}
}
