/*
 * Popup showing the box contents, the cup and the powder bag, using the Scene33Manager flags as
 * its state. DrawObjectByState mirrors those flags onto its objects and drag targets and refreshes
 * the room, and a click or a drop passes the taking to the manager before redrawing.
 */
using UnityEngine;

public class Scene33WindowYashik : SceneWindow {

	public Scene33Manager sceneManager;
	
	public GameObject kubok;
	public GameObject kubokCollider;
	public GameObject porox;
	public GameObject meshokDragHandler;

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
		
		// The content is drawn before base.ShowWindow, so the window opens already matching the
		// saved flags.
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
		target.gameObject.SetActive(true);
		back.SetActive(true);
		
		// если предмет есть, то показываем его коллайдер
		if(sceneManager.isKubokPresent){
			kubok.SetActive(true);
			kubokCollider.SetActive(true);
		}else{
			kubok.SetActive(false);
			kubokCollider.SetActive(false);
		}
		
		if(sceneManager.isPoroxPresent){
			porox.SetActive(true);
			// The bag's drag target is shown only while the bag is still in the box.
			meshokDragHandler.SetActive(true);
			
		}else{
			porox.SetActive(false);
			meshokDragHandler.SetActive(false);
		}
		
	
		// Refreshes the room so its porox object matches the window.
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
		
		// Only this item name is accepted; it takes the powder bag through the manager. Every
		// other name returns false.
		if(predmetName == "P_B33Meshochek"){
			StartMeshokAnim();
			return true;
		}
		
		
		return false;
	}
	
	public void ClickKubok(){
		if(!sceneManager.IsAllowOperation()){
			return;
		}
		
		sceneManager.VziatKubok();
		DrawObjectByState();
	}
	
	void StartMeshokAnim(){
		// Taking the bag may close the window through AfterTakePredmet when the cup is already
		// gone.
		sceneManager.VziatMeshokSPoroxom();
		DrawObjectByState();
	}
}
