/*
 * A puzzle window for Scene39Manager that draws itself from the manager's flags: the cup or its
 * drop target, the closed cache or the open cache with water, pattern and key, and the tears.
 * Dropping the cup item plays the cup animation. After it, and also whenever the window finishes
 * opening, the water chain starts if the tears (isRozePresent) and the cup are present and the
 * cache is still closed. That chain runs voda, then vodaUzor, then palasa, then tainik, with
 * _otherProcesses held true, and ends with a redraw.
 */
using UnityEngine;

public class Scene39WindowKluch : SceneWindow {
	public Scene39Manager sceneManager;
	
	public RotateMoveStepByStep chasha;
	public GameObject chashDragHandler;
	public AudioClip vstavlyaem_chashu;
	public GameObject slezi;
	
	public RotateMoveStepByStep voda;
	public AudioClip chasha_napolnyaetsya_vodoi;
	public RotateMoveStepByStep vodaUzor;
	public RotateMoveStepByStep palasa;
	public RotateMoveStepByStep tainik;
	
	public GameObject kluch;
	public GameObject kluchCollider;
	
	
	protected override void Start() {
		base.Start();
	}
	
	protected override void Update() {
		base.Update();
	}
	
	public override bool ShowWindow() {
		if (sceneManager.IsAllowOperation() == false) {
			return false;
		}
		DrawObjectByState();
		
		base.ShowWindow();
		
		return true;
	}
	
	public override bool HideWindow() {
		if (sceneManager.IsAllowOperation() == false) {
			return false;
		}
		
		// slezi is switched on before hiding whatever isRozePresent says; DrawObjectByState resets
		// it on the next show.
		slezi.SetActive(true);
		base.HideWindow();
		
		if (zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		
		return true;
	}
	
	public override void DrawObjectByState() {
		target.gameObject.SetActive(true);
		
		back.SetActive(true);
		
		// The cup and its drag target are mutually exclusive, so the cup item can be dropped only
		// while the cup is absent.
		if (sceneManager.isChashaPresent) {
			chasha.gameObject.SetActive(true);
			chashDragHandler.gameObject.SetActive(false);
		} else {
			chasha.gameObject.SetActive(false);
			chashDragHandler.gameObject.SetActive(true);
		}
		
		// The key and its collider show only when the cache is open and the key is still present;
		// a closed cache hides them whatever isKluchPresent says.
		if (sceneManager.isTainikOtkrit) {
			tainik.gameObject.SetActive(false);
			voda.gameObject.SetActive(true);
			vodaUzor.gameObject.SetActive(true);
			
			if (sceneManager.isKluchPresent) {
				kluch.SetActive(true);
				kluchCollider.SetActive(true);
			} else {
				kluch.SetActive(false);
				kluchCollider.SetActive(false);
			}
		} else {
			tainik.gameObject.SetActive(true);
			voda.gameObject.SetActive(false);
			vodaUzor.gameObject.SetActive(false);
			kluch.SetActive(false);
			kluchCollider.SetActive(false);
		}
		
		if (sceneManager.isRozePresent) {
			slezi.SetActive(true);
		} else {
			slezi.SetActive(false);
		}
		
		sceneManager.UpdateSceneObjectStates();
	}
	
	public override void AfterFadeWindow(bool isFadeStartToEnd) {
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (isFadeStartToEnd) {
			
			// Example: tears present, cup present and cache closed start the chain on open. If the
			// cup is still missing, nothing starts here, and AfterChashAnim checks again once the
			// cup arrives.
			if (sceneManager.isRozePresent && sceneManager.isChashaPresent && !sceneManager.isTainikOtkrit) {
				StartVodaAnim();
			}
			
		} else {
			target.gameObject.SetActive(false);
		}
	}
	
	public override bool DragPredmetAndRemove(string predmetName) {
		if (sceneManager.IsAllowDragPredmet() == false) {
			return false;
		}
		
		if (predmetName == "P_B39ChashaSlez") {
			StartChashaAnim();
			return true;
		}
		
		return false;
	}
	
	private void StartChashaAnim() {
		audio.PlayOneShot(vstavlyaem_chashu);
		// The manager is told about the cup before the animation, ahead of the redraw and the
		// check in AfterChashAnim.
		sceneManager.VstavlenChasha();
		_otherProcesses = true;
		
		// The cup is made fully transparent before it is activated and animated.
		SetValueRecursively.SetAlpha(chasha.transform, 0, true);
		chasha.gameObject.SetActive(true);
		chasha.callBack = AfterChashAnim;
		chasha.StartCalculate();
	}
	
	private void AfterChashAnim() {
		_otherProcesses = false;
		DrawObjectByState();
		if (sceneManager.isRozePresent && sceneManager.isChashaPresent && !sceneManager.isTainikOtkrit) {
			StartVodaAnim();
		}
	}
	
	private void StartVodaAnim() {
		// The manager is told the cache is open at the start of the water chain, not at its end.
		sceneManager.TainikOtkrit();
		audio.PlayOneShot(chasha_napolnyaetsya_vodoi);
		_otherProcesses = true;
		
		voda.gameObject.SetActive(true);
		voda.callBack = AfterVodaAnim;
		voda.StartCalculate();
	}
	
	private void AfterVodaAnim() {
		// The pattern is made transparent before it is activated and animated.
		SetValueRecursively.SetAlpha(vodaUzor.transform, 0, true);
		vodaUzor.gameObject.SetActive(true);
		vodaUzor.callBack = AfterVodaUzorAnim;
		vodaUzor.StartCalculate();
	}
	
	private void AfterVodaUzorAnim() {
		palasa.gameObject.SetActive(true);
		palasa.callBack = AfterPalasaAnim;
		palasa.StartCalculate();
	}
	
	private void AfterPalasaAnim() {
		// The key object appears when the palasa animation ends, before the cache animation runs.
		// The final redraw then sets the key from the manager's flags.
		kluch.SetActive(true);
		palasa.gameObject.SetActive(false);
		tainik.callBack = AfterTainikAnim;
		tainik.StartCalculate();
	}
	
	private void AfterTainikAnim() {
		_otherProcesses = false;
		DrawObjectByState();
	}
	
	/// <summary>
	/// Takes the key through the manager and redraws, so the key and its collider follow the
	/// manager's flags.
	/// </summary>
	public void ClickKluch() {
		sceneManager.VziatKluch();
		DrawObjectByState();
	}
}
