/*
 * Runs three drag-and-drop cases in one scene, chosen by activeCaseIndex (0, 1, 2). For each case,
 * a click handler attaches a DragGOFinger with a DragName to an object and swaps the collider for
 * a drag-handler object. DragPredmetAndRemove matches that name and starts the case's completion.
 * Completion sets cases[activeCaseIndex].isActionActive, notifies textContainer, refreshes the
 * layout and ends the camera gesture. UpdateSceneObjectStates shows or hides each case's objects
 * from isActionActive alone. Cases 2 and 3 play RotateMoveStepByStep animations linked by
 * callBack, and isCustomOperation stays true while they run.
 */
using UnityEngine;

public class HOG1Manager:BaseHOGManager
{
        public GameObject spichkiCollider;
        public GameObject spichkaDragHandler;
        public GameObject svechPatuxshaya;
        public GameObject spichka;
        public AudioClip berem_spichku;
        public AudioClip spichkoi_podpalivaem_svechu;
	
		// Case 2 items
        public GameObject porovozCollider;
        public GameObject porovozNaStole;
        public GameObject porovozikDragHandler;
        public AudioClip brosaem_parovozik;
        public AudioClip parovozik_popadaet;
        public RotateMoveStepByStep paravozNeKrasheni;
        public GameObject kraskaMebel;
        public RotateMoveStepByStep krasniParavozAnim;
	
		// Case 3 items
	    public GameObject plaskakubciCollider;
	    public GameObject plaskakubciNaPoly;
	    public GameObject plaskakupciDragHandler;
	    public GameObject gvozdNaDoske;
	    public AudioClip passatiji_padayut;
	    public AudioClip vytyagivaem_gvozdik;
	    public RotateMoveStepByStep plaskakupciAnim;
	    public RotateMoveStepByStep gvozdNaDoskeAnim;
	
	    override protected StateList LoadSceneStates()
	    {
            StateList sl = base.LoadSceneStates();
            return sl;
	    }
	
	
	
	    // Use this for initialization
	    override protected void Start()
	    {
	        base.Start();
	        // The layout is built from each case's isActionActive after the base start-up and
	        // before SceneHideBlack, so it is in place before the black cover is hidden.
	        UpdateSceneObjectStates();
	        SceneHideBlack();
	    }
	
	    override protected void SaveSceneState(StateList sl)
	    {
	        base.SaveSceneState(null);
	    }
	
	    override protected void UpdateSceneObjectStates()
	    {
	        base.UpdateSceneObjectStates();
	
	        // Only the active case's objects are refreshed. An index outside 0..2 gets just the
	        // base refresh.
	        if (activeCaseIndex == 0)
	        {
	            UpdateSceneObjectStatesCase1();
	        }
	        else if (activeCaseIndex == 1)
	        {
	            UpdateSceneObjectStatesCase2();
	        }
	        else if (activeCaseIndex == 2)
	        {
	            UpdateSceneObjectStatesCase3();
	        }
	    }
	
	    /// <summary>
	    /// The three names match the DragName values set in the click handlers. Each one starts
	    /// that case's completion and returns true. Nothing happens and false is returned while
	    /// IsAllowDragPredmet is false. Any other name goes to the base.
	    /// </summary>
	    override public bool DragPredmetAndRemove(string name)
	    {
	        if (!IsAllowDragPredmet())
	        {
	            return false;
	        }
	
	        if (name == "Spichka")
	        {
	            StartSpickaAnim();
	            return true;
	        }
	        else if (name == "Paravozik")
	        {
	            StartParavozAnim();
	            return true;
	        }
	        else if (name == "Plaskakupci")
	        {
	            StartPlaskakupciAnim();
	            return true;
	        }
	
	        return base.DragPredmetAndRemove(name);
	    }
	
	
	    #region Case1
	
	    private void UpdateSceneObjectStatesCase1()
	    {
	        if (cases[activeCaseIndex].isActionActive)
	        {
	            spichkiCollider.SetActive(false);
	            svechPatuxshaya.SetActive(false);
	        }
	        else
	        {
	            spichkiCollider.SetActive(true);
	            svechPatuxshaya.SetActive(true);
	        }
	
	        // spichka and its drag handler are hidden on every refresh. porovozNaStole is also
	        // shown here, so the case 2 object stays on the table while case 1 is active.
	        spichka.SetActive(false);
	        spichkaDragHandler.SetActive(false);
	        porovozNaStole.SetActive(true);
	    }
	
	    /// <summary>
	    /// Starts the gesture, attaches a new DragGOFinger to spichka with DragName "Spichka", then
	    /// starts dragging. All three cases use the same offset and jump factor.
	    /// </summary>
	    public void ClickCase1Spichka()
	    {
	        if (!IsAllowOperation())
	            return;
	
	        StartActionHOGCameraGesture();
	
	        spichka.SetActive(true);
	
	        DragGOFinger dr = spichka.AddComponent<DragGOFinger>();
	        dr.go = spichka.transform;
	        dr.DragName = "Spichka";
	        dr.relateDist = new Vector2(-60f, 20f);
	        dr.callBack = AfterSpichkaDragGOFinger;
	        dr.jumpFactor = 0.11f;
	
	        dr.StartTransforming();
	
	        // The collider is hidden so the item cannot be clicked again during the drag.
	        spichkiCollider.SetActive(false);
	        spichkaDragHandler.SetActive(true);
	
	        audio.PlayOneShot(berem_spichku);
	    }
	
	    /// <summary>
	    /// Only the isDragHappend == false case is handled here. The refresh hides spichka and the
	    /// handler and shows the collider again, because isActionActive is still false. The success
	    /// path goes through DragPredmetAndRemove instead.
	    /// </summary>
	    private void AfterSpichkaDragGOFinger(DragGOFinger me, bool isDragHappend)
	    {
	        if (!isDragHappend)
	        {
	            UpdateSceneObjectStates();
	
	            EndActionHOGCameraGesture();
	        }
	    }
	
	    /// <summary>
	    /// Case 1 completes at once with no animation, so isCustomOperation is not touched.
	    /// isActionActive is set before the refresh so that the case 1 layout hides the collider
	    /// and svechPatuxshaya.
	    /// </summary>
	    private void StartSpickaAnim()
	    {
	        audio.PlayOneShot(spichkoi_podpalivaem_svechu);
	
	        cases[activeCaseIndex].isActionActive = true;
	        textContainer.ActionActivated();
	
	        UpdateSceneObjectStates();
	
	        EndActionHOGCameraGesture();
	    }
	
	    #endregion
	
	    #region Case2
	
	    /// <summary>
	    /// Once case 2 is done, the collider and porovozNaStole stay hidden. Both animation objects
	    /// are hidden on every refresh, so a refresh during the animation chain would hide them.
	    /// </summary>
	    private void UpdateSceneObjectStatesCase2()
	    {
	        if (cases[activeCaseIndex].isActionActive)
	        {
	            porovozCollider.SetActive(false);
	            porovozNaStole.SetActive(false);
	        }
	        else
	        {
	            porovozCollider.SetActive(true);
	            porovozNaStole.SetActive(true);
	        }
	
	        porovozikDragHandler.SetActive(false);
	
	        paravozNeKrasheni.gameObject.SetActive(false);
	        krasniParavozAnim.gameObject.SetActive(false);
	    }
	
	    public void ClickCase2Porovoz()
	    {
	        if (!IsAllowOperation())
	            return;
	
	        StartActionHOGCameraGesture();
	
	        // Unlike case 1, the drag moves porovozNaStole itself rather than a separate object.
	        DragGOFinger dr = porovozNaStole.AddComponent<DragGOFinger>();
	        dr.go = porovozNaStole.transform;
	        dr.DragName = "Paravozik";
	        dr.callBack = AfterParavozikDragGOFinger;
	        dr.relateDist = new Vector2(-60f, 20f);
	        dr.jumpFactor = 0.11f;
	
	        dr.StartTransforming();
	
	        porovozCollider.SetActive(false);
	        porovozikDragHandler.SetActive(true);
	    }
	
	    /// <summary>
	    /// On a failed drag, the refresh shows the collider again and hides the handler, and
	    /// parovozik_popadaet plays before the gesture ends.
	    /// </summary>
	    private void AfterParavozikDragGOFinger(DragGOFinger me, bool isDragHappend)
	    {
	        if (!isDragHappend)
	        {
	            UpdateSceneObjectStates();
	
	            audio.PlayOneShot(parovozik_popadaet);
	
	            EndActionHOGCameraGesture();
	        }
	    }
	
	    /// <summary>
	    /// Starts a two-step chain. paravozNeKrasheni runs first, its callback starts
	    /// krasniParavozAnim, and that callback completes the case. isCustomOperation stays true
	    /// until AfterKrasniParavozAnim. kraskaMebel is turned on here and this class never turns
	    /// it off.
	    /// </summary>
	    private void StartParavozAnim()
	    {
	        isCustomOperation = true;
	
	        kraskaMebel.SetActive(true);
	
	        porovozNaStole.gameObject.SetActive(false);
	
	        // Alpha is set to 0 across the whole hierarchy before activation, so the object starts
	        // invisible. In each step, the callback is assigned before StartCalculate.
	        SetValueRecursively.SetAlpha(paravozNeKrasheni.transform, 0f, true);
	        paravozNeKrasheni.gameObject.SetActive(true);
	        paravozNeKrasheni.callBack = AfterParavozNeNakrasheniAnim;
	        paravozNeKrasheni.StartCalculate();
	
	        audio.PlayOneShot(brosaem_parovozik);
	    }
	
	    private void AfterParavozNeNakrasheniAnim()
	    {
	        paravozNeKrasheni.gameObject.SetActive(false);
	
	        krasniParavozAnim.gameObject.SetActive(true);
	        krasniParavozAnim.callBack = AfterKrasniParavozAnim;
	        krasniParavozAnim.StartCalculate();
	    }
	
	    /// <summary>
	    /// isActionActive is set before the refresh so the case 2 layout hides the collider and
	    /// porovozNaStole. isCustomOperation is cleared before the camera gesture ends.
	    /// </summary>
	    private void AfterKrasniParavozAnim()
	    {
	        krasniParavozAnim.gameObject.SetActive(false);
	
	        cases[activeCaseIndex].isActionActive = true;
	        textContainer.ActionActivated();
	
	        UpdateSceneObjectStates();
	
	        isCustomOperation = false;
	
	        EndActionHOGCameraGesture();
	    }
	
	    #endregion
	
	    #region Case3
	
	    /// <summary>
	    /// Once case 3 is done, all three objects are hidden together, including gvozdNaDoske.
	    /// </summary>
	    private void UpdateSceneObjectStatesCase3()
	    {
	        if (cases[activeCaseIndex].isActionActive)
	        {
	            plaskakubciCollider.SetActive(false);
	            plaskakubciNaPoly.SetActive(false);
	            gvozdNaDoske.SetActive(false);
	        }
	        else
	        {
	            plaskakubciCollider.SetActive(true);
	            plaskakubciNaPoly.SetActive(true);
	            gvozdNaDoske.SetActive(true);
	        }
	
	        plaskakupciDragHandler.SetActive(false);
	    }
	
	    public void ClickPlaskakupci()
	    {
	        if (!IsAllowOperation())
	            return;
	
	        StartActionHOGCameraGesture();
	
	        DragGOFinger dr = plaskakubciNaPoly.AddComponent<DragGOFinger>();
	        dr.go = plaskakubciNaPoly.transform;
	        dr.DragName = "Plaskakupci";
	        dr.callBack = AfterPlaskakupciDragGOFinger;
	        dr.relateDist = new Vector2(-60f, 20f);
	        dr.jumpFactor = 0.11f;
	
	        dr.StartTransforming();
	
	        plaskakubciCollider.SetActive(false);
	        plaskakupciDragHandler.SetActive(true);
	    }
	
	    /// <summary>
	    /// A failed drag restores the collider and plays passatiji_padayut.
	    /// </summary>
	    private void AfterPlaskakupciDragGOFinger(DragGOFinger me, bool isDragHappend)
	    {
	        if (!isDragHappend)
	        {
	            UpdateSceneObjectStates();
	
	            audio.PlayOneShot(passatiji_padayut);
	
	            EndActionHOGCameraGesture();
	        }
	    }
	
	    /// <summary>
	    /// gvozdNaDoskeAnim runs alongside plaskakupciAnim but has no callback. Only
	    /// plaskakupciAnim's callback completes the case, so completion timing follows that
	    /// animation alone.
	    /// </summary>
	    private void StartPlaskakupciAnim()
	    {
	        isCustomOperation = true;
	
	        gvozdNaDoskeAnim.StartCalculate();
	
	        plaskakubciNaPoly.gameObject.SetActive(false);
	
	        SetValueRecursively.SetAlpha(plaskakupciAnim.transform, 0f, true);
	        plaskakupciAnim.gameObject.SetActive(true);
	        plaskakupciAnim.callBack = AfterPlakkakupciAnim;
	        plaskakupciAnim.StartCalculate();
	
	        audio.PlayOneShot(vytyagivaem_gvozdik);
	    }
	
	    /// <summary>
	    /// Completes in the same order as case 2. The refresh hides gvozdNaDoske along with the
	    /// other case 3 objects.
	    /// </summary>
	    private void AfterPlakkakupciAnim()
	    {
	        cases[activeCaseIndex].isActionActive = true;
	        textContainer.ActionActivated();
	
	        UpdateSceneObjectStates();
	
	        isCustomOperation = false;
	
	        EndActionHOGCameraGesture();
	    }
	
	    #endregion

}
