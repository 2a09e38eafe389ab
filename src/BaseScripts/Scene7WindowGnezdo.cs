/*
 * Shows a close-up window whose contents follow Scene7Manager.isPingvinPresent, and runs the
 * pincet sequence when P_B7Pincet is dropped on it. The sequence is a chain of animation
 * callbacks: pincetOtkriti reaching step 2 starts pincetZakriti, its end starts pingvinPincetAnim,
 * and that end hands the item to the manager and redraws. _otherProcesses stays true for the whole
 * chain.
 */
using UnityEngine;

public class Scene7WindowGnezdo : SceneWindow {
	public Scene7Manager sceneManager;
	
	public GameObject pingvin;
	public RotateMoveStepByStep pincetOtkriti;
	public GameObject pingvinDragHandler;
	public AudioClip pincetom_vytyagivaem_pingvina;
	public RotateMoveStepByStep pincetZakriti;
	public GameObject pingvinOverKusok;
	public RotateMoveStepByStep pingvinPincetAnim;
	
	
	
	protected override void Start() {
		base.Start();
	}

	protected override void Update() {
		base.Update();
	}

	
	/// <summary>
	/// Contents are drawn from the manager's flags before base.ShowWindow runs; if IsAllowOperation
	/// refuses, the window stays closed and false is returned.
	/// </summary>
	public override bool ShowWindow() {
		if (!sceneManager.IsAllowOperation()) {
			return false;
		}
		
		DrawObjectByState();
		base.ShowWindow();
		
		return true;
	}
	
	public override bool HideWindow() {
		if (!sceneManager.IsAllowOperation()) {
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
	/// Reactivates target, which AfterFadeWindow deactivates after a hide, always hides
	/// pincetZakriti, and also redraws the whole scene through the manager.
	/// </summary>
	public override void DrawObjectByState() {
		target.gameObject.SetActive(true);
		
		back.SetActive(true);
		
		
		// пингвин 
		if (sceneManager.isPingvinPresent) {
			pingvinDragHandler.SetActive(true);
			pingvin.SetActive(true);
		} else {
			pingvinDragHandler.SetActive(false);
			pingvin.SetActive(false);
		}
		
		pincetZakriti.gameObject.SetActive(false);
		
		
		sceneManager.UpdateSceneObjectStates();
	}
	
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
		
		
		if (predmetName == "P_B7Pincet") {
			StartPingvinAnim();
			return true;
		}
		
		return false;
	}

	//*************************************
	
	
	private void StartPingvinAnim() {
		// The manager clears and saves isPingvinPresent here, before any animation step, so the
		// redraw at the end hides the pingvin.
		_otherProcesses = true;
		
		sceneManager.VziatPingvin();
		
		pincetOtkriti.SetStepCallBack(2, AfterShowPincetOtkriti);
		pincetOtkriti.gameObject.SetActive(true);
		pincetOtkriti.StartCalculate();
		
		audio.PlayOneShot(pincetom_vytyagivaem_pingvina);
	}
	
	private void AfterShowPincetOtkriti() {
		pincetZakriti.gameObject.SetActive(true);
		pincetZakriti.callBack = AfterShowPincetZakriti;
		pincetZakriti.StartCalculate();
	}	
	
	private void AfterShowPincetZakriti() {
		pingvinOverKusok.SetActive(false);
		
		pingvinPincetAnim.gameObject.SetActive(true);
		pingvinPincetAnim.callBack = AfterPinfvinPincetAnim;
		pingvinPincetAnim.StartCalculate();
	}
	
	/// <summary>
	/// Both pincet objects are hidden only after the redraw, and _otherProcesses is cleared last,
	/// ending the chain.
	/// </summary>
	private void AfterPinfvinPincetAnim() {
		sceneManager.PingvinVziat();
		
		DrawObjectByState();
		
		pincetZakriti.gameObject.SetActive(false);
		pincetOtkriti.gameObject.SetActive(false);
		
		_otherProcesses = false;
	}
	
	
}
