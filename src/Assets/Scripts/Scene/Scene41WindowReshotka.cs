/*
 * Drives a close-up window where four bolts are removed one by one and then the reshotka object is
 * moved away. DrawObjectByState rebuilds every object from flags on Scene41Manager. Each bolt runs
 * a chain: DragAtveorka starts a step animation, its callback starts a frame animation, and that
 * callback redraws and checks whether any bolt is left. _otherProcesses is raised at the start of
 * each chain and cleared in its last callback. When no bolt flag remains, the reshotka animation
 * runs and its callback redraws once more.
 */
using SystemCollections=System.Collections;
using System.Xml.Serialization;
using UnityEngine;

public class Scene41WindowReshotka : SceneWindow {
	public new Scene41Manager sceneManager;
	public AudioClip otvertkoi_vyvinchivaem_vint;
	/// <summary>
	/// Each bolt N uses four fields together: the bolt, whose RotateMeAlways is kept disabled while
	/// it sits and enabled after its step animation; the drag handler that receives the drop; the
	/// RotateMoveStepByStep frame, played first; and the FrameAnimate, played second.
	/// </summary>
	public RotateMeAlways bolt1;
	public GameObject avteorka1DragHandler;
	public FrameAnimate atveorka1;
	public RotateMoveStepByStep avteorka1Frame;
	public RotateMeAlways bolt2;
	public GameObject avteorka2DragHandler;
	public FrameAnimate atveorka2;
	public RotateMoveStepByStep avteorka2Frame;
	public RotateMeAlways bolt3;
	public GameObject avteorka3DragHandler;
	public FrameAnimate atveorka3;
	public RotateMoveStepByStep avteorka3Frame;
	public RotateMeAlways bolt4;
	public GameObject avteorka4DragHandler;
	public FrameAnimate atveorka4;
	public RotateMoveStepByStep avteorka4Frame;
	public RotateMoveStepByStep reshotka;
	public AudioClip reshetka_otodvigaetsya;
	public GameObject button;
	public GameObject buttonCollider;


	protected override void Start () {
		base.Start ();
	}


	protected override void Update () {
		base.Update ();
	}


	/// <summary>
	/// Returns false and shows nothing while the manager forbids operations; otherwise objects are
	/// laid out from the current flags before the base class shows the window.
	/// </summary>
	public override bool ShowWindow () {
		if (!sceneManager.IsAllowOperation ()) {
			return false;
		}
		DrawObjectByState ();
		base.ShowWindow ();
		return true;
	}


	/// <summary>
	/// The closing sound plays only when a clip is assigned, since a missing Unity object tests
	/// false.
	/// </summary>
	public override bool HideWindow () {
		if (!sceneManager.IsAllowOperation ()) {
			return false;
		}
		base.HideWindow ();
		if(zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		return true;
	}


	/// <summary>
	/// A present bolt is shown with its rotation disabled and its drag handler active; a missing
	/// bolt is hidden with its handler. While reshotka is present the button stays hidden;
	/// otherwise it follows isButtonReshotka. The main scene is redrawn at the end.
	/// </summary>
	public override void DrawObjectByState () {
		target.gameObject.SetActive(true);
		back.SetActive(true);
		if(sceneManager.isReshotkaPresent) {
			reshotka.gameObject.SetActive(true);
			if(sceneManager.isBolt1Present) {
				bolt1.gameObject.SetActive(true);
				bolt1.enabled = false;
				avteorka1DragHandler.SetActive(true);
			} else {
				bolt1.gameObject.SetActive(false);
				avteorka1DragHandler.SetActive(false);
			}
			if(sceneManager.isBolt2Present) {
				bolt2.gameObject.SetActive(true);
				bolt2.enabled = false;
				avteorka2DragHandler.SetActive(true);
			} else {
				bolt2.gameObject.SetActive(false);
				avteorka2DragHandler.SetActive(false);
			}
			if(sceneManager.isBolt3Present) {
				bolt3.gameObject.SetActive(true);
				bolt3.enabled = false;
				avteorka3DragHandler.SetActive(true);
			} else {
				bolt3.gameObject.SetActive(false);
				avteorka3DragHandler.SetActive(false);
			}
			if(sceneManager.isBolt4Present) {
				bolt4.gameObject.SetActive(true);
				bolt4.enabled = false;
				avteorka4DragHandler.SetActive(true);
			} else {
				bolt4.gameObject.SetActive(false);
				avteorka4DragHandler.SetActive(false);
			}
			button.SetActive(false);
			buttonCollider.SetActive(false);
		} else {
			reshotka.gameObject.SetActive(false);
			bolt1.gameObject.SetActive(false);
			bolt2.gameObject.SetActive(false);
			bolt3.gameObject.SetActive(false);
			bolt4.gameObject.SetActive(false);
			if(sceneManager.isButtonReshotka) {
				button.SetActive(true);
				buttonCollider.SetActive(true);
			} else {
				button.SetActive(false);
				buttonCollider.SetActive(false);
			}
		}
		sceneManager.UpdateSceneObjectStates ();
	}


	/// <summary>
	/// Only the fade back to the start state acts: the target is deactivated, pairing with its
	/// activation in DrawObjectByState.
	/// </summary>
	public override void AfterFadeWindow (bool isFadeStartToEnd) {
		base.AfterFadeWindow (isFadeStartToEnd);
		if (isFadeStartToEnd) {
		} else {
			target.gameObject.SetActive (false);
		}
	}


	/// <summary>
	/// No inventory item is accepted here; bolts are taken through DragAtveorka instead.
	/// </summary>
	public override bool DragPredmetAndRemove (string predmetName) {
		return false;
	}


	/// <summary>
	/// pos picks bolt 1 to 4 and starts that bolt's chain whenever dragging is allowed; index is
	/// not read. The result is true only if none of the other three bolt flags is set. Example:
	/// with bolts 2 and 4 left, pos 2 returns false because isBolt4Present still holds. Any other
	/// pos returns false and starts nothing.
	/// </summary>
	public bool DragAtveorka (int pos, int index) {
		if (!sceneManager.IsAllowDragPredmet ()) {
			return false;
		}
		if (pos == 1) {
			StartAvteorka1Anim ();
			if(sceneManager.isBolt2Present
			|| sceneManager.isBolt3Present
			|| sceneManager.isBolt4Present
			) {
				return false;
			}
			return true;
		}
		if (pos == 2) {
			StartAvteorka2Anim ();
			if(sceneManager.isBolt1Present
			|| sceneManager.isBolt3Present
			|| sceneManager.isBolt4Present
			) {
				return false;
			}
			return true;
		}
		if (pos == 3) {
			StartAvteorka3Anim ();
			if(sceneManager.isBolt1Present
			|| sceneManager.isBolt2Present
			|| sceneManager.isBolt4Present
			) {
				return false;
			}
			return true;
		}
		if (pos == 4) {
			StartAvteorka4Anim ();
			if(sceneManager.isBolt1Present
			|| sceneManager.isBolt2Present
			|| sceneManager.isBolt3Present
			) {
				return false;
			}
			return true;
		}
		return false;
	}


	/// <summary>
	/// The manager is told through VzialBolt1 before any animation runs. The frame's alpha is
	/// zeroed before activation, and the callback is set before StartCalculate so the chain goes on
	/// when the step ends. Bolts 2 to 4 repeat this with their own fields.
	/// </summary>
	void StartAvteorka1Anim () {
		_otherProcesses = true;
		sceneManager.VzialBolt1 ();
		audio.PlayOneShot (otvertkoi_vyvinchivaem_vint);
		SetValueRecursively.SetAlpha (avteorka1Frame.transform, 0f, true);
		avteorka1Frame.gameObject.SetActive (true);
		avteorka1Frame.callBack = new RotateMoveStepByStep.CallBackMethod (AfterAtveorka1FramAnim);
		avteorka1Frame.StartCalculate ();
	}


	/// <summary>
	/// Enables bolt 1's rotation and removes its drop target so it can't be dragged again, then
	/// plays the frame animation.
	/// </summary>
	void AfterAtveorka1FramAnim () {
		bolt1.enabled = true;
		avteorka1DragHandler.SetActive (false);
		atveorka1.gameObject.SetActive (true);
		atveorka1.callBack = new FrameAnimate.CallBackMethod (AfterAtveorka1Anim);
		atveorka1.StartAnimate ();
	}


	/// <summary>
	/// Releases _otherProcesses and redraws before checking for the last bolt.
	/// </summary>
	void AfterAtveorka1Anim () {
		_otherProcesses = false;
		DrawObjectByState ();
		CheckForReshotkaAnim ();
	}


	void StartAvteorka2Anim () {
		_otherProcesses = true;
		sceneManager.VzialBolt2 ();
		audio.PlayOneShot (otvertkoi_vyvinchivaem_vint);
		SetValueRecursively.SetAlpha (avteorka2Frame.transform, 0f, true);
		avteorka2Frame.gameObject.SetActive (true);
		avteorka2Frame.callBack = new RotateMoveStepByStep.CallBackMethod (AfterAtveorka2FramAnim);
		avteorka2Frame.StartCalculate ();
	}


	void AfterAtveorka2FramAnim () {
		bolt2.enabled = true;
		avteorka2DragHandler.SetActive (false);
		atveorka2.gameObject.SetActive (true);
		atveorka2.callBack = new FrameAnimate.CallBackMethod (AfterAtveorka2Anim);
		atveorka2.StartAnimate ();
	}


	void AfterAtveorka2Anim () {
		_otherProcesses = false;
		DrawObjectByState ();
		CheckForReshotkaAnim ();
	}


	void StartAvteorka3Anim () {
		_otherProcesses = true;
		sceneManager.VzialBolt3 ();
		audio.PlayOneShot (otvertkoi_vyvinchivaem_vint);
		SetValueRecursively.SetAlpha (avteorka3Frame.transform, 0f, true);
		avteorka3Frame.gameObject.SetActive (true);
		avteorka3Frame.callBack = new RotateMoveStepByStep.CallBackMethod (AfterAtveorka3FramAnim);
		avteorka3Frame.StartCalculate ();
	}


	void AfterAtveorka3FramAnim () {
		bolt3.enabled = true;
		avteorka3DragHandler.SetActive (false);
		atveorka3.gameObject.SetActive (true);
		atveorka3.callBack = new FrameAnimate.CallBackMethod (AfterAtveorka3Anim);
		atveorka3.StartAnimate ();
	}


	void AfterAtveorka3Anim () {
		_otherProcesses = false;
		DrawObjectByState ();
		CheckForReshotkaAnim ();
	}


	void StartAvteorka4Anim () {
		_otherProcesses = true;
		sceneManager.VzialBolt4 ();
		audio.PlayOneShot (otvertkoi_vyvinchivaem_vint);
		SetValueRecursively.SetAlpha (avteorka4Frame.transform, 0f, true);
		avteorka4Frame.gameObject.SetActive (true);
		avteorka4Frame.callBack = new RotateMoveStepByStep.CallBackMethod (AfterAtveorka4FramAnim);
		avteorka4Frame.StartCalculate ();
	}


	void AfterAtveorka4FramAnim () {
		bolt4.enabled = true;
		avteorka4DragHandler.SetActive (false);
		atveorka4.gameObject.SetActive (true);
		atveorka4.callBack = new FrameAnimate.CallBackMethod (AfterAtveorka4Anim);
		atveorka4.StartAnimate ();
	}


	void AfterAtveorka4Anim () {
		_otherProcesses = false;
		DrawObjectByState ();
		CheckForReshotkaAnim ();
	}


	/// <summary>
	/// Returns while any bolt flag is set. Otherwise the manager is told via UdalitReshotku, the
	/// button is shown, and the reshotka animation starts with _otherProcesses raised and its sound
	/// played; AfterReshotkaAnim clears the flag and redraws.
	/// </summary>
	void CheckForReshotkaAnim () {
		if(sceneManager.isBolt1Present
		|| sceneManager.isBolt2Present
		|| sceneManager.isBolt3Present
		|| sceneManager.isBolt4Present
		) {
			return;
		}
		sceneManager.UdalitReshotku ();
		button.SetActive (true);
		reshotka.callBack = new RotateMoveStepByStep.CallBackMethod (AfterReshotkaAnim);
		reshotka.StartCalculate ();
		_otherProcesses = true;
		audio.PlayOneShot (reshetka_otodvigaetsya);
	}


	void AfterReshotkaAnim () {
		_otherProcesses = false;
		DrawObjectByState ();
	}


	/// <summary>
	/// The manager records the pickup, then the window redraws from its updated flags.
	/// </summary>
	public void ClickButton () {
		sceneManager.VziatButtonReshotka ();
		DrawObjectByState ();
	}
}
