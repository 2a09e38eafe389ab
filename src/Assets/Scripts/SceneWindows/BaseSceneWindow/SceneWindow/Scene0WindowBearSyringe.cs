/*
 * Shows the bear close-up and hands over the syringe. The syringe and its collider are shown only
 * while the scene manager's isSyringeOnBear is set. Taking the syringe plays a sound, calls
 * VziatShpric and redraws, which hides the syringe. Show and hide are refused whenever the manager
 * disallows operations.
 */
using UnityEngine;

public class Scene0WindowBearSyringe : SceneWindow {
	public Scene0Manager sceneManager;

	public GameObject syringe;
	public GameObject syringeCollider;

	public AudioClip takeSyringeAudio;

	#region INIT

	protected override void Start () {
		base.Start();
	}

	protected override void Update () {
		base.Update();
	}
	#endregion

	#region MAIN

	/// <summary>
	/// The window's objects are drawn before the base show, so the window opens already matching
	/// the current state.
	/// </summary>
	public override bool ShowWindow() {
		if (!sceneManager.IsAllowOperation())
			return false;
		//prepareToShow
		DrawObjectByState();
		//Show
		base.ShowWindow();
		//hud Invisible(), in base
		return true;
	}

	public override bool HideWindow() {
		if (!sceneManager.IsAllowOperation())
			return false;
		base.HideWindow();
		//hud visible(),in base
		sceneManager.hint.HideAnimated();
		return true;
	}

	#endregion

	#region DRAW_BY_STATE

	/// <summary>
	/// Also refreshes the main scene, so it and the close-up stay in step.
	/// </summary>
	public override void DrawObjectByState() {
		target.gameObject.SetActive(true);
		back.SetActive(true);

		syringe.SetActive(sceneManager.isSyringeOnBear);
		syringeCollider.SetActive(sceneManager.isSyringeOnBear);

		sceneManager.UpdateSceneObjectStates();
	}

	#endregion

	#region AFTER_FADE

	/// <summary>
	/// After the hide fade, the backdrop and syringe are switched off so they do not cover the
	/// scene.
	/// </summary>
	public override void AfterFadeWindow(bool isFadeStartToEnd) {
		base.AfterFadeWindow(isFadeStartToEnd);
		if (isFadeStartToEnd) {

		} else {
			back.SetActive(false);
			syringe.SetActive(false);
		}
	}

	#endregion

	#region TAKE_OBJECT

	/// <summary>
	/// The redraw after VziatShpric sees the flag cleared and hides the syringe and its collider.
	/// </summary>
	public void TakeSyring() {
		if (!sceneManager.IsAllowOperation())
			return;
		if (takeSyringeAudio) {
			audio.PlayOneShot(takeSyringeAudio);
		}
		sceneManager.VziatShpric();
		DrawObjectByState();
	}


	#endregion
}
