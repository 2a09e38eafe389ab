/*
 * The basement close-up window for Scene11Manager. It draws the pincet, door, masks, shit and MG13
 * entrance from the manager's flags. Dropping one of three stone items marks its mask placed
 * through the manager and plays that mask's animation, and each animation's callback redraws the
 * window. With the door open, the masks and mg13Collider are hidden and only the shit can be
 * taken. With it closed, the MG13 entrance appears once all three masks are placed.
 */
using UnityEngine;

public class Scene11WindowPodval : SceneWindow
{
	// references ...
	public Scene11Manager sceneManager;
	public GameObject pincetWithColliderr;
	public GameObject dverOtkirto;
	public GameObject dverZakrito;
	public RotateMoveStepByStep mask1;
	public GameObject mask1DragHandler;
	public GameObject mask1Blesk;
	public RotateMoveStepByStep mask2;
	public RotateMoveStepByStep mask3;
	public GameObject mg13Collider;
	public GameObject shitWithCollider;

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
		
		if (sceneManager.isPincetNameste)
		{
			pincetWithColliderr.SetActive(true);
		}
		else
		{
			pincetWithColliderr.SetActive(false);
		}
		
		if (sceneManager.isDverPodvalaOtkrito)
		{
			dverOtkirto.SetActive(true);
			dverZakrito.SetActive(false);

			mask1.gameObject.SetActive(false);
			mask2.gameObject.SetActive(false);
			mask3.gameObject.SetActive(false);

			mask1DragHandler.SetActive(false);

			mg13Collider.SetActive(false);

			if (sceneManager.isShitNameste)
			{
				shitWithCollider.SetActive(true);
			}
			else
			{
				shitWithCollider.SetActive(false);
			}
		}
		else
		{
			dverOtkirto.SetActive(false);
			dverZakrito.SetActive(true);
			
			// The shit is hidden while the door is closed, so it can be taken only after the door
			// opens.
			shitWithCollider.SetActive(false);

			// mask1Blesk shows only while mask1 is missing.
			if (sceneManager.isMask1Nameste)
			{
				mask1.gameObject.SetActive(true);
				mask1Blesk.gameObject.SetActive(false);
				mask1DragHandler.SetActive(false);
			}
			else
			{
				mask1.gameObject.SetActive(false);
				mask1Blesk.gameObject.SetActive(true);
				mask1DragHandler.SetActive(true);
			}
			if (sceneManager.isMask2Nameste)
			{
				mask2.gameObject.SetActive(true);
			}
			else
			{
				mask2.gameObject.SetActive(false);
			}
			if (sceneManager.isMask3Nameste)
			{
				mask3.gameObject.SetActive(true);
			}
			else
			{
				mask3.gameObject.SetActive(false);
			}

			// This overrides the handler setting made just above. For example, with mask1 placed
			// and mask2 not, the handler is first turned off and then back on here, so it stays on
			// until all three are placed.
			if (sceneManager.isMask1Nameste && sceneManager.isMask2Nameste && sceneManager.isMask3Nameste)
			{
				mask1DragHandler.SetActive(false);;
			}
			else
			{
				mask1DragHandler.SetActive(true);
			}
			
			// collider
			if (sceneManager.isMask1Nameste && sceneManager.isMask2Nameste && sceneManager.isMask3Nameste)
			{
				// The MG13 entrance is clickable only once all three masks are placed.
				mg13Collider.SetActive(true);
			}
			else
			{
				mg13Collider.SetActive(false);
			}
		}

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
			target.gameObject.SetActive(false);
			
		}
	}
	
	public override bool DragPredmetAndRemove (string predmetName)
	{
		if (!sceneManager.IsAllowDragPredmet())
			return false;
		
		// Each name must match the item's name string exactly, including its spelling.
		if (predmetName == "P_B11Kamushek1")
		{
			print(predmetName);
			StartMaska1Anim();;
			return true;
		}
		else if (predmetName == "P_B11Kameshek2")
		{
			print(predmetName);
			StartMaska2Anim();
			return true;
		}
		else if (predmetName == "P_B11Kameshek3")
		{
			print(predmetName);
			StartMaska3Anim();
			return true;
		}
		
		return false;
	}
	
	public void ClickPincet()
	{
		if (!sceneManager.IsAllowOperation())
			return;

		sceneManager.PincetVziat();
		
		DrawObjectByState();
	}
	
	private void StartMaska1Anim()
	{
		sceneManager.VstavilMask1();
		// The flag is set before the check, so whichever stone is placed last opens the MG13 map
		// level. For example, with masks 2 and 3 placed, placing 1 opens it.
		if (sceneManager.isMask2Nameste && sceneManager.isMask3Nameste)
		{
			sceneManager.hudManager.OpenMapLevel("MG13");
		}
		
		// The mask starts fully transparent before its animation runs.
		SetValueRecursively.SetAlpha(mask1.transform, 0, true);

		mask1.gameObject.SetActive(true);
		mask1.callBack = AfterAnyMaskAnim;
		mask1.StartCalculate();
	}
	
	private void StartMaska2Anim()
	{
		sceneManager.VstavilMask2();
		if (sceneManager.isMask1Nameste && sceneManager.isMask3Nameste)
		{
			sceneManager.hudManager.OpenMapLevel("MG13");
		}
		
		SetValueRecursively.SetAlpha(mask2.transform, 0, true);
		
		mask2.gameObject.SetActive(true);
		mask2.callBack = AfterAnyMaskAnim;
		mask2.StartCalculate();
	}
	
	private void StartMaska3Anim()
	{
		sceneManager.VstavilMask3();
		if (sceneManager.isMask1Nameste && sceneManager.isMask2Nameste)
		{
			sceneManager.hudManager.OpenMapLevel("MG13");
		}
		
		SetValueRecursively.SetAlpha(mask3.transform, 0, true);
		
		mask3.gameObject.SetActive(true);
		mask3.callBack = AfterAnyMaskAnim;
		mask3.StartCalculate();
	}
	
	private void AfterAnyMaskAnim()
	{
		// After any mask animation, the redraw shows every placed mask and, if all three are in,
		// turns mg13Collider on.
		DrawObjectByState();
	}

	public void ClickMG13()
	{
		if (!sceneManager.IsAllowOperation())
			return;

		sceneManager.EnterToMG13();
	}

	public void ClickShit()
	{
		if (!sceneManager.IsAllowOperation())
			return;

		// The manager clears isShitNameste and saves before this redraw, which then hides
		// shitWithCollider.
		sceneManager.ShitVziat();
		
		DrawObjectByState();
	}
}
