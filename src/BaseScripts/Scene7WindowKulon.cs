/*
 * Shows a close-up window whose contents follow Scene7Manager.isKulonPresent, and runs a cut
 * sequence when P_B7Kusachka is dropped on it. The flag is cleared first. AfterKusachkaAnim, set
 * as kusachkaAnim1's callback, starts kulonFadeAnim, and its end gives the item to the manager,
 * redraws, and hides both kusachka objects. Show and hide are gated by the manager's
 * IsAllowDragPredmet.
 */
using UnityEngine;

public class Scene7WindowKulon : SceneWindow {
	public Scene7Manager sceneManager;

	public GameObject kulon;
	public GameObject kulonDragHandler;
	public RotateMoveStepByStep kusachkaAnim1;
	public RotateMoveStepByStep kusachkaAnim2;
	public AudioClip kusachkami_razrezaem_cepochku;
	public RotateMoveStepByStep kulonFadeAnim;
	



	// Use this for initialization
	protected override void Start() {
		base.Start();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}

	
	public override bool ShowWindow() {
		if (!sceneManager.IsAllowDragPredmet()) {
			return false;
		}
		
		DrawObjectByState();
		base.ShowWindow();
		
		return true;
	}
	
	public override bool HideWindow() {
		if (!sceneManager.IsAllowDragPredmet()) {
			return false;
		}
		
		base.HideWindow();
		
		if (zakrytieOknaAudio != null) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		
		sceneManager.hint.HideAnimated();
		
		return true;
	}
	

	
	/// <summary>
	/// The whole scene is redrawn through the manager as well, so the main kulon and its collider
	/// follow the same flag as the window.
	/// </summary>
	public override void DrawObjectByState() {
		target.gameObject.SetActive(true);
		
		back.SetActive(true);
		
		
		// медальон
		if (sceneManager.isKulonPresent) {
			kulon.SetActive(true);
			kulonDragHandler.SetActive(true);
		} else {
			kulon.SetActive(false);
			kulonDragHandler.SetActive(false);
		}
		
		
		sceneManager.UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// A finished hide fade (isFadeStartToEnd false) deactivates target; DrawObjectByState
	/// reactivates it on the next show.
	/// </summary>
	public override void AfterFadeWindow(bool isFadeStartToEnd) {
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (isFadeStartToEnd) {
			
		} else {
			target.gameObject.SetActive(false);
		}
	}
	
	
	public override bool DragPredmetAndRemove(string predmetName) {
		if (!sceneManager.IsAllowDragPredmet()) {
			return false;
		}
		
		
		if (predmetName == "P_B7Kusachka") {
			StartRezatKulonAnim();
			return true;
		}
		
		return false;
	}

	//*************************************
	
	
	private void StartRezatKulonAnim() {
		// isKulonPresent is changed on the manager without saving; it is written by the manager's
		// next SaveSceneStates, at the latest in OnDestroy.
		_otherProcesses = true;
		
		sceneManager.isKulonPresent = false;
		
		kusachkaAnim1.callBack = AfterKusachkaAnim;
		SetValueRecursively.SetAlpha(kusachkaAnim1.transform, 0, true);
		SetValueRecursively.SetAlpha(kusachkaAnim2.transform, 0, true);
		kusachkaAnim1.gameObject.SetActive(true);
		kusachkaAnim2.gameObject.SetActive(true);
		
		audio.PlayOneShot(kusachkami_razrezaem_cepochku);
	}
	
	private void AfterKusachkaAnim() {
		kulonFadeAnim.callBack = AfterKulonFadeAnim;
		kulonFadeAnim.StartCalculate();
	}
	
	private void AfterKulonFadeAnim() {
		sceneManager.KulonVziat();
		
		DrawObjectByState();
		
		kusachkaAnim1.gameObject.SetActive(false);
		kusachkaAnim2.gameObject.SetActive(false);
		
		// _otherProcesses is cleared only here, after the item is given and both kusachka objects
		// are hidden.
		_otherProcesses = false;
	}
}
