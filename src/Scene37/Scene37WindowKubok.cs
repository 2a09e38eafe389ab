/*
 * Shows the close-up of the cup's pedestal in scene 37 and accepts only the cup item by drag.
 * Dropping the cup saves the placement on the manager and plays the cup animation and sound. A
 * glow then fades in from alpha 0, and finally the window hides; its closing fade lets the manager
 * run its own scene animation.
 */
using UnityEngine;

public class Scene37WindowKubok : SceneWindow
{
	public Scene37Manager sceneManager;
	
	public GameObject kubokDragHandler;	
	public RotateMoveStepByStep kubok;
	public AudioClip stavim_kubok_na_pedestal;

	public RotateMoveStepByStep kubokSvechenie;
		
	protected override void Start()
	{
		base.Start ();
	}
	
	protected override void Update()
	{
		base.Update ();
	}
	
	public override bool ShowWindow()
	{
		if(!sceneManager.IsAllowOperation())
		{
			return false;
		}
		
		DrawObjectByState();
		
		base.ShowWindow ();

		return true;
	}
	
	public override bool HideWindow()
	{
		if(!sceneManager.IsAllowOperation())
		{
			return false;
		}
		
		base.HideWindow();
		
		if(zakrytieOknaAudio)
		{
			audio.PlayOneShot(zakrytieOknaAudio);
		}		
		
		return true;
	}
	
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);
		sceneManager.UpdateSceneObjectStates();
	}
	
	public override void AfterFadeWindow(bool isFadeStartToEnd)
	{
		base.AfterFadeWindow(isFadeStartToEnd);
		
		if(isFadeStartToEnd)
		{
		}
		else
		{
			target.gameObject.SetActive(false);
		}
	}
	
	public override bool DragPredmetAndRemove(string predmetName)
	{
		// Returns true only when the item is taken. Any other name, or a blocked drag, leaves the
		// item with the player.
		if(!sceneManager.IsAllowDragPredmet())
		{
			return false;
		}
		
		if(predmetName == "P_B37Kubok")
		{	
			StartKubokAnim();
			
			return true;
		}
		
		return false;		
	}
	
	private void StartKubokAnim()
	{
		// Stays set across both animations and is cleared in AfterKubokSvechenieAnim just before
		// HideWindow.
		_otherProcesses = true;
		
		sceneManager.SetKubokVstavlen();
		
		kubokDragHandler.SetActive(false);
		kubok.gameObject.SetActive(true);
		
		kubok.callBack = AfterKubokAnim;
		kubok.StartCalculate();
		
		audio.PlayOneShot(stavim_kubok_na_pedestal);
	}
	
	private void AfterKubokAnim()
	{	
		kubokSvechenie.transform.SetAlpha(0f, true);
		kubokSvechenie.gameObject.SetActive(true);
		
		kubokSvechenie.callBack = AfterKubokSvechenieAnim;
		kubokSvechenie.StartCalculate();
	}
	
	private void AfterKubokSvechenieAnim()
	{
		_otherProcesses = false;
		
		HideWindow();
	}
}
