/*
 * A window over the scene-8 view that shows the rune only while the manager's isRunaPresent flag
 * is set, lets the player take it through the manager, and opens a paper overlay. Showing, hiding
 * and clicking the rune do nothing while the manager disallows operation.
 */
using UnityEngine;

public class Scene8WindowSeif : SceneWindow
{
	public Scene8Manager sceneManager;
	
	public GameObject runa;
	public GameObject runaCollider;
	
	public Bumaga bumaga;
	
	protected override void Start()
	{
		base.Start();
	}

	protected override void Update()
	{
		base.Update();
	}
	
	public override bool ShowWindow()
	{
		if(!sceneManager.IsAllowOperation())
			return false;
		
		DrawObjectByState();
		
		base.ShowWindow();
		
		return true;
	}
	
	public override bool HideWindow()
	{
		if(!sceneManager.IsAllowOperation())
			return false;
		
		base.HideWindow();
		
		if(zakrytieOknaAudio)
			audio.PlayOneShot(zakrytieOknaAudio);
		
		sceneManager.hint.HideAnimated();
		
		return true;
	}
	
	/// <summary>
	/// Re-syncs the rune from the manager's flag each time the window opens or the rune is taken,
	/// then asks the manager to refresh its own scene objects.
	/// </summary>
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		
		back.SetActive(true);
		
		if(sceneManager.isRunaPresent)
		{
			runa.SetActive(true);
			runaCollider.SetActive(true);
		}
		else
		{
			runa.SetActive(false);
			runaCollider.SetActive(false);
		}
		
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
			// When the fade runs the other way, the target is switched off once the fade has
			// finished.
			target.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Every dragged item is rejected by this window.
	/// </summary>
	public override bool DragPredmetAndRemove(string predmetName)
	{
		return false;
	}

	public void ClickRuna()
	{
		if(!sceneManager.IsAllowOperation())
			return;
		
		sceneManager.VziatRuna();

		DrawObjectByState();
	}
	
	/// <summary>
	/// Unlike the other handlers here, this one opens the paper without asking the manager whether
	/// operation is allowed.
	/// </summary>
	public void ClickZapiska()
	{
		bumaga.gameObject.SetActive(true);
		bumaga.ShowFade();
		
		sceneManager.hint.HideAnimated();
	}
}
