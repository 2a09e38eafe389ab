/*
 * Runs a scene with three drag-and-drop actions, Vilka, Kluch and Yaico, tracked by cases[0],
 * cases[1] and cases[2]. UpdateSceneObjectStates sets every object's visibility from those cases'
 * isActionActive flags and from activeCaseIndex, and it runs again whenever an action ends or a
 * drop fails. A Click method attaches a DragGOFinger with a DragName to the item. A drop that
 * reaches DragPredmetAndRemove with that name marks the case done and starts an animation chain,
 * and a drop reported as not happened refreshes the states and plays a falling sound. Every chain
 * ends by calling textContainer.ActionActivated, refreshing states, clearing isCustomOperation and
 * ending the camera gesture.
 */
using UnityEngine;

public class HOG10Manager : BaseHOGManager
{
	public GameObject vilkaCollider;
	public GameObject vilkaDragHandler;
	public GameObject vilkaNaMeste;
	/// <summary>
	/// StartCalculate runs on each refresh while case 0 is not done, and AfterVilkaSharik stops it.
	/// </summary>
	public RotateMoveStepByStep sharikCeli; // невидимый вначале
	
	public AudioClip vilka_padaet;
	public AudioClip vilkoi_prokalyvaem_sharik;
	public RotateMoveStepByStep vilkaAnim;
	public GameObject sharikChasti;
	public RotateMoveStepByStep peroAnim;
	public GameObject tolkoSharik;
	
	public GameObject kluchCollider;
	public GameObject kluchNaMeste;
	public GameObject kluchDragHandler;
	public RotateMoveStepByStep zamokOtkrit;
	public RotateMoveStepByStep zamokZakrit; // закрытый замок скрыт вначале
	public AudioClip klyuch_veshaetsya; // после падения ключа
	public AudioClip klyuchom_otkryvaem_zamok;
	public FrameAnimate kluchFrameAnim;
	
	
	public GameObject yaicoCollider;
	public GameObject yaicoNaMeste;
	public GameObject yaicoDragHandler;
	public AudioClip yaico_padaet;
	public AudioClip razbivaem_yaico;
	public RotateMoveStepByStep yaicoCeliAnim;
	public RotateMoveStepByStep yaicoLivaetsya; // скрыт в начале
	public RotateMoveStepByStep yaichka; // скрыт в начале	
	
	// базовые инициализазции
  	protected override StateList LoadSceneStates()
	{
		// The base list comes back unchanged, so the scene adds no states of its own.
		StateList sl = base.LoadSceneStates();
		return sl;
	}
	
	protected override void Start()
  	{
		base.Start();
		// The refresh runs after base.Start and before SceneHideBlack, so visibility is already
		// set from the cases.
		UpdateSceneObjectStates();	
		SceneHideBlack();
	}
	
	protected override void SaveSceneState(StateList sl) // не требуется
	{
		// Passes null rather than the given list to the base method.
		base.SaveSceneState(null);
  	}

	// если что-то изменяется в сцене, то сюда надо писать
	protected override void UpdateSceneObjectStates()
	{
		base.UpdateSceneObjectStates();
		UpdateSceneObjectStatesCase1();
		UpdateSceneObjectStatesCase2();
		UpdateSceneObjectStatesCase3();
	}
	
	public override bool DragPredmetAndRemove(string name)
	{
		// When dragging is not allowed, nothing starts and false is returned, whatever the name.
		if (IsAllowDragPredmet() == false)
		{
			return false;
		}
		
		// Names must match the DragName strings set in the Click methods. For example, a drop of
		// "Kluch" runs StartKluchAnim and returns true, and any other name goes to the base
		// method.
		if (name == "Vilka")
		{
			StartVilka();
			return true;
		}
		else if (name == "Kluch")
		{
			StartKluchAnim();
			return true;
		}
		else if (name == "Yaico")
		{
			StartYaico();
			return true;
		}
		
		return base.DragPredmetAndRemove(name);
	}
	
	// ставим предметы на сцену для перетаскивания
	#region case 1	
    void UpdateSceneObjectStatesCase1()
	{
		// Once case 0 is done, the item, its collider and sharikCeli stay hidden. Before that they
		// are shown and sharikCeli restarts, which also puts the item back after a failed drag.
		if (cases[0].isActionActive == true)
		{
			vilkaCollider.SetActive(false);
			vilkaNaMeste.SetActive(false);
			sharikCeli.gameObject.SetActive(false);
		}
		else
		{
			vilkaCollider.SetActive(true);
			vilkaNaMeste.SetActive(true);
			sharikCeli.gameObject.SetActive(true);
			sharikCeli.StartCalculate();
		}
		
		// The collider is clickable only while case 0 is the active case, but the item itself
		// stays visible.
		if (activeCaseIndex != 0)
		{
			vilkaCollider.SetActive(false);
		}
		
		vilkaDragHandler.SetActive(false);
	}
		
	// чтобы была возможность поднять предмет
	public void ClickVilka()
	{
		if (IsAllowOperation() == false)
		{
			return;
		}
				
		StartActionHOGCameraGesture();
	
		// A new DragGOFinger is added on each click, and its callback reports whether the drop
		// happened.
		DragGOFinger drag = vilkaNaMeste.AddComponent<DragGOFinger>();
		drag.go = vilkaNaMeste.transform;
		drag.DragName = "Vilka";
		drag.relateDist = new Vector2(-30f, 30f);
		drag.callBack = AfterVilkaDragGOFinger;
		drag.jumpFactor = 0.3f;
		// With objectZTarget set, the dragged item uses its z depth; otherwise transformZValue
		// keeps its default.
		if (objectZTarget != null)
		{
			drag.transformZValue = objectZTarget.position.z;
		}
		drag.StartTransforming();
		
		// Hiding the collider keeps the item from being clicked again while it is being dragged.
		vilkaCollider.SetActive(false);
		vilkaDragHandler.SetActive(true);
	}
	
	private void AfterVilkaDragGOFinger(DragGOFinger me, bool isDragHappend)
	{
		// Only a drop that did not happen is handled here: the refresh shows the item again, then
		// the fall sound plays and the gesture ends.
		if (isDragHappend == false)
		{	
			UpdateSceneObjectStates();
			audio.PlayOneShot(vilka_padaet);
			EndActionHOGCameraGesture();
		}
	}

	private void StartVilka()
	{
		// Stays true for the whole chain and is cleared in AfterPeroAnim.
		isCustomOperation = true;
		
		// The case is marked done before the animation, so any refresh from here on keeps the item
		// and collider hidden.
		cases[activeCaseIndex].isActionActive = true;

		vilkaNaMeste.SetActive(false);
		
		// ставим анимацию втыкания вилки
		SetValueRecursively.SetAlpha(vilkaAnim.transform, 0, true);	
		// Setting alpha to 0 first makes the animation begin fully transparent.
		vilkaAnim.gameObject.SetActive(true);
		// Step 2 triggers AfterVilkaSharik, which starts the next stage.
		vilkaAnim.SetStepCallBack(2, AfterVilkaSharik);
		vilkaAnim.StartCalculate();	
		
		audio.PlayOneShot(vilkoi_prokalyvaem_sharik);
	}
	
	private void AfterVilkaSharik() // проткнули шарик
	{
		sharikCeli.StopCalculate();
		tolkoSharik.SetActive(false);
		
		sharikChasti.gameObject.SetActive(true);
		
		// показываем рисунок		
		peroAnim.gameObject.SetActive(true);		
		peroAnim.callBack = AfterPeroAnim;
		peroAnim.StartCalculate();
	}
	
	private void AfterPeroAnim()
	{	
		// The refresh now sees case 0 done and hides the item, its collider and sharikCeli.
		textContainer.ActionActivated();
		
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}
	#endregion
	
	#region case 2
    void UpdateSceneObjectStatesCase2()
	{
		// Same rule as case 0, applied to case 1, with zamokZakrit shown only until the action is
		// done.
		if (cases[1].isActionActive == true)
		{
			kluchCollider.SetActive(false);
			kluchNaMeste.SetActive(false);
			zamokZakrit.gameObject.SetActive(false);
		}
		else
		{
			kluchCollider.SetActive(true);
			kluchNaMeste.SetActive(true);
			zamokZakrit.gameObject.SetActive(true);
		}	
		
		if (activeCaseIndex != 1)
		{
			kluchCollider.SetActive(false);
		}

		kluchDragHandler.SetActive(false);
	}
	
	// чтобы была возможность поднять предмет
	public void ClickKluch()
	{
		if (IsAllowOperation() == false)
		{
			return;
		}	
		
		StartActionHOGCameraGesture();
	
		// Same drag setup as ClickVilka, with a smaller jumpFactor of 0.11.
		DragGOFinger drag = kluchNaMeste.AddComponent<DragGOFinger>();
		drag.go = kluchNaMeste.transform;
		drag.DragName = "Kluch";
		drag.callBack = AfterKluchDragGOFinger;
		drag.jumpFactor = 0.11f;
		drag.relateDist = new Vector2(-30f, 30f);
		if (objectZTarget != null)
		{
			drag.transformZValue = objectZTarget.position.z;
		}
		drag.StartTransforming();
		
		kluchCollider.SetActive(false);
		kluchDragHandler.SetActive(true);
	}
	
	private void AfterKluchDragGOFinger(DragGOFinger me, bool isDragHappend)
	{
		if (isDragHappend == false)
		{	
			UpdateSceneObjectStates();
			audio.PlayOneShot(klyuch_veshaetsya);
			EndActionHOGCameraGesture();
		}
	}
		
	private void StartKluchAnim()
	{
		isCustomOperation = false;
		// The case is marked done first, so refreshes during the frame animation keep the Kluch
		// objects hidden.
		cases[activeCaseIndex].isActionActive = true;
		
		kluchNaMeste.SetActive(false);	
		
		// ставим анимацию открывания замка
		kluchFrameAnim.gameObject.SetActive(true);
		// When the frame animation ends, AfterFrameKluchAnim runs zamokOtkrit next.
		kluchFrameAnim.callBack = AfterFrameKluchAnim;
		kluchFrameAnim.StartAnimate();
		
		audio.PlayOneShot(klyuchom_otkryvaem_zamok);
	}
	
	private void AfterFrameKluchAnim()
	{
		zamokZakrit.StartCalculate(); // для сброса , так как у них одни и те же картинки и эффекты
	
		// ставим анимацию открывания замка
		SetValueRecursively.SetAlpha(zamokOtkrit.transform, 0, true);
		// zamokOtkrit starts at alpha 0, and AfterZamokAnim, which hides it again, ends the
		// action.
		zamokOtkrit.gameObject.SetActive(true);
		zamokOtkrit.callBack = AfterZamokAnim;
		zamokOtkrit.StartCalculate();
	}
	
	private void AfterZamokAnim()
	{
		// скроем открытый замок и действие завершено
		zamokOtkrit.gameObject.SetActive(false);
			
		textContainer.ActionActivated();
		
		// Case 1 is done, so this refresh hides zamokZakrit along with the Kluch objects.
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}
	#endregion

	#region case 3
    void UpdateSceneObjectStatesCase3()
	{
		if (cases[2].isActionActive == true)
		{
			yaicoCollider.SetActive(false);
			yaicoNaMeste.SetActive(false);
		}
		else
		{
			yaicoCollider.SetActive(true);
			yaicoNaMeste.SetActive(true);
		}
		
		// Unlike the other two cases, the item itself is also hidden while case 2 is not the
		// active case.
		if (activeCaseIndex != 2)
		{
			yaicoCollider.SetActive(false);
			yaicoNaMeste.SetActive(false);
		}
		
		yaicoDragHandler.SetActive(false);
	}	

	// чтобы была возможность поднять предмет
	public void ClickYaico()
	{
		if (IsAllowOperation() == false)
		{
			return;
		}	
		
		StartActionHOGCameraGesture();
	
		DragGOFinger drag = yaicoNaMeste.AddComponent<DragGOFinger>();
		drag.go = yaicoNaMeste.transform;
		drag.DragName = "Yaico";
		drag.callBack = AfterYaicoDragGOFinger;
		drag.jumpFactor = 0.11f;
		drag.relateDist = new Vector2(-50f, 50f);
		
		if (objectZTarget != null)
		{
			drag.transformZValue = objectZTarget.position.z;
		}
		drag.StartTransforming();
		
		yaicoCollider.SetActive(false);
		yaicoDragHandler.SetActive(true);
	}
	
	private void AfterYaicoDragGOFinger(DragGOFinger me, bool isDragHappend)
	{
		if (isDragHappend == false)
		{	
			UpdateSceneObjectStates();
			audio.PlayOneShot(yaico_padaet);
			EndActionHOGCameraGesture();
		}
	}

	
	private void StartYaico()
	{
		isCustomOperation = false;
		// The case is marked done before the break animation, so refreshes keep the Yaico objects
		// hidden.
		cases[activeCaseIndex].isActionActive = true;
		
		yaicoNaMeste.SetActive(false);
		
		// ставим анимацию яйца разбивания об яркость
		yaicoCeliAnim.gameObject.SetActive(true);	
		// At step 5, AfterYaicoNadJarov starts the next two animations.
		yaicoCeliAnim.SetStepCallBack(5, AfterYaicoNadJarov);		
		yaicoCeliAnim.StartCalculate();
		
		audio.PlayOneShot(razbivaem_yaico);
	}
	
	private void AfterYaicoNadJarov()
	{
		// ставим анимацию яйца ливается
		SetValueRecursively.SetAlpha(yaicoLivaetsya.transform, 0, true);
		// yaicoLivaetsya and yaichka both start from alpha 0 at the same moment. Only
		// yaicoLivaetsya has an end callback, so it decides when the action finishes.
		yaicoLivaetsya.gameObject.SetActive(true);
		yaicoLivaetsya.callBack = AfterYaicoLivaetsya;
		yaicoLivaetsya.StartCalculate();
		
		// ставим анимацию желтка
		SetValueRecursively.SetAlpha(yaichka.transform, 0, true);
		yaichka.gameObject.SetActive(true);
		yaichka.StartCalculate();
	}
		
	private void AfterYaicoLivaetsya()
	{
		// yaichka is hidden here because no state refresh touches it.
		yaichka.gameObject.SetActive(false);
			
		textContainer.ActionActivated();
		
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}
	#endregion
}
