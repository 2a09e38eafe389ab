/*
 * Popup showing the two runes and the yadro behind the opened door. It uses the Scene33Manager
 * flags as its only state: DrawObjectByState copies them onto its objects and colliders, and
 * clicks call the manager's Vziat methods, which save and add the item to the HUD, before
 * redrawing. Showing and hiding both need the manager's IsAllowOperation.
 */
using UnityEngine;

public class Scene33WindowYadro : SceneWindow {

	public Scene33Manager sceneManager;
	
	public GameObject runa1;
	public GameObject runa1Collider;
	public GameObject runa2;
	public GameObject runa2Collider;
	public GameObject yadro;
	public GameObject yadroCollider;
	public GameObject yadroBlik;

	protected override void Start () {
		base.Start();
		
	}
	
	protected override void Update () {
		base.Update();
		
	}
	
	public override bool ShowWindow(){
		if(!sceneManager.IsAllowOperation()){
			return false;
		}
		
		// The content is drawn before base.ShowWindow, so the window shows the current items from
		// its start.
		DrawObjectByState();
		base.ShowWindow();	
		
		return true;
	}
	
	public override bool HideWindow(){
		if(!sceneManager.IsAllowOperation()){
			return false;
		}
		
		base.HideWindow();
		
		if(zakrytieOknaAudio) {
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		 
		return true;
	}
	
	//Draw object by state
	public override void DrawObjectByState(){
		// An item and its collider are switched together, so a taken item can't be clicked again.
		target.gameObject.SetActive(true);
		back.SetActive(true);
		
		// если предмет есть, то показываем его коллайдер
		if(sceneManager.isRuna1Present){
			runa1.SetActive(true);
			runa1Collider.SetActive(true);
		}else{
			runa1.SetActive(false);
			runa1Collider.SetActive(false);
		}
		
		if(sceneManager.isRuna2Present){
			runa2.SetActive(true);
			runa2Collider.SetActive(true);
		}else{
			runa2.SetActive(false);
			runa2Collider.SetActive(false);
		}
		
		if(sceneManager.isYeadroPresent){
			yadro.SetActive(true);
			yadroCollider.SetActive(true);
			yadroBlik.SetActive(true);
		}else{
			yadro.SetActive(false);
			yadroCollider.SetActive(false);
			yadroBlik.SetActive(false);
		}
		
		
		
		// Refreshes the room too, so the doorway collider follows the items left.
		sceneManager.UpdateSceneObjectStates();
	}
	
	// событие, после смены режима окна
	public override void AfterFadeWindow(bool isFadeStartToEnd){
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if(isFadeStartToEnd){
			
		}else{
			
			// Once the hide transition ends, the window target is disabled.
			target.gameObject.SetActive(false);
		}
	}
	
	public override bool DragPredmetAndRemove(string predmetName){
		if(!sceneManager.IsAllowDragPredmet()){
			return false;
		}
		
		// No item can be dropped on this window; it reports every drop as unused.
		return false;
	}
	
	// нажатие на предметы в коробке
	public void ClickRuna1(){
		if(!sceneManager.IsAllowOperation()){
			return;
		}
		
		// The flag is cleared by the manager first, so the redraw hides the item that was taken.
		sceneManager.VziatRuna1();
		DrawObjectByState();
	}
	
	public void ClickRuna2(){
		if(!sceneManager.IsAllowOperation()){
			return;
		}
		
		sceneManager.VziatRuna2();
		DrawObjectByState();
	}
	
	public void ClicYadro(){
		if(!sceneManager.IsAllowOperation()){
			return;
		}
		
		sceneManager.VziatYadro();
		DrawObjectByState();
	}
}
