/*
 * Detail window that shows a katushka only while the manager's isKatushkaVnizu is set, lets it be
 * collected through the manager's VziatKatushka, and opens the bumaga object while adding a
 * journal page. Every redraw ends by asking the manager to resync the main scene objects.
 */
using UnityEngine;

public class Scene48WindowKartina : SceneWindow {
	public Scene48Manager sceneManager;

	public GameObject katushka;
	public GameObject katushkaCollider;

    public Bumaga bumaga;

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
		// Drawn before the base show, so the content is correct as the window fades in.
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

		
		if (sceneManager.isKatushkaVnizu){
			katushka.SetActive(true);
            katushkaCollider.SetActive(true);
        } else {
			katushka.SetActive(false);
            katushkaCollider.SetActive(false);
        }



		sceneManager.UpdateSceneObjectStates();
	}
	
	
	public override void AfterFadeWindow (bool isFadeStartToEnd)
	{
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if (isFadeStartToEnd) {
						
			
		} else {
			// The window root is deactivated only once the closing fade has finished.
			target.gameObject.SetActive(false);
		}
	}	



	/// <summary>
	/// Accepts no item: it returns false whether or not dragging is allowed.
	/// </summary>
	public override bool DragPredmetAndRemove (string predmetName)
	{

		if (!sceneManager.IsAllowDragPredmet()) {
			return false;
		}
		
		return false;
	}
	














	public void ClickKatushka()
	{
		sceneManager.VziatKatushka();
		
		// The redraw hides the katushka and its collider, because VziatKatushka has just cleared
		// isKatushkaVnizu.
		DrawObjectByState();
    }




    public void ClickSvitok() {
        if (!sceneManager.IsAllowOperation()) {
            return;
        }
        // Adds journal page 83 on every click, then activates bumaga before calling ShowFade on
        // it.
        sceneManager.hudManager.AddJournalPage(83, true);
        bumaga.gameObject.SetActive(true);
        bumaga.ShowFade();
    }
}
