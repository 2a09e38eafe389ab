/// <summary>
/// HOG3 manager.
/// </summary>
using UnityEngine;

public class HOG3Manager : BaseHOGManager
{
	// Screens objects.
	public GameObject molotokCollider;
	/// <summary>
	/// The objects are grouped per case: molotok for index 0, tryapka for index 1 and noj for index
	/// 2. Each group has a collider, an in-place object and a drag handler.
	/// </summary>
	public GameObject molotokNameste;
	public GameObject molotokDragHandler;
	public GameObject butilkaCelaya;
	public GameObject butilkaRazbitaya;
	public GameObject korablik;
	public AudioClip molotok_padaet;
	public AudioClip molotkom_razbivaem_butylku;
	public RotateMoveStepByStep molotokAnim;
	/// <summary>
	/// Shown only between StartMolotokAnim and the next refresh.
	/// </summary>
	public GameObject butilkaOtkolki;
	
	public GameObject tryapkaCollider;
	public GameObject tryapkaDragHandler;
	public GameObject tryapkaNaSkamie;
	public GameObject cigra8;
	public RotateMoveStepByStep griaz;
	public RotateMoveStepByStep triapkaanim;
	public AudioClip tryapka_padaet;
	public AudioClip tryapkoi_vytiraem_gryaz;
	
	public GameObject nojCollider;
	public GameObject nojNameste;
	public GameObject nojDragHandler;
	public RotateMoveStepByStep tainikOtkrit;
	public GameObject mebelsTainik;
	public GameObject binokol;
	public AudioClip noj_padaet;
	public AudioClip noj_razrezaet_kartinu;
	public RotateMoveStepByStep nojAnim;
	
	#region Init functions.
	protected override StateList LoadSceneStates()
	{
		// The base list is returned unchanged.
		StateList result = base.LoadSceneStates();
		return result;
	}
	
	protected override void Start()
	{
		base.Start();
		// Objects are synced to the case flags before the scene is revealed.
		UpdateSceneObjectStates();
		SceneHideBlack();
	}
	
	protected override void SaveSceneState(StateList sl)
	{
		// Ignores sl and passes null to the base.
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
		// Unlike a per-index switch, all three cases are refreshed on every call. Each case reads
		// its own fixed cases entry, so finished earlier cases keep their finished layout.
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
		// When dragging is not allowed, false is returned before any name is checked.
		if (!IsAllowDragPredmet()) return false;

		// Each of the three drag names starts its own sequence and returns true; unknown names
		// fall through to the base.
		if (name == "Molotok")
		{
			StartMolotokAnim();
			return true;
		}
		if (name == "Tryapka")
		{
			StartTryapkaAnim();
			return true;
		}
		if (name == "Noj")
		{
			StartNojAnim();
			return true;
		}
		return base.DragPredmetAndRemove(name);
	}
	#endregion
	
	#region Case1 functions.
	private void UpdateSceneObjectStatesCase1()
	{
		// Reads cases[0] directly rather than the active index, so the layout is correct even
		// while another case is active.
		if (cases[0].isActionActive)
		{
			molotokCollider.SetActive(false);
			molotokNameste.SetActive(false);
			butilkaCelaya.SetActive(false);
			butilkaRazbitaya.SetActive(true);
			korablik.SetActive(false);
		}
		else
		{
			molotokCollider.SetActive(true);
			molotokNameste.SetActive(true);
			butilkaCelaya.SetActive(true);
			butilkaRazbitaya.SetActive(false);
			korablik.SetActive(true);
		}
		// Only the active case keeps a clickable collider. For example, with activeCaseIndex 2 and
		// case 0 unfinished, the else branch turns molotokCollider on and this line turns it off
		// again.
		if (activeCaseIndex != 0) molotokCollider.SetActive(false);
		molotokDragHandler.SetActive(false);
		// The fragments are hidden on every refresh; StartMolotokAnim is the only place that shows
		// them.
		butilkaOtkolki.SetActive(false);
	}
	
	public void ClickMolotok()
	{
		// Returns before the gesture starts or a DragGOFinger is added when operations are not
		// allowed.
		if (!IsAllowOperation()) return;
		
		StartActionHOGCameraGesture();
		
		// DragName "Molotok" matches the check in DragPredmetAndRemove.
		DragGOFinger dgf = molotokNameste.AddComponent<DragGOFinger>();
		dgf.go = molotokNameste.transform;
		dgf.DragName = "Molotok";
		dgf.callBack = AfterMolotokDragGOFinger;
		dgf.jumpFactor = 0.11f;
		dgf.relateDist = new UnityEngine.Vector2(-80, 10);
		// transformZValue is only overridden when objectZTarget is set.
		if (objectZTarget != null) dgf.transformZValue = objectZTarget.position.z;
		dgf.StartTransforming();
		
		molotokCollider.SetActive(false);
		molotokDragHandler.SetActive(true);
	}
 
    /// <summary>
    /// Realization of callback from DragGOFinger component.
    /// This method plays sound and restarts some animation.
    /// </summary>
    /// <param name="me">DragGOFinger component.</param>
    /// <param name="isDragHappend">Return true, if drag happend, and false, 
    /// if user just clicks by mouse upon a draggable object</param>
	private void AfterMolotokDragGOFinger(DragGOFinger me, bool isDragHappend)
	{	
		// Nothing happens when a drag did occur. A plain click re-syncs the scene, which restores
		// the molotok and collider and hides the handler, then plays the sound and ends the
		// gesture.
		if (!isDragHappend)
		{
			UpdateSceneObjectStates();
			audio.PlayOneShot(molotok_padaet);
			EndActionHOGCameraGesture();
		}
	}
	
	private void StartMolotokAnim()
	{
		// Stays true until AfterMolotokAnim clears it at the end of the animation.
		isCustomOperation = true;
		molotokNameste.SetActive(false);
		molotokAnim.transform.SetAlpha(0, true);
		molotokAnim.gameObject.SetActive(true);
		molotokAnim.callBack = AfterMolotokAnim;
		molotokAnim.StartCalculate();
		audio.PlayOneShot(molotkom_razbivaem_butylku);
		// The bottle swap happens at the start of the animation. The final layout is applied by
		// the refresh in AfterMolotokAnim, which also hides the fragments again.
		butilkaOtkolki.SetActive(true);
		butilkaCelaya.SetActive(false);
	}
	
	private void AfterMolotokAnim()
	{
		// The flag is set before the refresh so that case 0 switches to its finished layout.
		cases[activeCaseIndex].isActionActive = true;
		textContainer.ActionActivated();
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}
	#endregion
	
	#region Case2 functions.
	private void UpdateSceneObjectStatesCase2()
	{
		// When done, the tryapka objects, cigra8 and the griaz object are all hidden.
		if (cases[1].isActionActive)
		{
			tryapkaCollider.SetActive(false);
			tryapkaNaSkamie.SetActive(false);
			cigra8.SetActive(false);
			griaz.gameObject.SetActive(false);
		}
		else
		{
			tryapkaCollider.SetActive(true);
			tryapkaNaSkamie.SetActive(true);
			cigra8.SetActive(true);
			griaz.gameObject.SetActive(true);
		}
		// Same rule as case 0: the collider is only kept when activeCaseIndex is 1.
		if (activeCaseIndex != 1) tryapkaCollider.SetActive(false);
		tryapkaDragHandler.SetActive(false);
		// Hiding the animation object on every refresh is what removes it after AfterTryapkaAnim,
		// since that callback does not hide it itself.
		triapkaanim.gameObject.SetActive(false);
	}
	
	public void ClickTryapka()
	{
		if (!IsAllowOperation()) return;
		
		StartActionHOGCameraGesture();
		
		// This drag is set up like the molotok drag, but with DragName "Tryapka", jump factor 0.3
		// and its own offset.
		DragGOFinger dgf = tryapkaNaSkamie.AddComponent<DragGOFinger>();
		dgf.go = tryapkaNaSkamie.transform;
		dgf.DragName = "Tryapka";
		dgf.callBack = AfterTryapkaDragGOFinger;
		dgf.jumpFactor = 0.3f;
		dgf.relateDist = new UnityEngine.Vector2(-80, 20);
		if (objectZTarget != null) dgf.transformZValue = objectZTarget.position.z;
		dgf.StartTransforming();
		
		tryapkaCollider.SetActive(false);
		tryapkaDragHandler.SetActive(true);
	}
 
    /// <summary>
    /// Realization of callback from DragGOFinger component.
    /// This method plays sound and restarts some animation.
    /// </summary>
    /// <param name="me">DragGOFinger component.</param>
    /// <param name="isDragHappend">Return true, if drag happend, and false, 
    /// if user just clicks by mouse upon a draggable object</param>
	private void AfterTryapkaDragGOFinger(DragGOFinger me, bool isDragHappend)
	{	
		// Only the no-drag release is handled here; it restores the layout, plays tryapka_padaet
		// and ends the gesture.
		if (!isDragHappend)
		{
			UpdateSceneObjectStates();
			audio.PlayOneShot(tryapka_padaet);
			EndActionHOGCameraGesture();
		}
	}
	
	private void StartTryapkaAnim()
	{
		isCustomOperation = true;
		// tryapkaNaSkamie is already a GameObject, so .gameObject refers to the same object.
		tryapkaNaSkamie.gameObject.SetActive(false);
		triapkaanim.transform.SetAlpha(0, true);
		triapkaanim.gameObject.SetActive(true);
		triapkaanim.callBack = AfterTryapkaAnim;
		triapkaanim.StartCalculate();
		// griaz animates alongside triapkaanim but has no callback. It is hidden by the refresh
		// once the case flag is set.
		griaz.StartCalculate();
		audio.PlayOneShot(tryapkoi_vytiraem_gryaz);
		
	}
	
	private void AfterTryapkaAnim()
	{
		// Ends the sequence: the flag is set, the text container is notified, the scene is
		// refreshed and operations are unlocked.
		cases[activeCaseIndex].isActionActive = true;
		textContainer.ActionActivated();
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}
	#endregion
	
	#region Case3 functions.
	private void UpdateSceneObjectStatesCase3()
	{
		// The finished branch shows the mebelsTainik object and the opened tainik, and leaves
		// binokol as it is.
		if (cases[2].isActionActive)
		{
			nojCollider.SetActive(false);
			nojNameste.SetActive(false);
			mebelsTainik.SetActive(true);
			tainikOtkrit.gameObject.SetActive(true);
		}
		else
		{
			nojCollider.SetActive(true);
			nojNameste.SetActive(true);
			mebelsTainik.SetActive(false);
			tainikOtkrit.gameObject.SetActive(false);
			// binokol is only hidden while the case is unfinished. Once the case is done, it stays
			// visible as AfterNojAnim left it.
			binokol.SetActive(false);
		}
		nojDragHandler.SetActive(false);
		// This runs after the branch, so the collider is off whenever case 2 is not active,
		// whatever its flag.
		if (activeCaseIndex != 2) nojCollider.SetActive(false);
	}
	
	public void ClickNoj()
	{
		if (!IsAllowOperation()) return;
		
		StartActionHOGCameraGesture();
		
		// DragName "Noj" matches the third check in DragPredmetAndRemove.
		DragGOFinger dgf = nojNameste.AddComponent<DragGOFinger>();
		dgf.go = nojNameste.transform;
		dgf.DragName = "Noj";
		dgf.callBack = AfterNojDragGOFinger;
		dgf.relateDist = new UnityEngine.Vector2(-70, 40);
		dgf.jumpFactor = 0.11f;
		if (objectZTarget != null) dgf.transformZValue = objectZTarget.position.z;
		dgf.StartTransforming();
		
		nojCollider.SetActive(false);
		nojDragHandler.SetActive(true);
	}
 
    /// <summary>
    /// Realization of callback from DragGOFinger component.
    /// This method plays sound and restarts some animation.
    /// </summary>
    /// <param name="me">DragGOFinger component.</param>
    /// <param name="isDragHappend">Return true, if drag happend, and false, 
    /// if user just clicks by mouse upon a draggable object</param>
	private void AfterNojDragGOFinger(DragGOFinger me, bool isDragHappend)
	{	
		// A click without a drag restores the noj layout through the refresh, plays noj_padaet and
		// ends the gesture.
		if (!isDragHappend)
		{
			UpdateSceneObjectStates();
			audio.PlayOneShot(noj_padaet);
			EndActionHOGCameraGesture();
		}
	}
	
	private void StartNojAnim()
	{
		isCustomOperation = true;
		nojNameste.SetActive(false);
		// The sound starts together with nojAnim; the sequence then continues in AfterNojAnim and
		// AfterTainikOtkritAnim.
		audio.PlayOneShot(noj_razrezaet_kartinu);
		nojAnim.transform.SetAlpha(0, true);
		nojAnim.gameObject.SetActive(true);
		nojAnim.callBack = AfterNojAnim;
		nojAnim.StartCalculate();
	}
	
	private void AfterNojAnim()
	{
		// binokol and the mebelsTainik object appear before tainikOtkrit fades in from alpha 0.
		binokol.SetActive(true);
		mebelsTainik.SetActive(true);
		tainikOtkrit.transform.SetAlpha(0, true);
		tainikOtkrit.gameObject.SetActive(true);
		tainikOtkrit.callBack = AfterTainikOtkritAnim;
		tainikOtkrit.StartCalculate();
		
	}
	
	private void AfterTainikOtkritAnim()
	{
		// The flag is set only at the end of the two-step sequence, so earlier refreshes still
		// show the unfinished layout.
		cases[activeCaseIndex].isActionActive = true;
		textContainer.ActionActivated();
		UpdateSceneObjectStates();
		isCustomOperation = false;
		EndActionHOGCameraGesture();
	}
	#endregion
}
