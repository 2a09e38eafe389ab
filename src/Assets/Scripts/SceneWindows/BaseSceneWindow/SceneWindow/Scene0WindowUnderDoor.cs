/*
 * Shows the close-up of the gap under the door, where the poster and the key are handled. It draws
 * one of three layouts from the manager's underDoorPoster and isOnPosterPresentKey. Dragging in
 * the wall poster animates it under the door and sets the value to 2. Once the key has fallen onto
 * the poster, a click animates the poster back and sets it to 1, and the key can then be taken.
 * Each animation sets _otherProcesses and is followed by a redraw from the saved state.
 */
using UnityEngine;

public class Scene0WindowUnderDoor : SceneWindow {
	public Scene0Manager sceneManager;

	//key and rectangleCont
	public GameObject key;
	//rectangle with poster
	public GameObject poster;
	public GameObject posterBack;
	public GameObject posterFront;
	//0,0,0
	public Transform posterKeyContFrontSidePos;
	//180,0,0
	public Transform posterKeyContBackSidePos;

	/// <summary>
	/// Carries the poster and the key together. Its position is snapped or animated between the
	/// front-side and back-side marker transforms.
	/// </summary>
	public Transform posterKeyContainer;

	//key collider
	public GameObject keyCollider;
	//poster front side collidewr
	public GameObject posterCollider;
	public GameObject posterDragHandler;

	//place poster under door.
	public AudioClip plakat_pod_dver;
	public AudioClip vtyagivaem_plakat_iz_pod_dveri;

	
	#region INIT
	protected override void Start () {
		base.Start();
	}

	protected override void Update () {
		base.Update();
	}
	#endregion

	#region  MAIN

	/// <summary>
	/// Refused while the manager disallows operations. The window is drawn before showing so it
	/// opens in the saved layout.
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
	/// With 0, only the drag handler is active. With 1, the front view is shown, along with the key
	/// while it is present. With 2, the back view is shown, and the poster is clickable only if the
	/// key has fallen onto it.
	/// </summary>
	public override void DrawObjectByState() {
		target.gameObject.SetActive(true);
		back.SetActive(true);

		switch (sceneManager.underDoorPoster) {
			//lezhit piyatno
			case 0:
				poster.SetActive(false);
				posterFront.SetActive(false);
				posterBack.SetActive(false);
				key.SetActive(false);
				posterDragHandler.SetActive(true);
				posterCollider.SetActive(false);
				break;
			//poster perednei storonoy vverh + key
			case 1:
				// The container is snapped to the front marker so a reload shows the poster
				// already pulled back.
				posterKeyContainer.position = posterKeyContFrontSidePos.position;
				//hide
				poster.SetActive(false);
				posterBack.SetActive(false);
				//show
				posterFront.SetActive(true);
				key.SetActive(sceneManager.isOnPosterPresentKey);
				posterDragHandler.SetActive(false);
				posterCollider.SetActive(false);
				break;
			//poster zadnei storonoy vverh + possible key
			case 2:
				posterKeyContainer.position = posterKeyContBackSidePos.position;
				//hidw
				poster.SetActive(false);
				posterFront.SetActive(false);
				//show
				posterBack.SetActive(true);
				key.SetActive(false);
				posterDragHandler.SetActive(false);
				if (sceneManager.isOnPosterPresentKey) {
					posterCollider.SetActive(true);
				} else {
					posterCollider.SetActive(false);
				}
				break;
		}
		// This runs after the switch, so the key collider matches whichever case made the key
		// visible.
		keyCollider.SetActive(key.activeSelf);	
		sceneManager.UpdateSceneObjectStates();
	}

	#endregion
	
	#region AFTER_FADE


	/// <summary>
	/// After the hide fade, the whole window target is deactivated.
	/// </summary>
	public override void AfterFadeWindow(bool isFadeStartToEnd) {
		base.AfterFadeWindow(isFadeStartToEnd);
		if (isFadeStartToEnd) {
		} else {
			target.gameObject.SetActive(false);
		}
	}

	#endregion

	#region DRAG_POSTER_ANIMATION

	/// <summary>
	/// Only the wall poster item is accepted, and for it the method returns true.
	/// </summary>
	public override bool DragPredmetAndRemove(string predmetName) {
		if (!sceneManager.IsAllowDragPredmet())
			return false;
		if (_otherProcesses)
			return false;

		if (predmetName == "P_B01Plakat") {
			PosterAnimatedMoveFrontToBack();
			return true;
		}
		return false;
	}
	#endregion

	#region CLICK

	/// <summary>
	/// Pulling the poster back works only when the key lies on it and it is back side up. For
	/// example, with underDoorPoster 2 and isOnPosterPresentKey true, it pulls the poster back.
	/// </summary>
	public void ClickUnderDoor() {
		if (!sceneManager.IsAllowOperation())
			return;
		if (sceneManager.isOnPosterPresentKey && sceneManager.underDoorPoster == 2) {
			PosterAnimatedMoveBackToFront();
		}
	}

	/// <summary>
	/// The flag is cleared before TakeKey, so the save inside TakeKey already stores the key as
	/// taken.
	/// </summary>
	public void TakeKeyUnderDoor() {
		if (!sceneManager.IsAllowOperation())
			return;
		if (_otherProcesses)
			return;

		if (sceneManager.isOnPosterPresentKey) {
			sceneManager.isOnPosterPresentKey = false;
			sceneManager.TakeKey();			
		}

		DrawObjectByState();
	}

	#endregion

	#region POSER_FRONT_TO_BACK_ANIMATED

	/// <summary>
	/// The new state is saved first. The drag handler is turned off so the poster cannot be dragged
	/// in again. The animated poster stands in for both static views while LinerTransform moves the
	/// container from the front marker to the back marker.
	/// </summary>
	private void PosterAnimatedMoveFrontToBack() {
		sceneManager.PlakatStavilPodDver();
		posterDragHandler.SetActive(false);

		_otherProcesses = true;
		audio.PlayOneShot(plakat_pod_dver);
		poster.SetActive(true);
		posterBack.SetActive(false);
		posterFront.SetActive(false);
		posterKeyContainer.gameObject.SetActive(true);

		LinerTransform lTr= posterKeyContainer.GetComponent<LinerTransform>();
		lTr.isCalclWithTransOrPos = true;
		lTr.startTr = posterKeyContFrontSidePos;
		lTr.endTr = posterKeyContBackSidePos;
		lTr.callBack = CallBackPosterAnimatedMoveFrontToBack;
		lTr.StartCalculate();

		sceneManager.VstavilPasterPodDveru();
	}

	/// <summary>
	/// The redraw uses underDoorPoster 2 and puts the back view back in place of the animated
	/// poster.
	/// </summary>
	private void CallBackPosterAnimatedMoveFrontToBack() {
		_otherProcesses = false;
		DrawObjectByState();
		sceneManager.ShowHint("scene0_plakatput");
	}

	#endregion

	#region POSTER_BACK_TO_FRONT_ANIMATED

	/// <summary>
	/// The key is made visible here because it rides on the container as the container moves from
	/// the back marker to the front marker.
	/// </summary>
	private void PosterAnimatedMoveBackToFront() {
		sceneManager.movePosterToFront();
 
		audio.PlayOneShot(vtyagivaem_plakat_iz_pod_dveri);
		_otherProcesses = true;
		posterKeyContainer.gameObject.SetActive(true);
		key.SetActive(true);
		poster.SetActive(true);
		posterBack.SetActive(false);
		posterFront.SetActive(false);

		LinerTransform lTr= posterKeyContainer.GetComponent<LinerTransform>();
		lTr.isCalclWithTransOrPos = true;
		lTr.startTr = posterKeyContBackSidePos;
		lTr.endTr = posterKeyContFrontSidePos;
		lTr.callBack = CallBackPosterAnimatedMoveBackToFront;
		lTr.StartCalculate();
	}

	/// <summary>
	/// The redraw uses underDoorPoster 1, which shows the front view and the key with its collider.
	/// </summary>
	private void CallBackPosterAnimatedMoveBackToFront() {
		_otherProcesses = false;
		DrawObjectByState();
	}

	#endregion

	#region CLICK_EMPTY_UNDERDOOR
	//если на нее нажимают при том, что там ничего нету, то сообщаем об этом
	public void ClickEmptyUnderDoor() {
		// The hint appears only while nothing lies under the door.
		if (sceneManager.underDoorPoster == 0) {
			sceneManager.ShowHint("scene0_tapunderdoor");
		}
	}

	#endregion
}
