/*
 * Runs a scene with two drag-and-drop actions, Vilka for cases[0] and Miska for cases[1]. Each
 * Click method attaches a DragGOFinger named after its item. A drop that reaches
 * DragPredmetAndRemove with that name marks the case done, while a drop that did not happen
 * refreshes the states and plays a falling sound. The Vilka action has no animation and finishes
 * inside the same call, and the state refresh switches lampi and the shnur objects. The Miska
 * action starts miskaAnim, mukaParticle and mukaVMiske together and finishes when miskaAnim ends.
 */
using UnityEngine;

public class HOG11Manager : BaseHOGManager
{
	public GameObject vilkaCollider;
	public GameObject vilkaDragHandler;
	public GameObject vilkaNaMeste;
	public GameObject shnurVkluchena;
	public GameObject shnurVikluchena;
	public RotateMoveStepByStep lampi; // скрыта вначале
	public AudioClip vilka_padaet_2;
	public AudioClip vstavlyaem_vilku_v_rozetku;
	
	public GameObject miskaCollider;
	public GameObject miskaNaMeste;
	public GameObject miskaDragHandler;
	public RotateMoveStepByStep miskaAnim;
	public RotateMoveStepByStep mukaVMiske; // скрыт вначале
	public ParticleSystem mukaParticle;
	public AudioClip miska_padaet;
	public AudioClip csypaem_poroshok_na_zerkalo;
	
	// базовые инициализазции
  	protected override StateList LoadSceneStates()
	{
		// The base state list is returned unchanged.
		StateList sl = base.LoadSceneStates();
		return sl;
	}
	
	protected override void Start()
  	{
		base.Start();
		// Visibility is set from the cases before SceneHideBlack runs.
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
		
		// "Vilka" and "Miska" must match the DragName values set in ClickVilka and ClickMiska; any
		// other name goes to the base method.
		if (name == "Vilka")
		{
			StartVilkaAnim();
			return true;
		}
		else if (name == "Miska")
		{
			StartMiskaAnim();
			return true;
		}
		
		return base.DragPredmetAndRemove(name);
	}
	
	// ставим предметы на сцену для перетаскивания
	#region case 1	
    void UpdateSceneObjectStatesCase1()
	{
		// Once case 0 is done, lampi and shnurVkluchena are shown and shnurVikluchena is hidden;
		// before that it is the opposite, so exactly one shnur object is visible.
		if (cases[0].isActionActive == true)
		{
			vilkaCollider.SetActive(false);
			vilkaNaMeste.SetActive(false);
			
			lampi.gameObject.SetActive(true);
			shnurVikluchena.SetActive(false);
			shnurVkluchena.SetActive(true);
		}
		else
		{
			vilkaCollider.SetActive(true);
			vilkaNaMeste.SetActive(true);
			
			lampi.gameObject.SetActive(false);
			shnurVikluchena.SetActive(true);
			shnurVkluchena.SetActive(false);
		}
		
		// Only the active case keeps its collider clickable, while the item itself stays visible.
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
		
		DragGOFinger drag = vilkaNaMeste.AddComponent<DragGOFinger>();
		drag.go = vilkaNaMeste.transform;
		drag.DragName = "Vilka";
		drag.relateDist = new Vector2(-50f, 50f);
		drag.callBack = AfterVilkaDragGOFinger;
		drag.jumpFactor = 0.3f;
		if (objectZTarget != null)
		{
			drag.transformZValue = objectZTarget.position.z;
		}
		drag.StartTransforming();
		
		vilkaCollider.SetActive(false);
		vilkaDragHandler.SetActive(true);
	}
	
	private void AfterVilkaDragGOFinger(DragGOFinger me, bool isDragHappend)
	{
		// A drop that did not happen refreshes the states, which shows vilkaNaMeste again, and
		// then plays vilka_padaet_2.
		if (isDragHappend == false)
		{	
			UpdateSceneObjectStates();
			audio.PlayOneShot(vilka_padaet_2);
			EndActionHOGCameraGesture();
		}
	}
		
	private void StartVilkaAnim()
	{
		// да, нам тут не нужна анимация, так как можно было сразу 
		// сделать нужные изменения в сцене, но если будет требоваться
		// доработка, то так можно реализовать
		
		isCustomOperation = true;
		vilkaNaMeste.SetActive(false);
		
		// Marking case 0 done first lets the refresh in AfterVilkaAnim switch lampi and the shnur
		// objects on.
		cases[activeCaseIndex].isActionActive = true;
		
		audio.PlayOneShot(vstavlyaem_vilku_v_rozetku);
		// Called directly, so the action finishes within this call.
		AfterVilkaAnim();
	}
	
	private void AfterVilkaAnim()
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
		if (cases[1].isActionActive == true)
		{
			miskaCollider.SetActive(false);
			miskaNaMeste.SetActive(false);
		}
		else
		{
			miskaCollider.SetActive(true);
			miskaNaMeste.SetActive(true);
		}	
		
		// Same rule as case 0: the collider only responds while case 1 is active.
		if (activeCaseIndex != 1)
		{
			miskaCollider.SetActive(false);
		}
		
		miskaDragHandler.SetActive(false);
	}
	
	// чтобы была возможность поднять предмет
	public void ClickMiska()
	{
		if (IsAllowOperation() == false)
		{
			return;
		}	
		
		StartActionHOGCameraGesture();
		
		DragGOFinger drag = miskaNaMeste.AddComponent<DragGOFinger>();
		drag.go = miskaNaMeste.transform;
		drag.DragName = "Miska";
		// No relateDist is set for this drag, so DragGOFinger keeps its own value.
		drag.callBack = AfterMiskaDragGOFinger;
		drag.jumpFactor = 0.11f;
		if (objectZTarget != null)
		{
			drag.transformZValue = objectZTarget.position.z;
		}
		drag.StartTransforming();
		
		miskaCollider.SetActive(false);
		miskaDragHandler.SetActive(true);
	}
	
	private void AfterMiskaDragGOFinger(DragGOFinger me, bool isDragHappend)
	{
		if (isDragHappend == false)
		{	
			UpdateSceneObjectStates();
			audio.PlayOneShot(miska_padaet);
			EndActionHOGCameraGesture();
		}
	}

	
	private void StartMiskaAnim()
	{
		isCustomOperation = true;
		
		miskaNaMeste.SetActive(false);
		
		// The case is set done before the animations, so refreshes keep the Miska objects hidden.
		cases[activeCaseIndex].isActionActive = true;
		
		audio.PlayOneShot(csypaem_poroshok_na_zerkalo);
		
		// убираем миску
		miskaNaMeste.gameObject.SetActive(false);
		
		// ставим анимацию чешем зеркало
		SetValueRecursively.SetAlpha(miskaAnim.transform, 0, true);
		// miskaAnim starts at alpha 0, and when it ends it calls AfterMiskaAnim, which closes the
		// action.
		miskaAnim.gameObject.SetActive(true);
		miskaAnim.callBack = AfterMiskaAnim;
		miskaAnim.StartCalculate();
		
		
		// запускаем анимацию частиц
		mukaParticle.gameObject.SetActive(true);
		// The particles and mukaVMiske start alongside miskaAnim, and nothing waits for them to
		// end.
		mukaParticle.enableEmission = true;

		// запускаем анимацию высыпания муки
		mukaVMiske.StartCalculate();
	}
	
	private void AfterMiskaAnim()
	{
		textContainer.ActionActivated();
		
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}
	#endregion
}
