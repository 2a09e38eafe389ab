/*
 * Shows the board close-up and takes two inventory drops in order: paper first, then the pencil
 * that draws on it. Each drop records progress on Scene42Manager at once, then plays a step
 * animation whose callback clears _otherProcesses and redraws from the manager flags.
 */
using UnityEngine;

public class Scene42WindowDoska : SceneWindow {
	public new Scene42Manager sceneManager;
	public GameObject listokDragHandler;
	public RotateMoveStepByStep listok;
	public AudioClip veshaem_bumagu_na_gvozd;
	public GameObject karandashDragHandler;
	public RotateMoveStepByStep karandash;
	public RotateMoveStepByStep risunok;
	public AudioClip chirkaem_karandashom;


	protected override void Start () {
		base.Start ();
	}


	protected override void Update () {
		base.Update ();
	}


	public override bool ShowWindow () {
		if (!sceneManager.IsAllowOperation ()) {
			return false;
		}
		DrawObjectByState ();
		base.ShowWindow ();
		return true;
	}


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
	/// The paper's drop handler is active only before the paper is hung, and the pencil's only
	/// while the paper hangs without a drawing, so the drops come in order. The main scene is
	/// redrawn at the end.
	/// </summary>
	public override void DrawObjectByState () {
		target.gameObject.SetActive(true);
		back.SetActive(true);
		if(sceneManager.isListokNaDoske) {
			listok.gameObject.SetActive(true);
			listokDragHandler.SetActive(false);
			if(sceneManager.isRisunokNaListok) {
				risunok.gameObject.SetActive(true);
				karandashDragHandler.SetActive(false);
			} else {
				risunok.gameObject.SetActive(false);
				karandashDragHandler.SetActive(true);
			}
		} else {
			listok.gameObject.SetActive(false);
			listokDragHandler.SetActive(true);
			risunok.gameObject.SetActive(false);
			karandashDragHandler.SetActive(false);
		}
		sceneManager.UpdateSceneObjectStates ();
	}


	public override void AfterFadeWindow (bool isFadeStartToEnd) {
		base.AfterFadeWindow (isFadeStartToEnd);
		if (isFadeStartToEnd) {
		} else {
			target.gameObject.SetActive (false);
		}
	}


	/// <summary>
	/// Returns true after starting the matching animation for either accepted item name. Returns
	/// false for any other name, or while dragging is not allowed.
	/// </summary>
	public override bool DragPredmetAndRemove (string predmetName) {
		if (!sceneManager.IsAllowDragPredmet ()) {
			return false;
		}
		if (predmetName == "P_B42Bumaga") {
			StartListokAnim ();
			return true;
		}
		if (predmetName == "P_B42Karandash") {
			StartKarandashAnim ();
			return true;
		}
		return false;
	}


	void StartListokAnim () {
		_otherProcesses = true;
		sceneManager.VstavitListokNaDoske ();
		SetValueRecursively.SetAlpha (listok.transform, 0f, true);
		listok.gameObject.SetActive (true);
		listok.callBack = new RotateMoveStepByStep.CallBackMethod (AfterListokAnim);
		listok.StartCalculate ();
		audio.PlayOneShot (veshaem_bumagu_na_gvozd);
	}


	void AfterListokAnim () {
		_otherProcesses = false;
		DrawObjectByState ();
	}


	/// <summary>
	/// The pencil and drawing animations start together from zero alpha. Only the pencil has a
	/// callback, so the chain ends when the pencil's animation finishes.
	/// </summary>
	void StartKarandashAnim () {
		_otherProcesses = true;
		sceneManager.RishunokNaListke ();
		SetValueRecursively.SetAlpha (karandash.transform, 0f, true);
		karandash.callBack = new RotateMoveStepByStep.CallBackMethod (AfterKarandashAnim);
		karandash.gameObject.SetActive (true);
		karandash.StartCalculate ();
		SetValueRecursively.SetAlpha (risunok.transform, 0f, true);
		risunok.gameObject.SetActive (true);
		risunok.StartCalculate ();
		audio.PlayOneShot (chirkaem_karandashom);
	}


	/// <summary>
	/// The pencil is hidden again; the redraw keeps the drawing shown, since isRisunokNaListok was
	/// already set.
	/// </summary>
	void AfterKarandashAnim () {
		karandash.gameObject.SetActive (false);
		_otherProcesses = false;
		DrawObjectByState ();
	}
}
