/*
 * A Scene11Manager child window that shows the stastoskop and its collider while the manager's
 * isStatoskopPresent is true. Clicking the stastoskop shows a hint, has the manager take the item,
 * and redraws the window. Showing, hiding and clicking are refused while the manager disallows
 * operation, and no dragged item is accepted.
 */
using UnityEngine;

public class Scene11WindowGazeta : SceneWindow
{
	// references ...
	public Scene11Manager sceneManager;
	public GameObject stastoskop;
	public GameObject stastoskopCollider;
	
	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update();
	}
	
	public override bool ShowWindow()
	{
		if (!sceneManager.IsAllowOperation())
			return false;

		DrawObjectByState();
		base.ShowWindow();
		
		return true;
	}
	
	public override bool HideWindow()
	{
		if (!sceneManager.IsAllowOperation())
			return false;
		
		base.HideWindow();
		
		if (zakrytieOknaAudio)
			audio.PlayOneShot(zakrytieOknaAudio);
		
		return true;
	}
	
	public override void DrawObjectByState ()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);
		
		if (sceneManager.isStatoskopPresent)
		{
			stastoskop.SetActive(true);
			stastoskopCollider.SetActive(true);
		}
		else
		{
			stastoskop.SetActive(false);
			stastoskopCollider.SetActive(false);
		}

		// Redrawing the manager's scene keeps its stastoskop in step with this window.
		sceneManager.UpdateSceneObjectStates();
	}
	
	public override void AfterFadeWindow (bool isFadeStartToEnd)
	{
		base.AfterFadeWindow (isFadeStartToEnd);

		if (isFadeStartToEnd)
		{
			
		}
		else
		{
			// The content is switched off only after the fade-out completes.
			target.gameObject.SetActive(false);
			
		}
	}
	
	public override bool DragPredmetAndRemove (string predmetName)
	{
		return false;
	}
	
	public void ClickStastoskop()
	{
		if (!sceneManager.IsAllowOperation())
			return;

		sceneManager.ShowHintAlways("scene11_statoskop", null);
		sceneManager.VziatStatoskop();
		
		// The manager has already cleared isStatoskopPresent, so this redraw hides the item and
		// its collider.
		DrawObjectByState();
	}
}
