/*
 * Runs the fuse-box window, where a cover is held by four bolts. Dropping the screwdriver item
 * plays four frame animations one after another, each removing the bolt with the same index, then
 * animates the cover away to reveal the fuse element. Because of this chain, both bolti and
 * atvyorkaAnim need at least four entries. Clicking the element takes it through the manager,
 * which also triggers the window to close.
 */
using UnityEngine;

public class Scene36WindowPredaxranitel : SceneWindow
{
	public Scene36Manager sceneManager;

	public RotateMoveStepByStep dverca;
	public GameObject element;
	public GameObject elemenetCollider;
	public GameObject atvyorkaDragHandler;
	
	public GameObject[] bolti;
	public FrameAnimate[] atvyorkaAnim;
	public AudioClip otvinchivaem_chetyre_vinta;
	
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
		
		// All screwdriver animations are hidden on every redraw, so none is left visible after the
		// chain ends or when the window reopens.
		foreach (FrameAnimate anim in atvyorkaAnim)
		{			
			anim.gameObject.SetActive(false);
		}
		
		// While the cover is present, all bolts and the screwdriver drop target are shown, and the
		// element stays hidden.
		if(sceneManager.isDvercaPresent)
		{
			element.SetActive(false);
			elemenetCollider.SetActive(false);
			
			foreach (GameObject bolt in bolti)
			{
				bolt.SetActive(true);
			}		
			atvyorkaDragHandler.SetActive(true);
			dverca.gameObject.SetActive(true);
		}
		else
		{
			atvyorkaDragHandler.SetActive(false);
			dverca.gameObject.SetActive(false);
		
			if(sceneManager.isElementPresent)
			{
				element.SetActive(true);
				elemenetCollider.SetActive(true);
			}
			else
			{
				element.SetActive(false);
				elemenetCollider.SetActive(false);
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
		
		if(predmetName == "P_B36Otvertka")
		{
			StartAtvyorkaAnim();
			
			return true;
		}
		
		return false;
	}
	
	void StartAtvyorkaAnim()
	{
		_otherProcesses = true;
		
		// The cover flag is saved as removed before the animation starts, so an interrupted
		// sequence still leaves the cover open when the window is next drawn.
		sceneManager.UbratKrishku();
		
		audio.PlayOneShot(otvinchivaem_chetyre_vinta);
	
		//Первая Атвертка
		atvyorkaDragHandler.SetActive(false);
		// Each step activates the next screwdriver animation and hides the bolt with the same
		// index. Its callback then hides that animation and moves on to the next index.
		atvyorkaAnim[0].gameObject.SetActive(true);
		
		bolti[0].SetActive(false);
		
		atvyorkaAnim[0].callBack = new FrameAnimate.CallBackMethod(AfterAtvyorka0Anim);
		atvyorkaAnim[0].StartAnimate();
	}
	
	void AfterAtvyorka0Anim()
	{	
		atvyorkaAnim[0].gameObject.SetActive(false);
		
		//Вторая Атвертка
		atvyorkaAnim[1].gameObject.SetActive(true);
		
		bolti[1].SetActive(false);
		
		atvyorkaAnim[1].callBack = new FrameAnimate.CallBackMethod(AfterAtvyorka1Anim);
		atvyorkaAnim[1].StartAnimate();
	}
	
	void AfterAtvyorka1Anim()
	{	
		atvyorkaAnim[1].gameObject.SetActive(false);
		
		//Третья Атвертка
		atvyorkaAnim[2].gameObject.SetActive(true);

		bolti[2].SetActive(false);
		
		atvyorkaAnim[2].callBack = new FrameAnimate.CallBackMethod(AfterAtvyorka2Anim);
		atvyorkaAnim[2].StartAnimate();
	}
	
	void AfterAtvyorka2Anim()
	{	
		atvyorkaAnim[2].gameObject.SetActive(false);
		
		//Четвертая Атвертка
		atvyorkaAnim[3].gameObject.SetActive(true);

		bolti[3].SetActive(false);
		
		atvyorkaAnim[3].callBack = new FrameAnimate.CallBackMethod(AfterAtvyorka3Anim);
		atvyorkaAnim[3].StartAnimate();
	}
	
	void AfterAtvyorka3Anim()
	{
		// The element is activated before the cover moves, so it shows underneath the opening
		// cover.
		element.SetActive(true);
		atvyorkaAnim[3].gameObject.SetActive(false);
		
		dverca.callBack = new RotateMoveStepByStep.CallBackMethod(AfterDvercaAnim);
		dverca.StartCalculate();
	}
	
	void AfterDvercaAnim()
	{
		atvyorkaAnim[3].gameObject.SetActive(false);
		_otherProcesses = false;
		
		// This redraw applies the saved state: the cover is gone and the element shows with its
		// collider, if it has not been taken.
		DrawObjectByState();
	}

	
	//Взяли элемент
	public void ClickElement()
	{
		// The element is taken without an IsAllowOperation check. The redraw hides it and its
		// collider.
		sceneManager.VziatElement();
		
		DrawObjectByState();
	}
}
