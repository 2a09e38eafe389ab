/*
 * A popup window in scene 46 that holds a pipe the player can take. Opening and closing are
 * refused while the manager blocks operations. The pipe and its collider are shown from the
 * manager's isTrubaPresent flag. A click marks the window busy, tells the manager the pipe fell,
 * and plays a sound and the pipe animation. Only when that animation ends does the manager record
 * the pickup and the window redraw.
 */
using UnityEngine;

public class Scene46WindowTruba : SceneWindow {

	public Scene46Manager sceneManager;

	public RotateMoveStepByStep truba;
	public GameObject trubaCollider;// дополнительный объект для того, чтобы кликать и достать трубу

	public AudioClip klikaem_po_trube;

	protected override void Start() {
		base.Start();
	}
	
	protected override void Update() {
		base.Update();
	}

	public override bool ShowWindow() {
		if(!sceneManager.IsAllowOperation()) {return false;}

		DrawObjectByState();

		base.ShowWindow();
		
		return true;
	}
	
	public override bool HideWindow() {
		if(!sceneManager.IsAllowOperation()) {return false;}

		base.HideWindow();
		
		if (zakrytieOknaAudio){
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		
		return true;
	}

	/// <summary>
	/// The pipe and its click collider are always toggled together, and the main scene is refreshed
	/// at the end.
	/// </summary>
	public override void DrawObjectByState() {
		target.gameObject.SetActive(true);
		back.SetActive(true);

		if(sceneManager.isTrubaPresent) {
			truba.gameObject.SetActive(true);
			trubaCollider.SetActive(true);
		} else {
			truba.gameObject.SetActive(false);
			trubaCollider.SetActive(false);
		}

		sceneManager.UpdateSceneObjectStates();
	}
	
	/// <summary>
	/// Only the fade toward hidden does anything here: it deactivates the target once the fade is
	/// over.
	/// </summary>
	public override void AfterFadeWindow(bool isFadeStartToEnd){
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (isFadeStartToEnd) {
			//show
			
		} else {
			//hide
			target.gameObject.SetActive(false);	
		}
	}

	//returns true if the drop is not default
	public override bool DragPredmetAndRemove(string predmetName){
		
		if(!sceneManager.IsAllowDragPredmet()) { return false; }

		return false;
	}
	
	public void ClickTruba() {
		// _otherProcesses stays true until AfterTrubaAnim clears it, so the window counts as busy
		// for the whole animation.
		_otherProcesses = true;
		sceneManager.TrubaUpal();
		audio.PlayOneShot(klikaem_po_trube);

		// The callback is assigned before StartCalculate, so the end of the animation always
		// reaches AfterTrubaAnim.
		truba.callBack = AfterTrubaAnim;
		truba.StartCalculate();
	}

	private void AfterTrubaAnim() {
		_otherProcesses = false;
		// VziatTruba runs only after the animation, so the pipe leaves the window only once its
		// fall has been played.
		sceneManager.VziatTruba();
		DrawObjectByState();
	}
}
