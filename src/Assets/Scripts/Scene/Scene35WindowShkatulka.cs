/*
 * A scene 35 popup for the box. Dropping "P_B35Balerina" on the closed box plays a figurine
 * sequence that opens the lid and shows the harp, which can then be clicked to take.
 * DrawObjectByState picks the lid from isShakatulkaOtkrito and the harp from isArfaPresent. The
 * sequence chains callbacks: first-frame move, frame animation, then the lid swap, which clears
 * _otherProcesses and redraws.
 */
using UnityEngine;

public class Scene35WindowShkatulka : SceneWindow {
	#region "UnityEditor"
	
	public Scene35Manager sceneManager;

	public GameObject kuklaDragHandler;
	public FrameAnimate kuklaAnim;
	public AudioClip shkatulka;
	public RotateMoveStepByStep krishkaOtkrito;
	public RotateMoveStepByStep krishkaZakrito;
	public RotateMoveStepByStep kuklaPerviKadr;
	public GameObject kuklaPosledniKadr;
	public GameObject arfa;
	public GameObject arfaBlik;
	public GameObject arfaCollider;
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
		if (zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		return true;
	}
	
	
	public override void DrawObjectByState() {
		target.gameObject.SetActive(true);
		back.SetActive(true);

		// The harp can be visible only once the box is open, and the figurine drop target is
		// enabled only while the box is closed.
		if (sceneManager.isShakatulkaOtkrito) {
			krishkaZakrito.gameObject.SetActive(false);
			krishkaOtkrito.gameObject.SetActive(true);
			kuklaDragHandler.SetActive(false);
			if (sceneManager.isArfaPresent) {
				arfa.gameObject.SetActive(true);
				arfaBlik.gameObject.SetActive(true);
				arfaCollider.SetActive(true);
			} else {
				arfa.gameObject.SetActive(false);
				arfaBlik.gameObject.SetActive(false);
				arfaCollider.SetActive(false);
			}
		} else {
			krishkaZakrito.gameObject.SetActive(false);
			krishkaZakrito.gameObject.SetActive(true);
			krishkaOtkrito.gameObject.SetActive(false);
			kuklaDragHandler.SetActive(true);

			arfa.gameObject.SetActive(false);
			arfaBlik.gameObject.SetActive(false);
			arfaCollider.SetActive(false);
		}
		

		sceneManager.UpdateSceneObjectStates();
	}
	
	public override void AfterFadeWindow(bool isFadeStartToEnd) {
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (isFadeStartToEnd) {
		} else {
			target.gameObject.SetActive(false);
		}
	}

	#endregion

	#region "DragPredmet"

	public override bool DragPredmetAndRemove(string predmetName) {
		if (!sceneManager.IsAllowDragPredmet()) {
			return false;
		}
		
		if (predmetName == "P_B35Balerina") {
			StartKuklaAnim();
			return true;
		}
		return false;
	}
	
	private void StartKuklaAnim() {
		_otherProcesses = true;
		// BalerinaVstavlena saves the open state at the start, so the box counts as open even if
		// the sequence is interrupted.
		kuklaPerviKadr.StartCalculate();
		sceneManager.BalerinaVstavlena();
		audio.PlayOneShot(shkatulka);
		kuklaPerviKadr.transform.SetAlpha(0f,true);
		kuklaPerviKadr.gameObject.SetActive(true);
		kuklaPerviKadr.callBack = AfterKuklaPerviKadrAnim;
	}
	
	private void AfterKuklaPerviKadrAnim() {
		kuklaAnim.gameObject.SetActive(true);
		kuklaAnim.callBack = AfterKuklaAnim;
		kuklaAnim.StartAnimate();
	}
	
	/// <summary>
	/// The closed lid animates away while the open lid fades in from alpha 0. Only the open lid's
	/// callback ends the sequence.
	/// </summary>
	private void AfterKuklaAnim() {
		arfa.SetActive(true);
		arfaBlik.gameObject.SetActive(true);
		kuklaPosledniKadr.SetActive(true);
		krishkaZakrito.StartCalculate();
		krishkaOtkrito.transform.SetAlpha(0f,true);
		krishkaOtkrito.callBack = AfterKrishkaOtkritoAnim;
		krishkaOtkrito.gameObject.SetActive(true);
		krishkaOtkrito.StartCalculate();
	}
	
	
	private void AfterKrishkaOtkritoAnim() {
		_otherProcesses = false;
		DrawObjectByState();
	}

	/// <summary>
	/// The redraw reads the manager's state after VziatArfa.
	/// </summary>
	public void ClickArfa() {
		sceneManager.VziatArfa();
		DrawObjectByState();
	}
	#endregion
}
