/*
 * A window for Scene6Manager that shows the runa and lets the player take it. ShowWindow and
 * HideWindow both defer to the manager's IsAllowOperation, and DrawObjectByState mirrors
 * sceneManager.isRunaPresent. ClickRuna clears that flag and hands off to RunaVziat for saving and
 * the HUD item.
 */
using UnityEngine;

public class Scene6WindowKniga : SceneWindow
{
	public Scene6Manager sceneManager;
	
	public GameObject runa;
	public GameObject runaCollider;
	
	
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
		if ( !sceneManager.IsAllowOperation() )
			return false;
		
		DrawObjectByState();

		sceneManager.hudManager.AddJournalPage(14, true);
		base.ShowWindow();
		return true;
	}
	
	public override bool HideWindow()
	{
		if ( !sceneManager.IsAllowOperation() )
			return false;
		
		base.HideWindow();
		
		if ( null != zakrytieOknaAudio )
			audio.PlayOneShot( zakrytieOknaAudio );
		
		return true;
	}
	
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.gameObject.SetActive(true);
		if ( sceneManager.isRunaPresent )
		{
			runa.gameObject.SetActive(true);
			runaCollider.SetActive(true);
		}
		else
		{
			runa.gameObject.SetActive(false);
			runaCollider.SetActive(false);
		}
		
		// The scene behind the window is refreshed as well, so both views agree after a redraw.
		sceneManager.UpdateSceneObjectStates();
	}
	
	public override void AfterFadeWindow( bool isFadeStartToEnd )
	{
		base.AfterFadeWindow( isFadeStartToEnd );
		
		if ( isFadeStartToEnd )
		{
		}
		else
		{
			// On the reverse fade, target is deactivated only after the window has faded out.
			target.gameObject.SetActive( false );
		}
	}
	
	public override bool DragPredmetAndRemove( string predmetName )
	{
		// This window accepts no dropped items.
		return false;
	}
	
	public void ClickRuna()
	{
		if ( !sceneManager.IsAllowOperation() )
			return;
		
		
		// The flag is cleared before the redraw so runa and its collider hide. RunaVziat then
		// saves the change.
		sceneManager.isRunaPresent = false;
		DrawObjectByState();
	
		
		sceneManager.RunaVziat();
	}
}
