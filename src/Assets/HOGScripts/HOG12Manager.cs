/*
 * Runs a scene with two drag-and-drop actions, Shtopor for cases[0] and Gira for cases[1].
 * UpdateSceneObjectStates sets visibility from each case's isActionActive flag and from
 * activeCaseIndex, and it runs again after every finished action or failed drop. A Shtopor drop
 * plays the shtoporAnim frame animation and finishes in its callback. A Gira drop has no animation
 * and finishes in the same call; its visible result comes only from the refresh, which swaps
 * kronshteyn_vnezu for kronshteyn_verxu and hides VCR.
 */
using UnityEngine;

public class HOG12Manager : BaseHOGManager
{
	public GameObject shtoporCollider;
	public GameObject shtoporDragHandler;
	public GameObject shtoporNaMeste;
	public GameObject shtoporNaMesteTen;
	public RotateMoveStepByStep probkaVnutri;
	public AudioClip vilka_padaet_2;
	public AudioClip shtoporom_vykovyrivaem_probku;
	public FrameAnimate shtoporAnim;
	
	public GameObject giraCollider;
	public GameObject giraNaMeste;
	public GameObject giraDragHandler;
	public RotateMoveStepByStep kronshteyn_verxu; // скрыт вначале
	public RotateMoveStepByStep kronshteyn_vnezu;
	public GameObject VCR;
	public AudioClip girya_padaet;
	public AudioClip veshaem_giryu_na_kryuk;
	
	// базовые инициализазции
  	protected override StateList LoadSceneStates()
	{
		StateList sl = base.LoadSceneStates();
		return sl;
	}
	
	protected override void Start()
  	{
		base.Start();
		UpdateSceneObjectStates();	
		SceneHideBlack();
	}
	
	protected override void SaveSceneState(StateList sl) // не требуется
	{
		// Passes null rather than the given list.
		base.SaveSceneState(null);
  	}

	// если что-то изменяется в сцене, то сюда надо писать
	protected override void UpdateSceneObjectStates()
	{
		base.UpdateSceneObjectStates();
		UpdateSceneObjectStatesCase1();
		UpdateSceneObjectStatesCase2();
	}
	
	public override bool DragPredmetAndRemove(string name)
	{
		if (IsAllowDragPredmet() == false)
		{
			return false;
		}
		
		// "Shtopor" and "Gira" must match the DragName values set in the Click methods; any other
		// name goes to the base method.
		if (name == "Shtopor")
		{
			StartShtoporAnim();
			return true;
		}
		else if (name == "Gira")
		{
			StartGiraAnim();
			return true;
		}
		
		return base.DragPredmetAndRemove(name);
	}
	
	// ставим предметы на сцену для перетаскивания
	#region case 1	
    void UpdateSceneObjectStatesCase1()
	{
		// Once case 0 is done, shtoporNaMeste, shtoporNaMesteTen and probkaVnutri stay hidden.
		// Before that they are shown, which also brings back the shtoporNaMesteTen hidden during a
		// drag.
		if (cases[0].isActionActive == true)
		{
			shtoporCollider.SetActive(false);
			shtoporNaMeste.SetActive(false);
			shtoporNaMesteTen.SetActive(false);
			probkaVnutri.gameObject.SetActive(false);
		}
		else
		{
			shtoporCollider.SetActive(true);
			shtoporNaMeste.SetActive(true);
			shtoporNaMesteTen.SetActive(true);
			probkaVnutri.gameObject.SetActive(true);
		}
		
		if (activeCaseIndex != 0)
		{
			shtoporCollider.SetActive(false);
		}
		
		shtoporDragHandler.SetActive(false);
	}
		
	// чтобы была возможность поднять предмет
	public void ClickShtopor()
	{
		if (IsAllowOperation() == false)
		{
			return;
		}

		StartActionHOGCameraGesture();
		
		DragGOFinger drag = shtoporNaMeste.AddComponent<DragGOFinger>();
		drag.go = shtoporNaMeste.transform;
		drag.DragName = "Shtopor";
		// The drag range is uneven here, from -40 to 20.
		drag.relateDist = new Vector2(-40f, 20f);
		drag.callBack = AfterShtoporDragGOFinger;
		drag.jumpFactor = 0.3f;
		if (objectZTarget != null)
		{
			drag.transformZValue = objectZTarget.position.z;
		}
		drag.StartTransforming();
		
		shtoporCollider.SetActive(false);
		shtoporDragHandler.SetActive(true);
		// shtoporNaMesteTen is hidden for the drag, and only a refresh shows it again.
		shtoporNaMesteTen.SetActive(false);
	}
	
	private void AfterShtoporDragGOFinger(DragGOFinger me, bool isDragHappend)
	{
		// A failed drop refreshes the states, restoring shtoporNaMeste and shtoporNaMesteTen, and
		// plays vilka_padaet_2.
		if (isDragHappend == false)
		{	
			UpdateSceneObjectStates();
			audio.PlayOneShot(vilka_padaet_2);
			EndActionHOGCameraGesture();
		}
	}
		
	private void StartShtoporAnim()
	{
		isCustomOperation = true;
		
		// The case is marked done before the animation, so refreshes keep the Shtopor objects and
		// probkaVnutri hidden.
		cases[activeCaseIndex].isActionActive = true;

		// ставим анимацию 
		shtoporAnim.gameObject.SetActive(true);
		// When the frame animation ends, it calls AfterShtoporAnim, which closes the action.
		shtoporAnim.callBack = AfterShtoporAnim;
		shtoporAnim.StartAnimate();
		
		shtoporNaMeste.SetActive(false);
		
		audio.PlayOneShot(shtoporom_vykovyrivaem_probku);
	}
	
	private void AfterShtoporAnim()
	{	
		textContainer.ActionActivated();
		
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}
	#endregion
	
	#region case 2
    void UpdateSceneObjectStatesCase2()
	{
		// Once case 1 is done, kronshteyn_verxu replaces kronshteyn_vnezu and VCR is hidden;
		// before that it is the reverse.
		if (cases[1].isActionActive == true)
		{
			giraCollider.SetActive(false);
			giraNaMeste.SetActive(false);
			kronshteyn_vnezu.gameObject.SetActive(false);
			kronshteyn_verxu.gameObject.SetActive(true);
			VCR.gameObject.SetActive(false);
		}
		else
		{
			giraCollider.SetActive(true);
			giraNaMeste.SetActive(true);
			kronshteyn_vnezu.gameObject.SetActive(true);
			kronshteyn_verxu.gameObject.SetActive(false);
			VCR.gameObject.SetActive(true);
		}	
		
		// The collider only responds while case 1 is active.
		if (activeCaseIndex != 1)
		{
			giraCollider.SetActive(false);
		}
		
		giraDragHandler.SetActive(false);
	}
	
	// чтобы была возможность поднять предмет
	public void ClickGira()
	{
		if (IsAllowOperation() == false)
		{
			return;
		}		
		
		StartActionHOGCameraGesture();
	
		DragGOFinger drag = giraNaMeste.AddComponent<DragGOFinger>();
		drag.go = giraNaMeste.transform;
		drag.DragName = "Gira";
		// No relateDist is set here, so DragGOFinger keeps its own value.
		drag.callBack = AfterGiraDragGOFinger;
		drag.jumpFactor = 0.11f;
		if (objectZTarget != null)
		{
			drag.transformZValue = objectZTarget.position.z;
		}
		drag.StartTransforming();
		
		giraCollider.SetActive(false);
		giraDragHandler.SetActive(true);
	}
	
	private void AfterGiraDragGOFinger(DragGOFinger me, bool isDragHappend)
	{
		if (isDragHappend == false)
		{	
			UpdateSceneObjectStates();
			audio.PlayOneShot(girya_padaet);
			EndActionHOGCameraGesture();
		}
	}

	
	private void StartGiraAnim()
	{
		
		isCustomOperation = true;
		giraNaMeste.SetActive(false);
		
		// Marking case 1 done before AfterGiraAnim lets its refresh make the swap.
		cases[activeCaseIndex].isActionActive = true;
		
		audio.PlayOneShot(veshaem_giryu_na_kryuk);
		
		// Called directly, so the whole action finishes within this call.
		AfterGiraAnim();
	}
	
	private void AfterGiraAnim()
	{
		textContainer.ActionActivated();
		
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}
	#endregion
}
