/// <summary>
/// HOG4 manager.
/// </summary>
using UnityEngine;

public class HOG4Manager : BaseHOGManager
{
	// Screens objects.
	public GameObject nojCollider;
	/// <summary>
	/// The objects are grouped per case: noj for index 0, lampa for index 1 and venik for index 2.
	/// In this file, each drop sets the case flag at the start of its animation.
	/// </summary>
	public GameObject nojDragHandler;
	public GameObject nojNaMeste;
	public GameObject nojNaMesteMebel;
	public RotateMoveStepByStep noj1Anim;
	public RotateMoveStepByStep noj2Anim;
	public RotateMoveStepByStep tikvaCelaya;
	/// <summary>
	/// tikvaCelaya and tikvaRezanaya are the two alternatives UpdateSceneObjectStatesCase1 shows;
	/// AfterNoj2Anim animates both.
	/// </summary>
	public RotateMoveStepByStep tikvaRezanaya;
	public AudioClip vytyagivaem_s_dereva_noj;
	public AudioClip noj_vstryanet_v_derevo;
	public AudioClip nojom_razrezaem_tykvu;
	public GameObject serdce;
	
	public GameObject lampaCollider;
	public GameObject lampaNaMeste;
	public GameObject lampaNaMesteMebel;
	public GameObject lampaDragHandler;
	public GameObject sovaGlaza;
	public GameObject derevo_svetli;
	public RotateMoveStepByStep lampaVesit;
	public GameObject zasvetLampi;
	public AudioClip svetilnik_padaet;
	/// <summary>
	/// sova is played on the lampa drop, not svetilnik_padaet.
	/// </summary>
	public AudioClip sova;
	
	public GameObject venikCollider;
	public GameObject venikNaMeste;
	public GameObject venikDragHandler;
	public RotateMoveStepByStep pautina;
	public RotateMoveStepByStep venikAnim;
	public GameObject otkrivalka;
	public AudioClip venik_padaet;
	public AudioClip venikom_strushivaem_pautinu;
	
	#region Init functions.
	protected override StateList LoadSceneStates()
	{
		// The base list is returned as is.
		StateList result = base.LoadSceneStates();
		return result;
	}
	
	protected override void Start()
	{
		base.Start();
		// The refresh runs before SceneHideBlack, so the first shown layout matches the case
		// flags.
		UpdateSceneObjectStates();
		SceneHideBlack();
	}
	
	protected override void SaveSceneState(StateList sl)
	{
		// sl is not used; null is passed on.
		base.SaveSceneState(null);
	}
	#endregion
	
	#region Update functions.	
	/// <summary>
	/// Updates the scene object states.
	/// </summary>
	protected override void UpdateSceneObjectStates()
	{
		base.UpdateSceneObjectStates();
        // All three cases are refreshed on every call, each reading its own fixed cases entry.
        UpdateSceneObjectStatesCase1();
		UpdateSceneObjectStatesCase2();
		UpdateSceneObjectStatesCase3();
	}
 
    /// <summary>
    /// Return true, if predmet can be dragged and removed.
    /// </summary>
	/// <param name="name">name of the predmet.</param>
	public override bool DragPredmetAndRemove(string name)
	{
		// When dragging is not allowed, false is returned without checking the name.
		if (!IsAllowDragPredmet()) return false;

		if (name == "Noj")
		{
			StartNojAnim();
			return true;
		}
		else if (name == "Lampa")
		{
			StartLampaAnim();
			return true;
		}
		else if (name == "Venik")
		{
			StartVenikAnim();
			return true;
		}
		
		// Reached only for names other than "Noj", "Lampa" and "Venik".
		return base.DragPredmetAndRemove(name);
	}
	#endregion
	
	#region Case1 functions.
	private void UpdateSceneObjectStatesCase1()
	{
		// The finished layout hides both noj objects and the whole tikva, and shows the cut tikva.
		if (cases[0].isActionActive)
		{
			nojCollider.SetActive(false);
			nojNaMeste.SetActive(false);
			nojNaMesteMebel.SetActive(false);
			tikvaCelaya.gameObject.SetActive(false);
			tikvaRezanaya.gameObject.SetActive(true);
		}
		else
		{
			nojCollider.SetActive(true);
			nojNaMeste.SetActive(true);
			nojNaMesteMebel.SetActive(true);
			tikvaCelaya.gameObject.SetActive(true);
			tikvaRezanaya.gameObject.SetActive(false);
		}
		// The collider is only left on when case 0 is the active one.
		if (activeCaseIndex != 0) nojCollider.SetActive(false);
		nojDragHandler.SetActive(false);
	}
	
	public void ClickNoj()
	{
		if (!IsAllowOperation()) return;
		
		StartActionHOGCameraGesture();
		
		DragGOFinger dgf = nojNaMeste.AddComponent<DragGOFinger>();
		dgf.go = nojNaMeste.transform;
		dgf.DragName = "Noj";
		// The callback used here is AfterKluchDragGOFinger, which plays the noj sound on a plain
		// click.
		dgf.callBack = AfterKluchDragGOFinger;
		dgf.jumpFactor = 0.1f;
		dgf.relateDist = new UnityEngine.Vector2(-110, 30);
		if (objectZTarget != null) dgf.transformZValue = objectZTarget.position.z;
		dgf.StartTransforming();
		
		nojCollider.SetActive(false);
		nojDragHandler.SetActive(true);
		// The pull-out sound plays on every click, before any drag result is known.
		audio.PlayOneShot(vytyagivaem_s_dereva_noj);
	}
 
    /// <summary>
    /// Realization of callback from DragGOFinger component.
    /// This method plays sound and restarts some animation.
    /// </summary>
    /// <param name="me">DragGOFinger component.</param>
    /// <param name="isDragHappend">Return true, if drag happend, and false, 
    /// if user just clicks by mouse upon a draggable object</param>
	private void AfterKluchDragGOFinger(DragGOFinger me, bool isDragHappend)
	{	
		// Handles only a release without a drag: the refresh puts noj back in place, then
		// noj_vstryanet_v_derevo plays and the gesture ends.
		if (!isDragHappend)
		{
			UpdateSceneObjectStates();
			audio.PlayOneShot(noj_vstryanet_v_derevo);
			EndActionHOGCameraGesture();
		}
	}
	
	private void StartNojAnim()
	{
		isCustomOperation = true;
		// The flag is set before the animations start, so any refresh during the sequence already
		// shows the finished layout. textContainer is notified only at the end, in
		// AfterTikvaRezanaya.
		cases[activeCaseIndex].isActionActive = true;
		nojNaMeste.SetActive(false);
		noj1Anim.transform.SetAlpha(0, true);
		noj1Anim.gameObject.SetActive(true);
		noj1Anim.callBack = AfterNoj1Anim;
		noj1Anim.StartCalculate();
		audio.PlayOneShot(nojom_razrezaem_tykvu);
	}
	
	/// <summary>
	/// The first animation hands over to noj2Anim. noj1Anim is hidden here, but the refresh does
	/// not touch either noj animation object.
	/// </summary>
	private void AfterNoj1Anim()
	{
		noj1Anim.gameObject.SetActive(false);
		noj2Anim.transform.SetAlpha(0, true);
		noj2Anim.gameObject.SetActive(true);
		noj2Anim.callBack = AfterNoj2Anim;
		noj2Anim.StartCalculate();
	}
	
	private void AfterNoj2Anim()
	{
		serdce.SetActive(true);
		// tikvaCelaya animates without a callback while tikvaRezanaya fades in from alpha 0; only
		// tikvaRezanaya's callback ends the sequence.
		tikvaCelaya.StartCalculate();
		tikvaRezanaya.transform.SetAlpha(0, true);
		tikvaRezanaya.gameObject.SetActive(true);
		tikvaRezanaya.callBack = AfterTikvaRezanaya;
		tikvaRezanaya.StartCalculate();
	}
	
	private void AfterTikvaRezanaya()
	{
		// No flag is set here because StartNojAnim already set it.
		textContainer.ActionActivated();
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}
	#endregion
	
	#region Case2 functions.
	private void UpdateSceneObjectStatesCase2()
	{
		// The finished layout shows the hanging lampa and both light objects and hides sovaGlaza;
		// the unfinished layout is the reverse.
		if (cases[1].isActionActive)
		{
			lampaCollider.SetActive(false);
			lampaNaMeste.SetActive(false);
			lampaNaMesteMebel.SetActive(false);
			sovaGlaza.SetActive(false);
			lampaVesit.gameObject.SetActive(true);
			zasvetLampi.SetActive(true);
			derevo_svetli.SetActive(true);
		}
		else
		{
			lampaCollider.SetActive(true);
			lampaNaMeste.SetActive(true);
			lampaNaMesteMebel.SetActive(true);
			sovaGlaza.SetActive(true);
			lampaVesit.gameObject.SetActive(false);
			zasvetLampi.SetActive(false);
			derevo_svetli.SetActive(false);
		}
		// With any other active case, the lampa cannot be clicked.
		if (activeCaseIndex != 1) lampaCollider.SetActive(false);
		lampaDragHandler.SetActive(false);
	}
	
	public void ClickLampa()
	{
		if (!IsAllowOperation()) return;
		
		StartActionHOGCameraGesture();
		
		DragGOFinger dgf = lampaNaMeste.AddComponent<DragGOFinger>();
		dgf.go = lampaNaMeste.transform;
		// The offset is set before DragName and the callback; the order of these field assignments
		// has no effect before StartTransforming.
		dgf.relateDist = new UnityEngine.Vector2(-60, 30);
		dgf.DragName = "Lampa";
		dgf.callBack = AfterLampaDragGOFinger;
		dgf.jumpFactor = 0.21f;
		if (objectZTarget != null) dgf.transformZValue = objectZTarget.position.z;
		dgf.StartTransforming();
		
		lampaCollider.SetActive(false);
		lampaDragHandler.SetActive(true);
	}
 
    /// <summary>
    /// Realization of callback from DragGOFinger component.
    /// This method plays sound and restarts some animation.
    /// </summary>
    /// <param name="me">DragGOFinger component.</param>
    /// <param name="isDragHappend">Return true, if drag happend, and false, 
    /// if user just clicks by mouse upon a draggable object</param>
	private void AfterLampaDragGOFinger(DragGOFinger me, bool isDragHappend)
	{	
		// A plain click restores the lampa objects and plays svetilnik_padaet; a real drag is not
		// handled in this method.
		if (!isDragHappend)
		{
			UpdateSceneObjectStates();
			audio.PlayOneShot(svetilnik_padaet);
			EndActionHOGCameraGesture();
		}
	}
	
	private void StartLampaAnim()
	{
		isCustomOperation = true;
		lampaNaMeste.SetActive(false);
		// The flag is set at the start of the drop, as in the noj sequence.
		cases[activeCaseIndex].isActionActive = true;
		lampaVesit.transform.SetAlpha(0, true);
		lampaVesit.gameObject.SetActive(true);
		lampaVesit.callBack = AfterLampaAnim;
		lampaVesit.StartCalculate();
		audio.PlayOneShot(sova);
	}
	
	private void AfterLampaAnim()
	{
		// One-step sequence: the lampaVesit callback goes straight to the closing steps.
		textContainer.ActionActivated();
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}
	#endregion
	
	#region Case3 functions.
	private void UpdateSceneObjectStatesCase3()
	{
		// When done, the venik objects, pautina and otkrivalka are all hidden.
		if (cases[2].isActionActive)
		{
			venikCollider.SetActive(false);
			venikNaMeste.SetActive(false);
			pautina.gameObject.SetActive(false);
			otkrivalka.SetActive(false);
		}
		else
		{
			venikCollider.SetActive(true);
			venikNaMeste.SetActive(true);
			pautina.gameObject.SetActive(true);
			otkrivalka.SetActive(true);
		}
		// The collider is left on only when case 2 is active.
		if (activeCaseIndex != 2) venikCollider.SetActive(false);
		venikDragHandler.SetActive(false);
	}
	
	public void ClickVenik()
	{
		if (!IsAllowOperation()) return;
		
		StartActionHOGCameraGesture();
		
		// DragName "Venik" matches the last check in DragPredmetAndRemove.
		DragGOFinger dgf = venikNaMeste.AddComponent<DragGOFinger>();
		dgf.go = venikNaMeste.transform;
		dgf.DragName = "Venik";
		dgf.callBack = AfterVenikDragGOFinger;
		dgf.jumpFactor = 0.11f;
		dgf.relateDist = new UnityEngine.Vector2(-110, 40);
		if (objectZTarget != null) dgf.transformZValue = objectZTarget.position.z;
		dgf.StartTransforming();
		
		venikCollider.SetActive(false);
		venikDragHandler.SetActive(true);
	}
 
    /// <summary>
    /// Realization of callback from DragGOFinger component.
    /// This method plays sound and restarts some animation.
    /// </summary>
    /// <param name="me">DragGOFinger component.</param>
    /// <param name="isDragHappend">Return true, if drag happend, and false, 
    /// if user just clicks by mouse upon a draggable object</param>
	private void AfterVenikDragGOFinger(DragGOFinger me, bool isDragHappend)
	{	
		// Only a release without a drag is handled: the layout is restored, venik_padaet plays and
		// the gesture ends.
		if (!isDragHappend)
		{
			UpdateSceneObjectStates();
			audio.PlayOneShot(venik_padaet);
			EndActionHOGCameraGesture();
		}
	}
	
	private void StartVenikAnim()
	{
		isCustomOperation = true;
		venikNaMeste.SetActive(false);
		// The flag is set immediately, so the closing refresh hides pautina once the animation
		// ends.
		cases[activeCaseIndex].isActionActive = true;
		venikAnim.transform.SetAlpha(0, true);
		venikAnim.gameObject.SetActive(true);
		venikAnim.callBack = AfterVenikAnim;
		venikAnim.StartCalculate();
		// pautina animates alongside venikAnim, but only venikAnim's callback continues the
		// sequence.
		pautina.StartCalculate();
		audio.PlayOneShot(venikom_strushivaem_pautinu);
	}
	
	private void AfterVenikAnim()
	{
		// venikAnim is hidden here because UpdateSceneObjectStatesCase3 does not touch it.
		venikAnim.gameObject.SetActive(false);
		textContainer.ActionActivated();
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}
	#endregion
}
