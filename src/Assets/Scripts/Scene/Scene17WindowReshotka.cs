/*
 * Draws one of three states from the manager's isRichagNameste and isRichagDaleko. In the first,
 * zont can be dropped. In the second, richag sits near and can be clicked. In the third, richag is
 * gone. Dropping P_B17Zont calls sceneManager.VstavitZontik and runs the zont animation, which
 * starts richag at step 3 and redraws at its end. ClickRichag calls VziatRichag and then redraws
 * into the third state.
 */
using UnityEngine;

public class Scene17WindowReshotka : SceneWindow {
	public Scene17Manager sceneManager;
	
	public GameObject zontDragHandler;
	public GameObject richagCollider;
	public RotateMoveStepByStep richag;
	public Transform richagBlizkoPos;
	
	public RotateMoveStepByStep zont;
	public AudioClip zontikom_vytyagivaem_rychag;

	override protected void Start() {
		base.Start();
	}
	
	override protected void Update() {
		base.Update();
	}
	
	public override bool ShowWindow() {
		if(!sceneManager.IsAllowOperation()) {
			return false;
		}
		
		DrawObjectByState();
		base.ShowWindow();
		return true;
	}
	
	public override bool HideWindow() {
		if(!sceneManager.IsAllowOperation()) {
			return(false);
		}
		
		base.HideWindow();
		
		if(zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		
		return(true);
	}
	
	
	public override void DrawObjectByState() {
		this.target.gameObject.SetActive(true);
		back.SetActive(true);
		
		if(sceneManager.isRichagNameste) {
			// рычаг на месте - перетаскивать зонт, нажимать на рычаг нельзя
			richag.gameObject.SetActive(true);
			zont.gameObject.SetActive(false);
		
			if(sceneManager.isRichagDaleko) {
				// зонт лежит где-то на сцене - можно перетаскивать зонт			
				zontDragHandler.SetActive(true);
				richagCollider.SetActive(false);
			} else {
				// зонт уже воткнута в рычаг - нажимать на рычаг можно
				zontDragHandler.SetActive(false);
				richagCollider.SetActive(true);
				// richag is placed at richagBlizkoPos directly, because reopening the window does
				// not replay the richag animation started in AfterZontik2Anim.
				richag.transform.position = richagBlizkoPos.position;
			}
		} else {
			// рычаг снят - перетаскивать зонт и нажимать на рычаг нельзя
			zontDragHandler.SetActive(false);
			richagCollider.SetActive(false);
			richag.gameObject.SetActive(false);
			zont.gameObject.SetActive(false);
		}
		
		sceneManager.UpdateSceneObjectStates();
	}
	
	public override void AfterFadeWindow(bool isFadeStartToEnd) {
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if(isFadeStartToEnd) {
			// после появления окна
		} else {
			// после отплытия окна
			
			target.gameObject.SetActive(false);
		}
	}		
	
	/// <summary>
	/// Only P_B17Zont is accepted, and only while the manager allows dragging.
	/// </summary>
	public override bool DragPredmetAndRemove(string predmetName) {
		if(!sceneManager.IsAllowDragPredmet()) return(false);
		
		if(predmetName == "P_B17Zont") {
			StartZontikAnim();
			
			return(true);
		}
		
		return false;
	}	
	
	void StartZontikAnim() {
		// The flag is saved before the animation starts.
		sceneManager.VstavitZontik();
		
		SetValueRecursively.SetAlpha(zont.transform, 0f, true);
		zont.gameObject.SetActive(true);
		zont.callBack = AfterZontAnim;
		// Step 3 starts richag. callBack redraws once zont's whole sequence ends.
		zont.SetStepCallBack(3, AfterZontik2Anim);
		zont.StartCalculate();
		
		audio.PlayOneShot(zontikom_vytyagivaem_rychag);	
	}
	
	void AfterZontik2Anim() {
		richag.gameObject.SetActive(true);
		richag.StartCalculate();
	}
	
	void AfterZontAnim() {
		DrawObjectByState();
	}
	
	public void ClickRichag() {
		if(!sceneManager.IsAllowOperation()) return;
		
		sceneManager.VziatRichag();
		
		// By now isRichagNameste is false, so every lever object is hidden.
		DrawObjectByState();
		
	}
}
