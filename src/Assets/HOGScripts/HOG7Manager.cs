/*
 * Runs a scene with two item puzzles, Maslenka for case 0 and Britva for case 1, using the same
 * click, drag, drop and animate pattern gated by activeCaseIndex. A failed drag calls back with
 * isDragHappend false and rebuilds visibility. A successful drop runs a callback chain. For
 * Maslenka the chain is maslenkaAnim, then zadvilkaRjanaya, then dverOtkrit. For Britva it is
 * britvaAnim, then latka. Each chain must reach its last callback, because only that callback
 * clears isCustomOperation and ends the camera gesture opened in the Click method.
 */
using UnityEngine;

public class HOG7Manager : BaseHOGManager
{
	#region variable declaration
	public GameObject maslenkaCollider;
	public GameObject maslenkaDragHandler;
	public GameObject maslenkaNaMeste;
	public AudioClip maslenka_padaet;
	public AudioClip maslenkoi_kapaem;
	public RotateMoveStepByStep dverOtkrit;
	public RotateMoveStepByStep dverZakrit;
	public GameObject mashinka;
	public RotateMoveStepByStep maslenkaAnim;
	public RotateMoveStepByStep[] kapli;
	public RotateMoveStepByStep zadvilka;
	public RotateMoveStepByStep zadvilkaRjanaya;
	
	
	public GameObject britvaCollider;
	public GameObject britvaNaSmeste;
	public GameObject britvaDragHandler;
	public RotateMoveStepByStep latka;
	public GameObject yaico;
	public AudioClip skalpel_padaet;
	public AudioClip skalpelem_razrezaem_meshok;
	public RotateMoveStepByStep britvaAnim;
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
	
	/// <summary>
	/// Only two cases are read here, cases[0] and cases[1].
	/// </summary>
	protected override void UpdateSceneObjectStates ()
	{
		base.UpdateSceneObjectStates ();
		UpdateSceneObjectStatesCase1();
		UpdateSceneObjectStatesCase2();
	}
	public override bool DragPredmetAndRemove (string name)
	{
		if(!IsAllowDragPredmet()) return false;

		if(name == "Maslenka")
		{
			StartMaslenkaAnim();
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
	#region case1
	/// <summary>
	/// The door pair is swapped by the case flag: dverZakrit and zadvilkaRjanaya show until the
	/// case is done, and dverOtkrit shows afterwards.
	/// </summary>
	void UpdateSceneObjectStatesCase1()
	{
		if(cases[0].isActionActive)
		{
			maslenkaCollider.SetActive(false);
			maslenkaNaMeste.SetActive(false);
			
			
			dverOtkrit.gameObject.SetActive(true);
			dverZakrit.gameObject.SetActive(false);
			zadvilkaRjanaya.gameObject.SetActive(false);
		}
		else
		{
			maslenkaCollider.SetActive(true);
			maslenkaNaMeste.SetActive(true);
			
			dverOtkrit.gameObject.SetActive(false);
			dverZakrit.gameObject.SetActive(true);
			zadvilkaRjanaya.gameObject.SetActive(true);
		}
		if(activeCaseIndex != 0)
		{
			maslenkaCollider.SetActive(false);
		}
		
		// zadvilka is hidden on every pass and is only shown inside AfterMaslenkaAnim.
		zadvilka.gameObject.SetActive(false);
		maslenkaDragHandler.SetActive(false);
	}
	public void ClickMaslenka()
	{
		if(!IsAllowOperation()) return;
		StartActionHOGCameraGesture();
		
		DragGOFinger df = maslenkaNaMeste.AddComponent<DragGOFinger>();
		
		df.go = maslenkaNaMeste.transform;
		df.DragName = "Maslenka";
		df.callBack = AfterMaslenkaDragGOFinger;
		
		df.jumpFactor = 0.3f;
		// jumpFactor 0.3 with offset (-80, 40); the Britva item uses 0.11 with (-100, 50).
		df.relateDist = new Vector2(-80, 40);
		if(objectZTarget != null)
		{
			df.transformZValue = objectZTarget.position.z;
		}
		
		df.StartTransforming();
		
		maslenkaCollider.SetActive(false);
		maslenkaDragHandler.SetActive(true);
	}
	/// <summary>
	/// Only a failed drag is handled here; the success path ends the gesture in
	/// AfterDverOtkritAnim.
	/// </summary>
	void AfterMaslenkaDragGOFinger(DragGOFinger me, bool isDragHappend)
	{
		if(!isDragHappend)
		{
			UpdateSceneObjectStates();
			audio.PlayOneShot(maslenka_padaet);
			EndActionHOGCameraGesture();
		}
	}
	#endregion
	#region maslenka
	void StartMaslenkaAnim()
	{
		isCustomOperation = true;
		
		maslenkaNaMeste.SetActive(false);
		cases[activeCaseIndex].isActionActive = true;
		
		// Every drop in kapli is faded to 0 and started without a callback; an empty array just
		// skips the loop.
		foreach(RotateMoveStepByStep kap in kapli)
		{
			SetValueRecursively.SetAlpha(kap.transform, 0.0f, true);
			kap.gameObject.SetActive(true);
			kap.StartCalculate();
		}
		SetValueRecursively.SetAlpha(maslenkaAnim.transform, 0.0f, true);
		maslenkaAnim.gameObject.SetActive(true);
		// Only maslenkaAnim's callback moves the chain forward.
		maslenkaAnim.callBack = AfterMaslenkaAnim;
		maslenkaAnim.StartCalculate();
		
		audio.PlayOneShot(maslenkoi_kapaem);
	}
	/// <summary>
	/// Second stage: zadvilkaRjanaya's callback drives the next step, and zadvilka plays alongside
	/// it with no callback.
	/// </summary>
	void AfterMaslenkaAnim()
	{
		zadvilkaRjanaya.callBack = AfterZadvilkaAnim;
		zadvilkaRjanaya.StartCalculate();
		
		SetValueRecursively.SetAlpha(zadvilka.transform, 0.0f, true);
		zadvilka.gameObject.SetActive(true);
		zadvilka.StartCalculate();
	}
	void AfterZadvilkaAnim()
	{
		// maslenkaAnim stays visible through the latch stage and is hidden only here.
		maslenkaAnim.gameObject.SetActive(false);
		mashinka.SetActive(true);
		
		SetValueRecursively.SetAlpha(dverOtkrit.transform, 0.0f, true);
		dverOtkrit.gameObject.SetActive(true);
		dverOtkrit.callBack = AfterDverOtkritAnim;
		dverOtkrit.StartCalculate();
		
		// dverZakrit animates at the same time as dverOtkrit fades in from alpha 0.
		dverZakrit.StartCalculate();
	}
	/// <summary>
	/// Final stage: the drops and mashinka are hidden. The update pass, with case 0 now flagged,
	/// then leaves dverOtkrit shown and hides dverZakrit and zadvilkaRjanaya.
	/// </summary>
	void AfterDverOtkritAnim()
	{
		foreach(RotateMoveStepByStep kap in kapli)
		{
			kap.gameObject.SetActive(false);
		}
		
		mashinka.SetActive(false);
		
		textContainer.ActionActivated();
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}
	#endregion
	#region case2
	/// <summary>
	/// latka is visible until case 1 is done; as in case 0, the collider is disabled whenever this
	/// case is not current.
	/// </summary>
	void UpdateSceneObjectStatesCase2()
	{
		if(cases[1].isActionActive)
		{
			britvaCollider.SetActive(false);
			britvaNaSmeste.SetActive(false);
			latka.gameObject.SetActive(false);
			
		}
		else
		{
			britvaCollider.SetActive(true);
			latka.gameObject.SetActive(true);
		}
		if(activeCaseIndex != 1)
		{
			britvaCollider.SetActive(false);
		}
		
		britvaDragHandler.SetActive(false);
	}
	public void ClickBritva()
	{
		if(!IsAllowOperation()) return;
		StartActionHOGCameraGesture();
		
		DragGOFinger df = britvaNaSmeste.AddComponent<DragGOFinger>();
		
		df.go = britvaNaSmeste.transform;
		df.DragName = "Britva";
		df.callBack = AfterBritvaDragGOFinger;
		
		df.jumpFactor = 0.11f;
		df.relateDist = new Vector2(-100, 50);
		
		if(objectZTarget != null)
		{
			df.transformZValue = objectZTarget.position.z;
		}
		
		df.StartTransforming();
		
		britvaCollider.SetActive(false);
		britvaDragHandler.SetActive(true);
	}
	void AfterBritvaDragGOFinger(DragGOFinger me, bool isDragHappend)
	{
		if(!isDragHappend)
		{
			UpdateSceneObjectStates();
			audio.PlayOneShot(skalpel_padaet);
			EndActionHOGCameraGesture();
		}
	}
	#endregion
	#region britva
	/// <summary>
	/// Flags the current case before the animation, so an update pass during it already treats the
	/// case as done.
	/// </summary>
	void StartBritvaAnim()
	{
		isCustomOperation = true;
		
		cases[activeCaseIndex].isActionActive = true;
		
		britvaNaSmeste.SetActive(false);
		
		SetValueRecursively.SetAlpha(britvaAnim.transform, 0.0f, true);
		britvaAnim.gameObject.SetActive(true);
		britvaAnim.callBack = AfterBritvaAnim;
		britvaAnim.StartCalculate();
		
		audio.PlayOneShot(skalpelem_razrezaem_meshok);
	}
	/// <summary>
	/// yaico is shown while latka plays; latka's callback, not britvaAnim's, completes the case.
	/// </summary>
	void AfterBritvaAnim()
	{
		yaico.gameObject.SetActive(true);
		
		latka.callBack = AfterLatkaAnim;
		latka.StartCalculate();
	}
	void AfterLatkaAnim()
	{
		// yaico is hidden again, and the update pass hides latka now that case 1 is flagged.
		yaico.gameObject.SetActive(false);
		
		textContainer.ActionActivated();
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}
	#endregion
}
