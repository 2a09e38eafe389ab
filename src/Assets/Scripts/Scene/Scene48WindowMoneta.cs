/*
 * Detail window whose moneta, collider and glint object are shown only while the manager's
 * isMonetaPresent is set. Clicking the moneta collects it through VziatMoneta and redraws. Each
 * redraw also resyncs the main scene through the manager.
 */
using UnityEngine;

public class Scene48WindowMoneta : SceneWindow {
	public Scene48Manager sceneManager;

	public GameObject moneta;
    public GameObject monetaCollider;

    public GameObject montaBlik;

	protected override void Start () 
	{
		base.Start();
	}


	
	protected override void Update () 
	{
		base.Update();
	}
	

	
	public override bool ShowWindow () 
	{
		if (!sceneManager.IsAllowOperation()){
			return false;
		}
		// Drawn before the base show, so a coin that was already taken never appears during the
		// fade-in.
		DrawObjectByState();

		base.ShowWindow();
		
		return true;
	}
	
	
	
	public override bool HideWindow () 
	{		
		if (!sceneManager.IsAllowOperation()){
			return false;
		}
				
	
		base.HideWindow();
		

		if (zakrytieOknaAudio){
			audio.PlayOneShot(zakrytieOknaAudio);
		}
		
		return true;
	}
	
	
	
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);

		
		// The three objects always switch together, so the glint never shows without a clickable
		// moneta.
		if (sceneManager.isMonetaPresent){
			moneta.SetActive(true);
            monetaCollider.SetActive(true);
            montaBlik.SetActive (true);
		} else {
			moneta.SetActive(false);
            monetaCollider.SetActive(false);
            montaBlik.SetActive (false);
        }



		sceneManager.UpdateSceneObjectStates();
	}
	
	
	public override void AfterFadeWindow (bool isFadeStartToEnd)
	{
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (isFadeStartToEnd) {
						
			
		} else {
			// The window root is deactivated only after the closing fade completes.
			target.gameObject.SetActive(false);
		}
	}	



	public override bool DragPredmetAndRemove (string predmetName)
	{

		if (!sceneManager.IsAllowDragPredmet()) {
			return false;
		}
		
		// No item is accepted here; it returns false in every case.
		return false;
	}

	
	
	public void ClickMoneta()
	{
		sceneManager.VziatMoneta();
		
		// Redraws right after VziatMoneta clears the flag, so the moneta disappears at once.
		DrawObjectByState();
	}
}
