/*
 * Shows the close-up of the cellar grating, with the sword pickup and either the intact or the
 * sawn grating depending on the manager's flags. Dropping "P_B4Pila" saves the grating as open,
 * unlocks two map entries and plays the saw animation. When the saw animation ends, the intact and
 * sawn gratings animate together and the window closes itself. After that, the manager's
 * ClickPodval switches scenes instead of reopening this window.
 */
using UnityEngine;

public class Scene4WindowPodval : SceneWindow {
	public Scene4Manager sceneManager;
	
	public GameObject mech;
	public GameObject mechCollider;
	public RotateMoveStepByStep pilaAnim;
	public RotateMoveStepByStep reshetkaCelaya;
	public RotateMoveStepByStep reshetkaSpelenaya;
	public GameObject reshetkaHandler;
	
	public AudioClip raspilivaem_prutya;
	
	protected override void Start () {
		base.Start();
	}
	protected override void Update () {
		base.Update();
	}

	public override bool ShowWindow () {
		if(!sceneManager.IsAllowOperation()) {
			return false;
		}
		DrawObjectByState();
		
		base.ShowWindow();
		return true;
	}
	public override bool HideWindow () {
		if(!sceneManager.IsAllowOperation()) {
			return false;
		}
		base.HideWindow();
		if(zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		
		sceneManager.hint.HideAnimated();
		return true;
	}
	
	public override void DrawObjectByState () {
		target.gameObject.SetActive(true);
		back.SetActive(true);
		
		// mech and mechCollider are toggled together, so the sword can be clicked only while it is
		// present.
		if(sceneManager.isMechPresent) {
			mech.gameObject.SetActive(true);
			mechCollider.gameObject.SetActive(true);
		} else {
			mech.gameObject.SetActive(false);
			mechCollider.gameObject.SetActive(false);
		}
		
		if (sceneManager.isPodvalVxodOtkrit) {
			reshetkaCelaya.gameObject.SetActive(false);
			reshetkaSpelenaya.gameObject.SetActive(true);
			// The handler is off once the grating is sawn, so it no longer takes interaction.
			reshetkaHandler.SetActive(false);
		} else {
			reshetkaCelaya.gameObject.SetActive(true);
			reshetkaSpelenaya.gameObject.SetActive(false);
			reshetkaHandler.SetActive(true);
		}
		
		sceneManager.UpdateSceneObjectStates();
	}
	public override void AfterFadeWindow (bool isFadeStartToEnd)
	{
		base.AfterFadeWindow (isFadeStartToEnd);
		if (isFadeStartToEnd) {
			
		} else {
			target.gameObject.SetActive(false);
		}
	}

	public override bool DragPredmetAndRemove (string predmetName) {
		if(!sceneManager.IsAllowDragPredmet()) {
			return false;
		}
		// Only "P_B4Pila" is accepted. The door window's VzialNajovka is what grants it.
		if(predmetName == "P_B4Pila") {
			StartReshetkaSlomat();
			return true;
		}
		return false;
	}
	
	public void VziyatMech () {
		if(!sceneManager.IsAllowOperation()) {
			return;
		}
		sceneManager.VziyatMech();
		// Redrawing after the manager has cleared isMechPresent hides the sword and its collider.
		DrawObjectByState();
	}
	private void StartReshetkaSlomat () {
		// Blocks the manager's IsAllowOperation until AfterPilaRezat. The grating state and map
		// entries are saved before the animation starts.
		_otherProcesses = true;
		
		sceneManager.hudManager.OpenMapLevel(new string[] {"ww9", "MG2"});
		sceneManager.PodvalVxodOtkrit();
		
		reshetkaHandler.SetActive(false);
		SetValueRecursively.SetAlpha(pilaAnim.transform, 0, true);
		pilaAnim.gameObject.SetActive(true);
		pilaAnim.callBack = AfterPilaRezat;
		pilaAnim.StartCalculate();
		
		audio.PlayOneShot(raspilivaem_prutya);
	}
	private void AfterPilaRezat () {
		// The intact grating is re-activated so its animation can play alongside the sawn one. The
		// sawn one starts fully transparent.
		reshetkaCelaya.gameObject.SetActive(true);
		
		SetValueRecursively.SetAlpha(reshetkaSpelenaya.transform, 0, true);
		reshetkaSpelenaya.gameObject.SetActive(true);
		
		reshetkaCelaya.StartCalculate();
		reshetkaSpelenaya.StartCalculate();
		
		sceneManager.UpdateSceneObjectStates();
		// Cleared before HideWindow, because HideWindow returns without hiding while the manager's
		// IsAllowOperation is false.
		_otherProcesses = false;
		
		pilaAnim.gameObject.SetActive(false);
		
		HideWindow();
	}
}
