/// <summary>
/// HOG2 manager.
/// </summary>
using UnityEngine;

public class HOG2Manager : BaseHOGManager
{
    // Screens objects.
    public GameObject kluchCollider;
	/// <summary>
	/// kluchDragHandler is switched on by ClickKluch while kluchNaSkamie is being dragged. Every
	/// UpdateSceneObjectStatesCase1 call switches it off again, which is how a released click
	/// without a drag hides it.
	/// </summary>
	public GameObject kluchDragHandler;
	public GameObject kluchNaSkamie;
	/// <summary>
	/// UpdateSceneObjectStatesCase1 shows exactly one of diplomatOtkrit and diplomatZakrit,
	/// depending on the case flag. AfterKluchAnim starts both animations together, with
	/// diplomatOtkrit faded to alpha 0 first.
	/// </summary>
	public RotateMoveStepByStep diplomatOtkrit;
	public RotateMoveStepByStep diplomatZakrit;
	public AudioClip klyuch_padaet;
	public AudioClip klyuchom_otkryvaem_diplomat;
	/// <summary>
	/// Shown by StartKluchAnim for the drop animation and hidden again in AfterKluchAnim.
	/// </summary>
	public FrameAnimate kluchFrameAnim;
	
	/// <summary>
	/// Enabled by AfterKluchAnim; neither refresh method in this class turns it off.
	/// </summary>
	public GameObject skalka;
	
	/// <summary>
	/// These are the activeCaseIndex 1 counterparts of the kluch objects, driven by ClickAtveorka,
	/// StartAtveorkaAnim and UpdateSceneObjectStatesCase2.
	/// </summary>
	public GameObject atveorkaCollider;
	public GameObject atveorkaNaSkamie;
	public GameObject atveorkaDragHandler;
	public GameObject batareiaKrishka;
	public AudioClip otvertka_padaet;
	public AudioClip batareika;
	/// <summary>
	/// atveorkaAnim and shuripanim start together in StartAtveorkaAnim, but only atveorkaAnim's
	/// callback continues the sequence.
	/// </summary>
	public RotateMoveStepByStep atveorkaAnim;
	public RotateMoveStepByStep shuripanim;
	public GameObject batareia;
	/// <summary>
	/// Played last, after batareia is shown; its callback completes case index 1.
	/// </summary>
	public RotateMoveStepByStep krishkaAnim;
	
	#region Init functions.
	protected override StateList LoadSceneStates()
	{
		// Nothing is added to the base loading; the base list is returned unchanged.
		StateList result = base.LoadSceneStates();
		return result;
	}
	
	protected override void Start()
	{
		base.Start();
		// Object visibility is synced to the case flags after base.Start and before
		// SceneHideBlack.
		UpdateSceneObjectStates();
		SceneHideBlack();
	}
	
	protected override void SaveSceneState(StateList sl)
	{
		// Ignores sl and forwards null to the base implementation.
		base.SaveSceneState(null);
	}
	#endregion
	
	#region Update functions.	
	/// <summary>
	/// Updates the scene object states.
	/// Must be Realized in every superclass
	/// </summary>
	protected override void UpdateSceneObjectStates()
	{
 		base.UpdateSceneObjectStates();
		// Only the active case's objects are refreshed. Index 0 syncs the kluch set and index 1
		// the atveorka set. Any other index leaves both sets as they were after the base call.
		if (activeCaseIndex == 0)
			UpdateSceneObjectStatesCase1();
		else if (activeCaseIndex == 1)
			UpdateSceneObjectStatesCase2();
	}
 
    /// <summary>
    /// Return true, if predmet can be dragged and removed.
    /// </summary>
	/// <param name="name">name of the predmet.</param>
	public override bool DragPredmetAndRemove(string name)
	{
		// When dragging is not allowed, the method returns false before either the local names or
		// the base class are checked.
		if (!IsAllowDragPredmet()) return false;

		// A recognised name starts its animation sequence and reports the drop as handled; any
		// other name is passed to the base.
		if (name == "Kluch")
		{
			StartKluchAnim();
			return true;
		}
		if (name == "Atveorka")
		{
			StartAtveorkaAnim();
			return true;
		}
		
		return base.DragPredmetAndRemove(name);
	}
	#endregion
	
	#region Case1 functions.
	private void UpdateSceneObjectStatesCase1()
	{
		// The case flag is the only input. True shows the opened diplomat and hides the kluch
		// objects; false restores the starting layout.
		if (cases[activeCaseIndex].isActionActive)
		{
			kluchCollider.SetActive(false);
			kluchNaSkamie.SetActive(false);
			diplomatOtkrit.gameObject.SetActive(true);
			diplomatZakrit.gameObject.SetActive(false);
		}
		else
		{
			kluchCollider.SetActive(true);
			kluchNaSkamie.SetActive(true);
			diplomatOtkrit.gameObject.SetActive(false);
			diplomatZakrit.gameObject.SetActive(true);
		}
		// Hidden in both branches, so calling this after a cancelled drag also clears the drag
		// visuals.
		kluchDragHandler.SetActive(false);
	}
	
	public void ClickKluch()
	{
		if (!IsAllowOperation()) return;
		
		// The gesture started here is ended either in AfterKluchDragGOFinger, when no drag
		// happened, or at the end of the sequence in AfterDiplomatOtkritAnim.
		StartActionHOGCameraGesture();
		
		// A new DragGOFinger is added on each click. Its DragName "Kluch" is the name
		// DragPredmetAndRemove checks for.
		DragGOFinger dgf = kluchNaSkamie.AddComponent<DragGOFinger>();
		dgf.go = kluchNaSkamie.transform;
		dgf.DragName = "Kluch";
		dgf.callBack = AfterKluchDragGOFinger;
		dgf.jumpFactor = 0.3f;
		dgf.relateDist = new UnityEngine.Vector2(-80, 30);
		// Without objectZTarget, transformZValue is left at the component's own value.
		if (objectZTarget != null) dgf.transformZValue = objectZTarget.position.z;
		dgf.StartTransforming();
		
		// The collider is disabled so the object cannot be clicked again mid-drag.
		kluchCollider.SetActive(false);
		kluchDragHandler.SetActive(true);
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
		// Only a release without a drag is handled here. The refresh restores kluchNaSkamie and
		// the collider and hides the drag handler, then the sound plays and the gesture ends.
		if (!isDragHappend)
		{
			UpdateSceneObjectStates();
			audio.PlayOneShot(klyuch_padaet);
			EndActionHOGCameraGesture();
		}
	}
	
	private void StartKluchAnim()
	{
		// Set for the whole sequence and cleared only in AfterDiplomatOtkritAnim.
		isCustomOperation = true;
		kluchNaSkamie.SetActive(false);
		kluchFrameAnim.gameObject.SetActive(true);
		kluchFrameAnim.callBack = AfterKluchAnim;
		kluchFrameAnim.StartAnimate();
		audio.PlayOneShot(klyuchom_otkryvaem_diplomat);
	}
	
	private void AfterKluchAnim()
	{
		// Second step of the sequence: skalka is revealed and the frame animation is put away.
		// Then diplomatOtkrit fades in from alpha 0 while diplomatZakrit runs its own animation.
		skalka.SetActive(true);
		kluchFrameAnim.gameObject.SetActive(false);
		diplomatOtkrit.transform.SetAlpha(0, true);
		diplomatOtkrit.gameObject.SetActive(true);
		diplomatOtkrit.callBack = AfterDiplomatOtkritAnim;
		diplomatOtkrit.StartCalculate();
		diplomatZakrit.StartCalculate();
	}
	
	private void AfterDiplomatOtkritAnim()
	{
		// The flag is set before UpdateSceneObjectStates so that the refresh shows the finished
		// layout.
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
		// When the flag is true, the atveorka objects and batareiaKrishka are hidden; otherwise
		// they are shown.
		if (cases[activeCaseIndex].isActionActive)
		{
			atveorkaCollider.SetActive(false);
			atveorkaNaSkamie.SetActive(false);
			batareiaKrishka.SetActive(false);
		}
		else
		{
			atveorkaCollider.SetActive(true);
			atveorkaNaSkamie.SetActive(true);
			batareiaKrishka.SetActive(true);
		}
		// Hidden in both branches, like kluchDragHandler in the other case.
		atveorkaDragHandler.SetActive(false);
	}

	public void ClickAtveorka()
	{
		if (!IsAllowOperation()) return;
		
		StartActionHOGCameraGesture();
		
		// DragName "Atveorka" is matched in DragPredmetAndRemove. The jump factor and offset
		// differ from the kluch drag.
		DragGOFinger dgf = atveorkaNaSkamie.AddComponent<DragGOFinger>();
		dgf.go = atveorkaNaSkamie.transform;
		dgf.DragName = "Atveorka";
		dgf.callBack = AfterAtveorkaDragGOFinger;
		dgf.jumpFactor = 0.11f;
		dgf.relateDist = new UnityEngine.Vector2(-130, 40);
		if (objectZTarget != null) dgf.transformZValue = objectZTarget.position.z;
		dgf.StartTransforming();
		
		atveorkaCollider.SetActive(false);
		atveorkaDragHandler.SetActive(true);
	}
 
    private void AfterAtveorkaDragGOFinger(DragGOFinger me, bool isDragHappend)
    {
        // A click without a drag refreshes the scene back to its layout before the drag, plays the
        // sound and ends the gesture.
        if (!isDragHappend)
        {
            UpdateSceneObjectStates();
            audio.PlayOneShot(otvertka_padaet);
			EndActionHOGCameraGesture();
        }
    }
 
    private void StartAtveorkaAnim()
    {
        // The sequence runs atveorkaAnim, then AfterAtveorkaAnim, then krishkaAnim, then
        // AfterKrishkaAnim.
        isCustomOperation = true;
        
        atveorkaNaSkamie.SetActive(false);
        audio.PlayOneShot(batareika);
		atveorkaAnim.transform.SetAlpha(0f, true);
		atveorkaAnim.gameObject.SetActive(true);
		atveorkaAnim.callBack = AfterAtveorkaAnim;
		atveorkaAnim.StartCalculate();
		shuripanim.StartCalculate();
    }
 
    private void AfterAtveorkaAnim()
    {
		// batareia becomes visible before the krishka animation starts; no refresh method here
		// hides it.
		batareia.SetActive(true);
		krishkaAnim.callBack = AfterKrishkaAnim;
		krishkaAnim.StartCalculate();
    }

    private void AfterKrishkaAnim()
    {
        // Same closing steps as AfterDiplomatOtkritAnim: set the flag, notify the text container,
        // refresh, clear isCustomOperation, end the gesture.
        cases[activeCaseIndex].isActionActive = true;
        textContainer.ActionActivated();
        UpdateSceneObjectStates();
        isCustomOperation = false;
		EndActionHOGCameraGesture();
    }
    #endregion
	
    /// <summary>
    /// Casefinisheds this instance.
    /// </summary>
	protected override void CaseFinished()
	{
		base.CaseFinished();
		
		// The extra call is made only when the case that just finished is index 1.
		if (activeCaseIndex == 1) GSManager.Instance.SetHOGCaseActive(3, 1);
	}
}
