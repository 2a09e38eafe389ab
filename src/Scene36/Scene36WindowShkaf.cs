/*
 * Drives the cupboard close-up window in scene 36, redrawing door, rune and note objects from the
 * flags kept on Scene36Manager and handling clicks on them. Opening the door records the change on
 * the manager first. It then plays the closed-door and open-door animations together and redraws
 * from state when the open-door animation calls back. Clicking the rune adds a journal page, asks
 * the manager to take the rune and redraws. Clicking the note fades in a Bumaga and shows a hint
 * one second later.
 */
using UnityEngine;

public class Scene36WindowShkaf : SceneWindow
{
	public Scene36Manager sceneManager;

	public RotateMoveStepByStep dverZakrit;
	public RotateMoveStepByStep dverOtkrit;
	public GameObject dverCollider;
	
	public GameObject runa;
	public GameObject runaCollider;

	public AudioClip dverca_otkrylas;

	public Bumaga bumaga;
	public GameObject bumagaCollider;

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

		// The note starts off and is turned on in one case only: the door is open and the rune is
		// no longer present.
		bumagaCollider.SetActive(false);
		
		//first draw dver
		if(sceneManager.isShkafDverOtkrit)
		{
			//dver otkrit
			dverCollider.SetActive(false);
			
			dverZakrit.gameObject.SetActive(false);
			
			dverOtkrit.gameObject.SetActive(true);
			
			if(sceneManager.isShkafRunaPresent)
			{
				//runa est
				runa.SetActive(true);
				runaCollider.SetActive(true);
			}
			else
			{
				//runy net
				runa.SetActive(false);
				runaCollider.SetActive(false);
				
				bumagaCollider.SetActive(true);
			}
		}
		else
		{
			//dver zakrit
			dverCollider.SetActive(true);
			
			dverZakrit.gameObject.SetActive(true);
			
			dverOtkrit.gameObject.SetActive(false);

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
			target.gameObject.SetActive(false);
		}
	}

	public override bool DragPredmetAndRemove(string predmetName)
	{	
		return false;
	}

	public void ClickDver()
	{
		audio.PlayOneShot(dverca_otkrylas);
		
		sceneManager.ShkafDverOtkrit();

		dverCollider.SetActive(false);
		
		runa.SetActive(true);
		
		// Starting at alpha 0 lets the open door fade in over the closed one while both animations
		// run.
		dverOtkrit.transform.SetAlpha(0f, true);
		dverOtkrit.gameObject.SetActive(true);
		
		// Completion is tracked only through the open-door animation. AfterDverZakritAnim then
		// clears _otherProcesses and redraws from the manager state.
		dverOtkrit.callBack = AfterDverZakritAnim;
		
		dverOtkrit.StartCalculate();
		dverZakrit.StartCalculate();
		
		_otherProcesses = true;
	}

	private void AfterDverZakritAnim()
	{
		_otherProcesses = false;
				
		DrawObjectByState();
	}

	public void ClickRuna()
	{
		sceneManager.hudManager.AddJournalPage(57, true /*putted*/);

		sceneManager.VziatShkafRuna();

		DrawObjectByState();
	}
	
	public void ClickZapiska()
	{
		if(!sceneManager.IsAllowOperation())
		{
			return;
		}
		
		bumaga.gameObject.SetActive(true);
		bumaga.ShowFade();
		
		// Invoke finds the method by its name string, so renaming ShowZapiskaHint silently stops
		// the hint.
		Invoke("ShowZapiskaHint", 1f);
	}

	private void ShowZapiskaHint()
	{
		sceneManager.ShowHintAlways("scene36_zapiskashkaf", null);
	}
}
