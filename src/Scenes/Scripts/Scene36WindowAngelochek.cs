/*
 * Drives the close-up window for the angel figure held by a nail. DrawObjectByState builds the
 * window from the manager's angel and nail flags. Dropping the pliers item runs a chained
 * animation: plaskakupci1 hands off to plaskakupci2 at its step 3, plaskakupci2 starts the nail
 * animation at its step 6, and the window is redrawn when plaskakupci2 ends. While this chain
 * runs, _otherProcesses is held true.
 */
using UnityEngine;

public class Scene36WindowAngelochek: SceneWindow
{
	public Scene36Manager sceneManager;
	public GameObject plaskakupciDraghandler;
	public RotateMoveStepByStep gvozd;
	public GameObject angel;
	public GameObject angelCollider;
	public RotateMoveStepByStep plaskakupci1;
	public RotateMoveStepByStep plaskakupci2;
	public AudioClip vykovyrivaem_gvozdik;
	public Bumaga bumaga;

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
		// When the manager is busy, the window neither draws nor opens, and false tells the caller
		// it did not open.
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
		// The closing sound plays only if a clip is assigned.
		if(zakrytieOknaAudio)
			audio.PlayOneShot(zakrytieOknaAudio);
		return true;
	}
	
	public override void DrawObjectByState()
	{
		target.gameObject.SetActive(true);
		back.SetActive(true);
		
		if(sceneManager.isAnglePresent)
		{
			angel.SetActive(true);
			// The angel can be clicked only after the nail is out. While the nail is in, the
			// pliers drop target is shown instead.
			if(sceneManager.isGvozdPresent)
			{
				angelCollider.SetActive(false);
				gvozd.gameObject.SetActive(true);
				plaskakupciDraghandler.SetActive(true);				
			}
			else
			{
				angelCollider.SetActive(true);
				gvozd.gameObject.SetActive(false);
				plaskakupciDraghandler.SetActive(false);
			}
		}
		else
		{
			angel.SetActive(false);
			angelCollider.SetActive(false);
			gvozd.gameObject.SetActive(false);
			plaskakupciDraghandler.SetActive(false);
		}
		
		// Refreshing the room here keeps its angel objects in step after a pickup made inside the
		// window.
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
			// After the fade-out finishes, the content root is switched off. After a fade-in,
			// nothing extra is done.
			target.gameObject.SetActive(false);
		}
	}
	
	public override bool DragPredmetAndRemove(string predmetName)
	{
		if(!sceneManager.IsAllowDragPredmet())
			return false;
		
		if(predmetName == "P_B36Ploskogubci")
		{
			StartPlaskakupciAnim();
			
			return true;
		}
		
		return false;
	}
	
	void StartPlaskakupciAnim()
	{
		_otherProcesses = true;
		
		// The nail flag is saved before the animation starts, so the removal is recorded even if
		// the chain never completes.
		sceneManager.GvodzUdaleon();
		
		audio.PlayOneShot(vykovyrivaem_gvozdik);
	
		//Сначала - перемещение плоскогубец вниз:
		SetValueRecursively.SetAlpha(plaskakupci1.transform, 0f, true);
		plaskakupci1.gameObject.SetActive(true);
		
		// At step 3 of the first pliers motion, the second pliers motion takes over.
		plaskakupci1.SetStepCallBack(3, new RotateMoveStepByStep.CallBackMethod(AfterPlaskakupci1Step1Anim));
		plaskakupci1.StartCalculate();
		
		plaskakupciDraghandler.SetActive(false);
	}
	
	void AfterPlaskakupci1Step1Anim()
	{
		//Перемещение плоскогубец в позицию для гвоздя
		SetValueRecursively.SetAlpha(plaskakupci2.transform, 0f, true);
		plaskakupci2.gameObject.SetActive(true);
		
		plaskakupci2.SetStepCallBack(6, new RotateMoveStepByStep.CallBackMethod(AfterPlaskakupci2VitinulGvozdAnim));		
		plaskakupci2.callBack = new RotateMoveStepByStep.CallBackMethod(AfterPlaskakupci2Anim);
		plaskakupci2.StartCalculate();
	}
	
	void AfterPlaskakupci2VitinulGvozdAnim()
	{
		//Старт анимации вывинчивания гвоздя
		gvozd.StartCalculate();
	}
	
	void AfterPlaskakupci2Anim()
	{
		// Redrawing here hides the nail and the drop target and enables the angel collider,
		// because the nail flag is already false.
		DrawObjectByState();
		_otherProcesses = false;
	}
	
	//Взяли ангела
	public void ClickAngel()
	{
		// The angel is taken without an IsAllowOperation check.
		sceneManager.VziatAngel();
		
		DrawObjectByState();
	}
	
	//Взяли записку
	public void ClickZapiska()
	{
		if(!sceneManager.IsAllowOperation())
			return;
		
		// The note object is activated before its fade is started.
		bumaga.gameObject.SetActive(true);
		bumaga.ShowFade();
	}
}
