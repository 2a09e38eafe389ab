/*
 * Runs a scene with three item puzzles, Stakan, Kusachka and Britva, each tied to one entry of
 * cases and playable only while activeCaseIndex points at it. Clicking an item attaches a
 * DragGOFinger to it. When DragPredmetAndRemove later receives that finger's DragName, a chain of
 * RotateMoveStepByStep animations starts. The last callback of the chain notifies textContainer,
 * rebuilds visibility and ends the camera gesture. A drag that does not happen comes back through
 * the finger's callBack with isDragHappend false, and the scene is reset the same way.
 * UpdateSceneObjectStates derives every object's visibility from cases[i].isActionActive and
 * activeCaseIndex, so it is the one place that restores the scene.
 */
using UnityEngine;

public class HOG6Manager : BaseHOGManager
{
	#region variable declaration

	public GameObject stakanCollider;
	public GameObject stakanDragHandler;
	public GameObject stakanNaMeste;
	public AudioClip stakan_padaet;
	public AudioClip stakan_podnositsya_k_vode;
	public RotateMoveStepByStep stakanVodaAnim;
	
	
	public GameObject kusachkaCollider;
	public GameObject kusachkaDragHandler;
	public GameObject kusachkaNaMeste;
	public AudioClip sekator_padaet;
	public AudioClip sekatorom_srezaem_cvetok;
	public RotateMoveStepByStep kusachkaAnim;
	public FrameAnimate kusachkaFrameAnim;
	
	public RotateMoveStepByStep cvetokAnim;
	
	
	public GameObject britvaCollider;
	public GameObject britvaNaMeste;
	public GameObject britvaDragHandler;
	public RotateMoveStepByStep britvaMebel;
	public RotateMoveStepByStep rubinMebel;
	public GameObject rubin;
	public RotateMoveStepByStep britva1Anim;
	public RotateMoveStepByStep britva2Anim;
	public AudioClip britvoi_razrezaem_podushku;
	#endregion
	#region overriden methods
	/// <summary>
	/// Adds nothing of its own and returns the base list unchanged.
	/// </summary>
	protected override StateList LoadSceneStates()
	{
		StateList sList = base.LoadSceneStates ();
		
		return sList;
	}
	protected override void Start ()
	{
		// base.Start runs before the visibility pass, which reads cases and activeCaseIndex.
		base.Start ();
		
		UpdateSceneObjectStates ();
		
		SceneHideBlack();
	}
	
	protected override void SaveSceneState (StateList sl)
	{
		
		base.SaveSceneState (null);
	}
	
	/// <summary>
	/// Called at start, after every failed drag and at the end of every animation chain, so each
	/// per-case pass must be able to rebuild its objects from the flags alone.
	/// </summary>
	protected override void UpdateSceneObjectStates ()
	{
		base.UpdateSceneObjectStates ();
		UpdateSceneObjectStatesCase1();
		UpdateSceneObjectStatesCase2();
		UpdateSceneObjectStatesCase3();
	}
	public override bool DragPredmetAndRemove (string name)
	{
		// When dragging is not allowed, the method returns false before any flag or animation is
		// touched.
		if(!IsAllowDragPredmet()) return false;

		// These strings must match the DragName values set in the Click methods; any other name
		// falls through to the base handler.
		if(name == "Stakan")
		{
			StartStakanAnim();
			return true;
		}
		if(name == "Kusachka")
		{
			StartKusachkaAnim();
			return true;
		}
		if(name == "Britva")
		{
			StartBritvaAnim();
			return true;
		}
		return base.DragPredmetAndRemove (name);
	}
	#endregion
	#region Case1
	/// <summary>
	/// A finished case keeps its item hidden, and an unfinished one shows it. The collider is then
	/// switched off again for any case that is not current. For example, with activeCaseIndex 1 and
	/// case 0 unfinished, stakanNaMeste is visible but cannot be clicked.
	/// </summary>
	void UpdateSceneObjectStatesCase1()
	{
		if(cases[0].isActionActive)
		{
			stakanCollider.SetActive(false);
			stakanNaMeste.SetActive(false);
		}
		else
		{
			stakanCollider.SetActive(true);
			stakanNaMeste.SetActive(true);
		}
		if(activeCaseIndex != 0)
		{
			stakanCollider.SetActive(false);
		}
		
		// The drag handler is off after every pass and is only switched on by ClickStakan while a
		// drag runs.
		stakanDragHandler.SetActive(false);
	}
	public void ClickStakan()
	{
		if(!IsAllowOperation()) return;
		// This gesture is closed either in AfterStakanDragGOFinger on a failed drag or in
		// AfterStakanVodaAnim after a successful one.
		StartActionHOGCameraGesture();
		
		// Each click adds a fresh DragGOFinger component to stakanNaMeste.
		DragGOFinger df = stakanNaMeste.AddComponent<DragGOFinger>();
		
		df.go = stakanNaMeste.transform;
		df.DragName = "Stakan";
		// Tuning differs per item: Stakan uses offset (-50, 30) with jumpFactor 0.2, Kusachka
		// (-100, 50) with 0.2, and Britva (-80, 20) with 0.11.
		df.relateDist = new Vector2(-50, 30);
		df.callBack = AfterStakanDragGOFinger;
		
		df.jumpFactor = 0.2f;
		// Without objectZTarget, transformZValue is left at the finger's own value.
		if(objectZTarget != null)
		{
			df.transformZValue = objectZTarget.position.z;
		}
		
		df.StartTransforming();
		
		stakanCollider.SetActive(false);
		stakanDragHandler.SetActive(true);
	}
	/// <summary>
	/// Only the failed-drag path is handled here; a successful drop continues through
	/// DragPredmetAndRemove and ends the gesture in the animation callback.
	/// </summary>
	void AfterStakanDragGOFinger(DragGOFinger me, bool isDragHappend)
	{
		if(!isDragHappend)
		{
			// Because case 0 is still unflagged, this pass shows stakanNaMeste again, re-enables
			// its collider when case 0 is current and hides the drag handler.
			UpdateSceneObjectStates();
			audio.PlayOneShot(stakan_padaet);
			
			EndActionHOGCameraGesture();
		}
	}
	
	#endregion
	#region stakan
	void StartStakanAnim()
	{
		// isCustomOperation stays true until AfterStakanVodaAnim clears it.
		isCustomOperation = true;
		
		stakanNaMeste.SetActive(false);
		// Uses activeCaseIndex rather than 0, so it flags whichever case is current when the drop
		// arrives.
		cases[activeCaseIndex].isActionActive = true;
		
		// The whole hierarchy is set to alpha 0 before it is switched on, so it is not shown at
		// full opacity before the animation starts.
		SetValueRecursively.SetAlpha(stakanVodaAnim.transform, 0.0f, true);
		stakanVodaAnim.gameObject.SetActive(true);
		// The callback is assigned before StartCalculate so the end of the animation is caught.
		stakanVodaAnim.callBack = AfterStakanVodaAnim;
		stakanVodaAnim.StartCalculate();
		
		audio.PlayOneShot(stakan_podnositsya_k_vode);
	}
	void AfterStakanVodaAnim()
	{
		// Now that case 0 is flagged, the following update pass keeps stakanNaMeste and its
		// collider hidden.
		stakanVodaAnim.gameObject.SetActive(false);
		
		textContainer.ActionActivated();
		
		UpdateSceneObjectStates();
		isCustomOperation = false;		
		EndActionHOGCameraGesture();
	}
	#endregion
	#region Case2
	/// <summary>
	/// cvetokAnim follows the case flag: it is visible until the cut is done and hidden afterwards.
	/// </summary>
	void UpdateSceneObjectStatesCase2()
	{
		if(cases[1].isActionActive)
		{
			kusachkaCollider.SetActive(false);
			kusachkaNaMeste.SetActive(false);
			cvetokAnim.gameObject.SetActive(false);
		}
		else
		{
			kusachkaCollider.SetActive(true);
			kusachkaNaMeste.SetActive(true);
			cvetokAnim.gameObject.SetActive(true);
		}
		if(activeCaseIndex != 1)
		{
			kusachkaCollider.SetActive(false);
		}
		
		kusachkaDragHandler.SetActive(false);
	}
	public void ClickKusachka()
	{
		if(!IsAllowOperation()) return;
		StartActionHOGCameraGesture();
		
		DragGOFinger df = kusachkaNaMeste.AddComponent<DragGOFinger>();
		
		df.go = kusachkaNaMeste.transform;
		df.DragName = "Kusachka";
		df.callBack = AfterKusachkaDragGOFinger;
		
		df.jumpFactor = 0.2f;
		df.relateDist = new Vector2(-100, 50);
		if(objectZTarget != null)
		{
			df.transformZValue = objectZTarget.position.z;
		}
		
		df.StartTransforming();
		
		kusachkaCollider.SetActive(false);
		kusachkaDragHandler.SetActive(true);
	}
	void AfterKusachkaDragGOFinger(DragGOFinger me, bool isDragHappend)
	{
		if(!isDragHappend)
		{
			UpdateSceneObjectStates();
			audio.PlayOneShot(sekator_padaet);
			EndActionHOGCameraGesture();
		}
	}
	#endregion
	#region kusachka
	void StartKusachkaAnim()
	{
		isCustomOperation = true;
		
		kusachkaNaMeste.SetActive(false);
		cases[activeCaseIndex].isActionActive = true;
		
		SetValueRecursively.SetAlpha(kusachkaAnim.transform, 0.0f, true);
		kusachkaAnim.gameObject.SetActive(true);
		kusachkaAnim.callBack = AfterKusachkaAnim;
		// AfterKustachkaPodCvetkom fires at step 3 of kusachkaAnim, while callBack fires only at
		// its end.
		kusachkaAnim.SetStepCallBack(3, AfterKustachkaPodCvetkom);
		kusachkaAnim.StartCalculate();
		
		audio.PlayOneShot(sekatorom_srezaem_cvetok);
	}
	
	/// <summary>
	/// The frame animation and cvetokAnim start mid-sequence without callbacks, so completion is
	/// still decided by kusachkaAnim.
	/// </summary>
	void AfterKustachkaPodCvetkom()
	{
		kusachkaFrameAnim.gameObject.SetActive(true);
		kusachkaFrameAnim.StartAnimate();
		
		cvetokAnim.StartCalculate();
	}
	
	void AfterKusachkaAnim()
	{
		kusachkaAnim.gameObject.SetActive(false);
		
		textContainer.ActionActivated();
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
		
	}
	#endregion
	#region Case3
	
	/// <summary>
	/// rubinMebel is shown only once case 2 is done. britvaMebel and rubin are hidden on every
	/// pass, so they appear only while StartBritvaAnim runs.
	/// </summary>
	void UpdateSceneObjectStatesCase3()
	{
		if(cases[2].isActionActive)
		{
			britvaCollider.SetActive(false);
			britvaNaMeste.SetActive(false);
			
			rubinMebel.gameObject.SetActive(true);
		}
		else
		{
			britvaCollider.SetActive(true);
			britvaNaMeste.SetActive(true);
			
			rubinMebel.gameObject.SetActive(false);
		}
		if(activeCaseIndex != 2)
		{
			britvaCollider.SetActive(false);
		}
		
		britvaDragHandler.SetActive(false);
		britvaMebel.gameObject.SetActive(false);
		rubin.SetActive(false);
	}
	public void ClickBritva()
	{
		if(!IsAllowOperation()) return;
		StartActionHOGCameraGesture();
		
		DragGOFinger df = britvaNaMeste.AddComponent<DragGOFinger>();
		
		df.go = britvaNaMeste.transform;
		df.DragName = "Britva";
		df.callBack = AfterBritvaDragGOFinger;
		
		df.jumpFactor = 0.11f;
		df.relateDist = new Vector2(-80, 20);
		
		if(objectZTarget != null)
		{
			df.transformZValue = objectZTarget.position.z;
		}
		
		df.StartTransforming();
		
		britvaCollider.SetActive(false);
		britvaDragHandler.SetActive(true);
	}
	/// <summary>
	/// Unlike the other two items, a failed Britva drag plays no sound.
	/// </summary>
	void AfterBritvaDragGOFinger(DragGOFinger me, bool isDragHappend)
	{
		if(!isDragHappend)
		{
			UpdateSceneObjectStates();
			EndActionHOGCameraGesture();
		}
	}
	#endregion
	#region britva
	/// <summary>
	/// All four animations start at once, and only britva1Anim has a callback. Its end alone
	/// completes the case; the others are not awaited.
	/// </summary>
	void StartBritvaAnim()
	{
		isCustomOperation = true;
		
		cases[activeCaseIndex].isActionActive = true;
		
		britvaNaMeste.SetActive(false);
		
		britvaMebel.gameObject.SetActive(true);
		britvaMebel.StartCalculate();
		
		// rubinMebel stays visible after the case ends, because the Case3 pass shows it once case
		// 2 is flagged.
		SetValueRecursively.SetAlpha(rubinMebel.transform, 0.0f, true);
		rubinMebel.gameObject.SetActive(true);
		rubinMebel.StartCalculate();
		
		SetValueRecursively.SetAlpha(britva1Anim.transform, 0.0f, true);
		britva1Anim.gameObject.SetActive(true);
		britva1Anim.callBack = AfterBritva1Anim;
		britva1Anim.StartCalculate();
		
		SetValueRecursively.SetAlpha(britva2Anim.transform, 0.0f, true);
		britva2Anim.gameObject.SetActive(true);
		britva2Anim.StartCalculate();
		
		audio.PlayOneShot(britvoi_razrezaem_podushku);
	}
	void AfterBritva1Anim()
	{
		textContainer.ActionActivated();
		// This pass hides britvaMebel again and keeps britvaNaMeste and its collider hidden.
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}
	#endregion
}
