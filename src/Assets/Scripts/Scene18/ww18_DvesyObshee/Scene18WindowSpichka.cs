/*
 * Runs a close-up window showing a match that can be picked up. The match and its collider are
 * shown or hidden together according to the manager's isSpichkiPresent flag. A click tells the
 * manager and then redraws, and no dragged items are accepted.
 */
using UnityEngine;

public class Scene18WindowSpichka : SceneWindow
{
	public Scene18Manager sceneManager;
	public GameObject spichkaCollider;
	public GameObject spichka;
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
		if (!sceneManager.IsAllowOperation()) return false;
		DrawObjectByState();
		base.ShowWindow();
		return true;
	}
	
	public override bool HideWindow()
	{
		if (!sceneManager.IsAllowOperation()) return false;
		base.HideWindow();
		return true;
	}
	
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);
		
		// The match and its collider always share the same active state, so the match is clickable
		// only while it is present.
		if (sceneManager.isSpichkiPresent)
		{
			spichka.SetActive(true);
			spichkaCollider.SetActive(true);
		}
		else
		{
			spichka.SetActive(false);
			spichkaCollider.SetActive(false);
		}
		
		sceneManager.UpdateSceneObjectStates();
	}
	
	public override void AfterFadeWindow(bool isFadeStartToEnd)
	{
		base.AfterFadeWindow(isFadeStartToEnd);
		if (isFadeStartToEnd)
		{
		}
		else
		{
			target.gameObject.SetActive(false);
		}		
	}
	
	public override bool DragPredmetAndRemove(string predmetName)
	{
		// No item can be dropped in this window.
		return false;
	}
	
	public void ClickSpichka()
	{
		// This method has no IsAllowOperation check of its own. It relies on the collider being
		// active only while the match is present.
		sceneManager.VziatSpichka();
		DrawObjectByState();
	}
	
}
