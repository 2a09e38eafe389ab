/*
 * Runs a scene with two item puzzles, Sir for case 0 and Lom for case 1. Each item is clicked,
 * dragged with a DragGOFinger, and dropped through DragPredmetAndRemove, which starts its
 * animations. The active case is flagged and isCustomOperation is set until one designated
 * callback finishes the sequence. A failed drag rebuilds visibility, plays a drop sound and ends
 * the camera gesture. UpdateSceneObjectStates derives all visibility from cases[i].isActionActive
 * and activeCaseIndex.
 */
using UnityEngine;

public class HOG8Manager : BaseHOGManager
{
	#region variable declaration
	public GameObject sirCollider;
	public GameObject sirDragHandler;
	public GameObject sirNaMeste;
	public RotateMoveStepByStep sirAnim;
	public RotateMoveStepByStep mishAnim;
	public GameObject glazaMishki;
	public AudioClip syr_padaet;
	public AudioClip kladem_syr;
	
	
	public GameObject lomCollider;
	public GameObject lomNaMeste;
	public GameObject lomDragHandler;
	public RotateMoveStepByStep doskaOtkrito;
	public RotateMoveStepByStep doskaZakrito;
	public GameObject karta;
	public RotateMoveStepByStep lomAnim;
	public AudioClip molotok_padaet;
	public AudioClip otkovyrivaem_chast_pola;
	#endregion
	#region overriden methods
	protected override StateList LoadSceneStates()
	{
		StateList sList = base.LoadSceneStates ();
		
		return sList;
	}
	protected override void Start ()
	{
		base.Start ();
		
		UpdateSceneObjectStates ();
		
		SceneHideBlack();
	}
	
	protected override void SaveSceneState (StateList sl)
	{
		
		base.SaveSceneState (null);
	}
	
	protected override void UpdateSceneObjectStates ()
	{
		base.UpdateSceneObjectStates ();
		UpdateSceneObjectStatesCase1();
		UpdateSceneObjectStatesCase2();
	}
	public override bool DragPredmetAndRemove (string name)
	{
		if(!IsAllowDragPredmet()) return false;

		if(name == "Sir")
		{
			StartSirAnim();
			return true;
		}
		if(name == "Lom")
		{
			StartLomAnim();
			return true;
		}
		return base.DragPredmetAndRemove (name);
	}
	#endregion
	#region case1
	/// <summary>
	/// After the case is done, sirAnim stays active in its final pose. glazaMishki is switched on
	/// only in the unfinished branch and is hidden by StartSirAnim.
	/// </summary>
	void UpdateSceneObjectStatesCase1()
	{
		if(cases[0].isActionActive)
		{
			sirCollider.SetActive(false);
			sirNaMeste.SetActive(false);
			
			sirAnim.gameObject.SetActive(true);
			
		}
		else
		{
			sirCollider.SetActive(true);
			sirNaMeste.SetActive(true);
			
			sirAnim.gameObject.SetActive(false);
			
			glazaMishki.SetActive(true);
		}
		if(activeCaseIndex != 0)
		{
			sirCollider.SetActive(false);
		}
		
		sirDragHandler.SetActive(false);
	}
	public void ClickSir()
	{
		if(!IsAllowOperation()) return;
		StartActionHOGCameraGesture();
		
		DragGOFinger df = sirNaMeste.AddComponent<DragGOFinger>();
		
		df.go = sirNaMeste.transform;
		df.DragName = "Sir";
		df.callBack = AfterSirDragGOFinger;
		// No relateDist is set here, so this finger keeps its own default offset; Lom uses (-150,
		// -20).
		df.jumpFactor = 0.3f;
		if(objectZTarget != null)
		{
			df.transformZValue = objectZTarget.position.z;
		}
		
		df.StartTransforming();
		
		sirCollider.SetActive(false);
		sirDragHandler.SetActive(true);
	}
	/// <summary>
	/// Only the failed-drag path is handled; a successful drop ends the gesture in AfterSirAnim.
	/// </summary>
	void AfterSirDragGOFinger(DragGOFinger me, bool isDragHappend)
	{
		if(!isDragHappend)
		{
			UpdateSceneObjectStates();
			audio.PlayOneShot(syr_padaet);
			EndActionHOGCameraGesture();
		}
	}
	#endregion
	#region sir
	void StartSirAnim()
	{
		isCustomOperation = true;
		// The sound starts before any object changes.
		audio.PlayOneShot(kladem_syr);
		
		sirNaMeste.SetActive(false);
		cases[activeCaseIndex].isActionActive = true;
		
		glazaMishki.SetActive(false);
		SetValueRecursively.SetAlpha(mishAnim.transform, 0.0f, true);
		mishAnim.gameObject.SetActive(true);
		// mishAnim runs without a callback; sirAnim's callback alone completes the case.
		mishAnim.StartCalculate();
		
		SetValueRecursively.SetAlpha(sirAnim.transform, 0.0f, true);
		sirAnim.gameObject.SetActive(true);
		sirAnim.callBack = AfterSirAnim;
		sirAnim.StartCalculate();
	}
	void AfterSirAnim()
	{
		// mishAnim is hidden here because the update pass does not touch it.
		mishAnim.gameObject.SetActive(false);
		
		textContainer.ActionActivated();
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}
	#endregion
	#region case2
	/// <summary>
	/// The board pair is swapped by the case flag: doskaZakrito shows until the case is done, and
	/// doskaOtkrito shows afterwards.
	/// </summary>
	void UpdateSceneObjectStatesCase2()
	{
		if(cases[1].isActionActive)
		{
			lomCollider.SetActive(false);
			lomNaMeste.SetActive(false);
			
			doskaOtkrito.gameObject.SetActive(true);
			doskaZakrito.gameObject.SetActive(false);
		}
		else
		{
			lomCollider.SetActive(true);
			lomNaMeste.SetActive(true);
			
			doskaOtkrito.gameObject.SetActive(false);
			doskaZakrito.gameObject.SetActive(true);
		}
		if(activeCaseIndex != 1)
		{
			lomCollider.SetActive(false);
		}
		
		lomDragHandler.SetActive(false);
	}
	public void ClickLom()
	{
		if(!IsAllowOperation()) return;
		StartActionHOGCameraGesture();
		
		DragGOFinger df = lomNaMeste.AddComponent<DragGOFinger>();
		
		df.go = lomNaMeste.transform;
		df.DragName = "Lom";
		df.relateDist = new Vector2(-150, -20);
		df.callBack = AfterLomDragGOFinger;
		
		// jumpFactor 0.11, the same as the other scenes' Britva items.
		df.jumpFactor = 0.11f;
		if(objectZTarget != null)
		{
			df.transformZValue = objectZTarget.position.z;
		}
		
		df.StartTransforming();
		
		lomCollider.SetActive(false);
		lomDragHandler.SetActive(true);
	}
	void AfterLomDragGOFinger(DragGOFinger me, bool isDragHappend)
	{
		if(!isDragHappend)
		{
			UpdateSceneObjectStates();
			audio.PlayOneShot(molotok_padaet);
			EndActionHOGCameraGesture();
		}
	}
	#endregion
	#region lom
	void StartLomAnim()
	{
		isCustomOperation = true;
		cases[activeCaseIndex].isActionActive = true;
		
		lomNaMeste.SetActive(false);
		
		// karta is shown only during this sequence and hidden again in AfterDoskaOtkritoAnim.
		karta.SetActive(true);
		
		SetValueRecursively.SetAlpha(lomAnim.transform, 0.0f, true);
		lomAnim.gameObject.SetActive(true);
		lomAnim.StartCalculate();
		
		// doskaZakrito animates while doskaOtkrito fades in from alpha 0. Only doskaOtkrito has a
		// callback, so its end completes the case.
		doskaZakrito.StartCalculate();
		
		SetValueRecursively.SetAlpha(doskaOtkrito.transform, 0.0f, true);
		doskaOtkrito.gameObject.SetActive(true);
		doskaOtkrito.callBack = AfterDoskaOtkritoAnim;
		doskaOtkrito.StartCalculate();
		
		audio.PlayOneShot(otkovyrivaem_chast_pola);
	}
	void AfterDoskaOtkritoAnim()
	{
		karta.SetActive(false);
		lomAnim.gameObject.SetActive(false);
		
		textContainer.ActionActivated();
		// With case 1 flagged, this pass keeps doskaOtkrito shown, hides doskaZakrito and keeps
		// lomNaMeste hidden.
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}
	#endregion
}
