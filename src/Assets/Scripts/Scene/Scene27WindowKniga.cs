/*
 * Shows the book popup for the scene 27 manager, which owns the key flag this window reads.
 * Showing and hiding go through only when the manager allows operation; drawing sets the key and
 * its drag zone from isKluchPresent. Clicking the key clears that flag in the manager, then
 * redraws.
 */
using UnityEngine;

public class Scene27WindowKniga : SceneWindow {
	public Scene27Manager sceneManager; 
	
	public GameObject kluch; //ключ
	public GameObject kluchCollider; //и его драг-зона
	
	protected override void Start ()
	{
		base.Start();
	}


	protected override void Update()
	{
		
		base.Update();
	}

	public override bool ShowWindow()
	{
		if (!sceneManager.IsAllowOperation()) 
		{
			return false;
		}
		
		// Drawn before the base show, so the key matches the saved state when the window appears.
		DrawObjectByState();
		
		base.ShowWindow();
		return true;
	}
	
	public override bool HideWindow()
	{
		if (!sceneManager.IsAllowOperation()) 
		{
			return false;
		}
		
		base.HideWindow();
		return true;
	}

	//сравнивает состояния и изменяет внешний вид окошка 
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);
		
		if(sceneManager.isKluchPresent)
		{
			kluch.SetActive(true);
			kluchCollider.SetActive(true);
		}
		else 
		{
			kluch.SetActive(false);
			kluchCollider.SetActive(false);
		}
		
		
		sceneManager.UpdateSceneObjectStates(); //сцене говорят, чтобы она обновила состояния ее внешних объектов - например, ключа
	}
	
	public override void AfterFadeWindow(bool isFadeStartToEnd)
	{
		base.AfterFadeWindow(isFadeStartToEnd);
		if (isFadeStartToEnd) 
		{
			// do nothing
		}
		else 
		{
			// The target is switched off only after the closing fade ends.
			target.gameObject.SetActive(false);
		}
	}
	
	//отсутствие процессов, поэтому ничо не делает
	public override bool DragPredmetAndRemove(string predmetName)
	{
		if (!sceneManager.IsAllowOperation()) 
		{
			return false;
		}
		
		if(_otherProcesses)
		{
			return false;
		}
		// Every path returns false, so no item is ever accepted here.
		return false;
	}

	public void ClickKluch()
	{
		sceneManager.VziatKluch();
		// Redrawing hides the key and its collider and, through UpdateSceneObjectStates, the
		// scene's key too.
		DrawObjectByState();
	}
}
