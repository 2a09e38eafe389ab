/*
 * Runs the chair close-up, where a molecule can be taken. The molecule and its drag handler follow
 * the manager's isMolekulNaStulePresent flag. A click tells the manager, which saves and gives the
 * item, and then the window redraws. No dragged item is accepted, and show and hide are refused
 * while operations are not allowed.
 */
using UnityEngine;


public class Scene19WindowStul : SceneWindow 
{
	public Scene19Manager sceneManager;
	public GameObject molekulaNaStule;
	public GameObject molekulaDragHandler;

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
		// The drag handler and the molecule share one state, so nothing is interactive once the
		// molecule has been taken.
		if (sceneManager.isMolekulNaStulePresent)
		{
			molekulaDragHandler.SetActive(true);
			molekulaNaStule.SetActive(true);
		}
		else
		{
			molekulaDragHandler.SetActive(false);
			molekulaNaStule.SetActive(false);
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
		if (!sceneManager.IsAllowDragPredmet()) return false;
		// The switch has no cases, so every name returns false.
		switch (predmetName)
		{
		}
		return false;
	}
	
	public void ClickMolekulaNaStule()
	{
		// The manager is called first so that the redraw reads the cleared flag.
		sceneManager.VziatMolekulNaStule();
		DrawObjectByState();
	}
}
