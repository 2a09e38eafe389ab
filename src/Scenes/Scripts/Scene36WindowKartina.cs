/*
 * Runs the painting window, where two stars are dropped into place. Whichever star is placed
 * second triggers the covering piece to slide away, revealing the ballerina and a rune that can
 * then be taken. All drawing is derived from the manager's star, piece, ballerina and rune flags,
 * and every change is saved through the manager before the redraw.
 */
using UnityEngine;

public class Scene36WindowKartina : SceneWindow
{
	public Scene36Manager sceneManager;
	
	public AudioClip vstavlyaem_zvezdu_2;
	public GameObject zvezda1;
	public GameObject zvezda1DragHandler;
	public GameObject zvezda2;
	public GameObject zvezda2DragHandler;
	
	public RotateMoveStepByStep kusokKartina;
	
	public AudioClip otkryvaetsya_kryshka_kartiny;
	public GameObject baleraina;
	public GameObject balerinaCollider;
	public GameObject runa;
	public GameObject runaCollider;
	
	// Use this for initialization
	protected override void Start()
	{
		base.Start();
	}
	
	// Update is called once per frame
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
		return true;
	}
	
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);
		
		// A star's drag target is active only while that star is missing, so each star can be
		// placed only once.
		if(sceneManager.isZvezda1Present)
		{
			zvezda1.SetActive(true);
			zvezda1DragHandler.SetActive(false);
		}
		else
		{
			zvezda1.SetActive(false);
			zvezda1DragHandler.SetActive(true);
		}
			
		
		if(sceneManager.isZvezda2Present)
		{
			zvezda2.SetActive(true);
			zvezda2DragHandler.SetActive(false);
		}
		else
		{
			zvezda2.SetActive(false);
			zvezda2DragHandler.SetActive(true);
		}
		
		// While the covering piece is present, the ballerina and the rune are hidden whatever
		// their own flags say.
		if(sceneManager.isKusokKartinaPresent)
		{
			kusokKartina.gameObject.SetActive(true);
			baleraina.SetActive(false);
			balerinaCollider.SetActive(false);
			runa.SetActive(false);
			runaCollider.SetActive(false);
		}
		else
		{
			kusokKartina.gameObject.SetActive(false);
			
			if(sceneManager.isBalerinaPresent)
			{
				baleraina.SetActive(true);
				balerinaCollider.SetActive(true);	
			}
			else
			{
				baleraina.SetActive(false);
				balerinaCollider.SetActive(false);
			}
			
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
		if(!sceneManager.IsAllowDragPredmet())
			return false;
		
		if(predmetName == "P_B36Zvezda1")
		{
			StartZvezda1Anim();
			
			return true;
		}
		
		if(predmetName == "P_B36Zvezda2")
		{
			StartZvezda2Anim();
			
			return true;
		}
		
		return false;
	}
	
	void StartZvezda1Anim()
	{
		audio.PlayOneShot(vstavlyaem_zvezdu_2);		
	
		sceneManager.StavitZvezda1();		
		
		DrawObjectByState();
		
		//Проверяем вторую звезду
		if(sceneManager.isZvezda2Present)
		{
			StartKusokKartinaAnim();
		}
	}
	
	void StartZvezda2Anim()
	{
		audio.PlayOneShot(vstavlyaem_zvezdu_2);		
	
		sceneManager.StavitZvezda2();
		
		DrawObjectByState();
		
		//Проверяем первую звезду
		if(sceneManager.isZvezda1Present)
		{
			StartKusokKartinaAnim();
		}
	}
	
	void StartKusokKartinaAnim()
	{
		//Элементы, которые будут видны после анимации должны быть возвращены в начальные позиции!
		baleraina.SetActive(true);
		runa.SetActive(true);
	
		audio.PlayOneShot(otkryvaetsya_kryshka_kartiny);
		
		// The piece flag is cleared before its animation plays, but the piece object stays active
		// until AFterKusokKartinaAnim redraws the window.
		sceneManager.UdalitKusokKortini();
		
		kusokKartina.callBack = new RotateMoveStepByStep.CallBackMethod(AFterKusokKartinaAnim);
		kusokKartina.StartCalculate();
		
		_otherProcesses = true;
	}
	
	void AFterKusokKartinaAnim()
	{
		_otherProcesses = false;
		
		// With the piece flag now false, this redraw hides the piece and gives the ballerina and
		// the rune their colliders.
		DrawObjectByState();
	}
	
	//Взяли балерину	
	public void ClickBalerina()
	{
		if(!sceneManager.IsAllowOperation())
			return;
		
		sceneManager.VzialBalerina();
		DrawObjectByState();
	}
	
	//Взяли руну из картины
	public void ClickRuna()
	{
		if(!sceneManager.IsAllowOperation())
			return;
		
		sceneManager.VzialRuna();		
		DrawObjectByState();
	}
}
