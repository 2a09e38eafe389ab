/*
 * A scene 34 popup shows a ladder with leaves on it, and dragging the cutter item onto it plays a
 * cutting sequence. The sequence moves three leaf groups from the ladder down to the ground.
 * DrawObjectByState reads the manager's isLesnicaPresent and isListiaNaLesnice flags to choose
 * which objects are active, then refreshes the main scene. StartKusachkaAnim reports the cut to
 * the manager and drives the kusachka steps. Steps 2, 4 and 6 each release one leaf pair, and the
 * final callback clears _otherProcesses and redraws.
 */
using UnityEngine;

public class Scene34WindowLesnica : SceneWindow {
	#region "UnityEditor"

	public Scene34Manager sceneManager;

	public GameObject lesnica;
	public RotateMoveStepByStep listiaNaLesnice1;
	public RotateMoveStepByStep listiaNaLesnice2;
	public RotateMoveStepByStep listiaNaLesnice3;
	public RotateMoveStepByStep listiaNaPole1;
	public RotateMoveStepByStep listiaNaPole2;
	public RotateMoveStepByStep listiaNaPole3;
	public GameObject kusachkaDragHandler;
	public GameObject lesnicaCollider;
	public RotateMoveStepByStep kusachka;
	public AudioClip sekatorom_srezaem_plyusch;

	public GameObject kusachkaFirstFrame;
	public FrameAnimate kusachkaFrameAnim;

	#endregion

	#region "UnityMethods"

	// Use this for initialization
	protected override void Start() {
		base.Start();

	}

	protected override void Update() {
		base.Update();
	}

	#endregion

	#region "Base"

	/// <summary>
	/// Returns false and does nothing while the manager blocks operations. The state is drawn
	/// before the base show, so the window opens with the right objects already active.
	/// </summary>
	public override bool ShowWindow() {
		if (!sceneManager.IsAllowOperation()) {
			return false;
		}
		DrawObjectByState();
		base.ShowWindow();
		return true;
	}

	/// <summary>
	/// Blocked the same way as ShowWindow. The close sound plays only when a clip is assigned.
	/// </summary>
	public override bool HideWindow() {
		if (!sceneManager.IsAllowOperation()) {
			return false;
		}
		base.HideWindow();
		if (zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		return true;
	}


	/// <summary>
	/// While leaves cover the ladder, the cutter drop target is enabled and the ladder collider is
	/// disabled, so the ladder cannot be clicked until the leaves are cut. With no ladder, both are
	/// off. Exactly one of the two leaf sets is active.
	/// </summary>
	public override void DrawObjectByState() {
		target.gameObject.SetActive(true);
		back.SetActive(true);

		if (sceneManager.isLesnicaPresent) {
			lesnica.SetActive(true);
			if (sceneManager.isListiaNaLesnice) {
				kusachkaDragHandler.SetActive(true);
				lesnicaCollider.SetActive(false);
			} else {
				kusachkaDragHandler.SetActive(false);
				lesnicaCollider.SetActive(true);
			}
		} else {
			lesnica.SetActive(false);
			lesnicaCollider.SetActive(false);
			kusachkaDragHandler.SetActive(false);
		}

		if (sceneManager.isListiaNaLesnice) {
			listiaNaLesnice1.gameObject.SetActive(true);
			listiaNaLesnice2.gameObject.SetActive(true);
			listiaNaLesnice3.gameObject.SetActive(true);
			listiaNaPole1.gameObject.SetActive(false);
			listiaNaPole2.gameObject.SetActive(false);
			listiaNaPole3.gameObject.SetActive(false);
		} else {
			listiaNaLesnice1.gameObject.SetActive(false);
			listiaNaLesnice2.gameObject.SetActive(false);
			listiaNaLesnice3.gameObject.SetActive(false);
			listiaNaPole1.gameObject.SetActive(true);
			listiaNaPole2.gameObject.SetActive(true);
			listiaNaPole3.gameObject.SetActive(true);
		}

		sceneManager.UpdateSceneObjectStates();
	}

	/// <summary>
	/// Only a fade that ends hidden (false) deactivates the target.
	/// </summary>
	public override void AfterFadeWindow(bool isFadeStartToEnd) {
		base.AfterFadeWindow(isFadeStartToEnd);

		if (isFadeStartToEnd) {
		} else {
			target.gameObject.SetActive(false);
		}
	}

	#endregion

	#region "DragPredmet"

	/// <summary>
	/// Returns true only for "P_B34Sekator", and only while the manager allows dragging.
	/// </summary>
	public override bool DragPredmetAndRemove(string predmetName) {
		if (!sceneManager.IsAllowDragPredmet()) {
			return false;
		}

		if (predmetName == "P_B34Sekator") {
			StartKusachkaAnim();
			return true;
		}

		return false;
	}

	private void StartKusachkaAnim() {
		// Stays true for the whole cutting sequence and is cleared in AfterKusachkaAnim.
		_otherProcesses = true;
		sceneManager.UdalilListionIzLesnic();
			
		kusachka.gameObject.SetActive(true);
		kusachka.callBack = AfterKusachkaAnim;
		// The step callbacks are registered before StartCalculate so that they are in place when
		// those steps are reached.
		kusachka.SetStepCallBack(2,AfterStartKusachkaAnim2);
		kusachka.SetStepCallBack(4,AfterStartKusachkaAnim4);
		kusachka.SetStepCallBack(6,AfterStartKusachkaAnim6);

		// Deactivating and then reactivating forces the frame animation object through a
		// disable/enable cycle.
		kusachkaFrameAnim.gameObject.SetActive(false);
		kusachkaFrameAnim.gameObject.SetActive(true);
		kusachkaFirstFrame.gameObject.SetActive(true);
		kusachka.StartCalculate();

		audio.PlayOneShot(sekatorom_srezaem_plyusch);

	}

	private void AfterStartKusachkaAnim2() {
		listiaNaLesnice1.StartCalculate();
		// The ground leaves start at alpha 0 before being shown and animated.
		listiaNaPole1.transform.SetAlpha(0f,true);
		listiaNaPole1.gameObject.SetActive(true);
		listiaNaPole1.StartCalculate();

		kusachkaFrameAnim.gameObject.SetActive(true);
		// Each of the three step callbacks reassigns this callback and restarts the frame
		// animation, so it plays once per cut.
		kusachkaFrameAnim.callBack = AfterKusachkaFrameAnim;
		kusachkaFrameAnim.StartAnimate();

	}

	private void AfterStartKusachkaAnim4() {
		listiaNaLesnice2.StartCalculate();
		listiaNaPole2.transform.SetAlpha(0f,true);
		listiaNaPole2.gameObject.SetActive(true);
		listiaNaPole2.StartCalculate();

		kusachkaFrameAnim.gameObject.SetActive(true);
		kusachkaFrameAnim.callBack = AfterKusachkaFrameAnim;
		kusachkaFrameAnim.StartAnimate();
	}

	private void AfterStartKusachkaAnim6() {
		listiaNaLesnice3.StartCalculate();
		listiaNaPole3.transform.SetAlpha(0f,true);
		listiaNaPole3.gameObject.SetActive(true);
		listiaNaPole3.StartCalculate();

		kusachkaFrameAnim.gameObject.SetActive(true);
		kusachkaFrameAnim.callBack = AfterKusachkaFrameAnim;
		kusachkaFrameAnim.StartAnimate();
	}

	private void AfterKusachkaFrameAnim() {
		kusachkaFirstFrame.gameObject.SetActive(true);
	}

	/// <summary>
	/// Redrawing here reads whatever state the manager holds after UdalilListionIzLesnic.
	/// </summary>
	private void AfterKusachkaAnim() {
		_otherProcesses = false;
		DrawObjectByState();
	}
	#endregion

	#region "public"

	/// <summary>
	/// The redraw reflects the manager state after VziatLesnica.
	/// </summary>
	public void ClickLesnica() {
		sceneManager.VziatLesnica();
		DrawObjectByState();
	}
	#endregion
}
