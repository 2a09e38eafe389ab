/*
 * Runs another scene with five pop-up windows. It keeps a set of boolean flags in GSManager and
 * turns them into object visibility in UpdateSceneObjectStates. The public Vstavil and Vziat
 * methods each set their flags and save at once; the Vziat ones also add an item to the HUD, some
 * with a callback that closes a window. IsAllowOperation blocks input while any window animates,
 * and CloseOpenedWindows makes a hotspot click that closes a window do nothing else.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene21Manager : BaseSceneManager
{

    public Scene21WindowKniga windowKniga;

    public Scene21WindowKolba windowKolba;
    /// <summary>
    /// Set by VstavilKolby and cleared by VziatFlakonJitkosty.
    /// </summary>
    [HideInInspector]
    public bool isFlakonPresent;
    /// <summary>
    /// Once true, the kolba window collider stays disabled on every refresh.
    /// </summary>
    [HideInInspector]
    public bool isKislotaVzyata;
    public GameObject kolbaWindowCollider;

    public Scene21WindowListok windowListok;

    public GameObject giliotin;
    /// <summary>
    /// The initializer matches the default LoadSceneStates uses when nothing is saved.
    /// </summary>
    [HideInInspector]
    public bool isGiliotinPresent = true;

    public Scene21WindowSeif windowSeif;
    /// <summary>
    /// The four molekul flags work together. While any is false, tainikKrishka shows along with
    /// each placed molekul; once all four are true, the lid and molekul objects are hidden and
    /// kamennayaRoza shows until taken.
    /// </summary>
    [HideInInspector]
    public bool isMolekul1Present;
    [HideInInspector]
    public bool isMolekul2Present;
    [HideInInspector]
    public bool isMolekul3Present;
    [HideInInspector]
    public bool isMolekul4Present;
    public GameObject molekul1;
    public GameObject molekul2;
    public GameObject molekul3;
    public GameObject molekul4;
    public GameObject tainikKrishka;
    [HideInInspector]
    public bool isKamennayaRozaPresent = true;
    public GameObject kamennayaRoza;

    public Scene21WindowZerkalo windowZerkalo;
    [HideInInspector]
    public bool isMonetiPresent = true;
    /// <summary>
    /// Set by VstavilKateolSerebrom; controls jitkostZerkali.
    /// </summary>
    [HideInInspector]
    public bool isZerkaloJitkostPresent;
    /// <summary>
    /// Set together with isZerkaloPresent by VstavilSteklo. After VziatZerkalo clears
    /// isZerkaloPresent, this pair switches the zerkalo collider off.
    /// </summary>
    [HideInInspector]
    public bool isZerkaloSozdano;
    [HideInInspector]
    public bool isZerkaloPresent;
    public GameObject moneti;
    public GameObject jitkostZerkali;
    public GameObject zerkaloCollider;

    // BaseSceneManager
    // ================

    protected override void LoadSceneStates()
    {
        // Each missing key falls back to the same default as the no-save branch and is logged. A
        // new flag needs an entry in both branches and in SaveSceneStates.
        StateList savedSceneStateData = GSManager.Instance.GetSceneState(this.id);

        //morf
        LoadSceneStatesForMorf(savedSceneStateData);

        if (savedSceneStateData == null)
        {
            isGiliotinPresent = true;
            isMolekul1Present = false;
            isMolekul2Present = false;
            isMolekul3Present = false;
            isMolekul4Present = false;
            isKamennayaRozaPresent = true;
            isMonetiPresent = true;
            isZerkaloJitkostPresent = false;
            isZerkaloSozdano = false;
            isZerkaloPresent = false;
            isFlakonPresent = false;
            isKislotaVzyata = false;
        }
        else
        {
            if (!savedSceneStateData.TryGetBoolValue("isGiliotinPresent", out isGiliotinPresent))
            {
                isGiliotinPresent = true;
                print("isGiliotinPresent state missing");
            }

            if (!savedSceneStateData.TryGetBoolValue("isMolekul1Present", out isMolekul1Present))
            {
                isMolekul1Present = false;
                print("isMolekul1Present state missing");
            }
            if (!savedSceneStateData.TryGetBoolValue("isMolekul2Present", out isMolekul2Present))
            {
                isMolekul2Present = false;
                print("isMolekul2Present state missing");
            }
            if (!savedSceneStateData.TryGetBoolValue("isMolekul3Present", out isMolekul3Present))
            {
                isMolekul3Present = false;
                print("isMolekul3Present state missing");
            }
            if (!savedSceneStateData.TryGetBoolValue("isMolekul4Present", out isMolekul4Present))
            {
                isMolekul4Present = false;
                print("isMolekul4Present state missing");
            }

            if (!savedSceneStateData.TryGetBoolValue("isKamennayaRozaPresent", out isKamennayaRozaPresent))
            {
                isKamennayaRozaPresent = true;
                print("isKamennayaRozaPresent state missing");
            }

            if (!savedSceneStateData.TryGetBoolValue("isMonetiPresent", out isMonetiPresent))
            {
                isMonetiPresent = true;
                print("isMonetiPresent state missing");
            }

            if (!savedSceneStateData.TryGetBoolValue("isZerkaloJitkostPresent", out isZerkaloJitkostPresent))
            {
                isZerkaloJitkostPresent = false;
                print("isZerkaloJitkostPresent state missing");
            }

            if (!savedSceneStateData.TryGetBoolValue("isZerkaloSozdano", out isZerkaloSozdano))
            {
                isZerkaloSozdano = false;
                print("isZerkaloSozdano state missing");
            }
            if (!savedSceneStateData.TryGetBoolValue("isZerkaloPresent", out isZerkaloPresent))
            {
                isZerkaloPresent = false;
                print("isZerkaloPresent state missing");
            }

            if (!savedSceneStateData.TryGetBoolValue("isFlakonPresent", out isFlakonPresent))
            {
                isFlakonPresent = false;
                print("isFlakonPresent state missing");
            }

            if (!savedSceneStateData.TryGetBoolValue("isKislotaVzyata", out isKislotaVzyata))
            {
                isKislotaVzyata = false;
                print("isKislotaVzyata state missing");
            }
        }

    }
    /// <summary>
    /// There is no intro video here, so the scene always fades in through SceneHideBlack.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        UpdateSceneObjectStates();

        SceneHideBlack();
    }
    /// <summary>
    /// Journal page 33 is added after the base fade handling.
    /// </summary>
    protected override void AfterSceneFadeBlack()
    {
        base.AfterSceneFadeBlack();
        hudManager.AddJournalPage(33, true);
    }

    /// <summary>
    /// Writes every flag, including the morf pair, under keys that must match LoadSceneStates.
    /// </summary>
    protected override void SaveSceneStates()
    {
        StateList sceneState = new StateList();

        // morf
        sceneState.Add("isMorfTaken", this.isMorfTaken);
        sceneState.Add("isMorfVisible", this.isMorfVisible);

        sceneState.Add("isGiliotinPresent", isGiliotinPresent);

        sceneState.Add("isMolekul1Present", isMolekul1Present);
        sceneState.Add("isMolekul2Present", isMolekul2Present);
        sceneState.Add("isMolekul3Present", isMolekul3Present);
        sceneState.Add("isMolekul4Present", isMolekul4Present);

        sceneState.Add("isKamennayaRozaPresent", isKamennayaRozaPresent);

        sceneState.Add("isMonetiPresent", isMonetiPresent);
        sceneState.Add("isZerkaloJitkostPresent", isZerkaloJitkostPresent);
        sceneState.Add("isZerkaloSozdano", isZerkaloSozdano);
        sceneState.Add("isZerkaloPresent", isZerkaloPresent);

        sceneState.Add("isFlakonPresent", isFlakonPresent);
        sceneState.Add("isKislotaVzyata", isKislotaVzyata);

        GSManager.Instance.SetSceneState(this.id, sceneState);
    }
    /// <summary>
    /// Example: molekul 1, 2 and 4 placed and 3 missing gives a visible lid, hidden kamennayaRoza,
    /// and molekul1, molekul2 and molekul4 shown.
    /// </summary>
    public override void UpdateSceneObjectStates()
    {
        base.UpdateSceneObjectStates();
        if (isGiliotinPresent)
        {
            giliotin.SetActive(true);
        }
        else
        {
            giliotin.SetActive(false);
        }
        if (isMolekul1Present && isMolekul2Present && isMolekul3Present && isMolekul4Present)
        {
            tainikKrishka.SetActive(false);
            if (isKamennayaRozaPresent)
            {
                kamennayaRoza.SetActive(true);
            }
            else
            {
                kamennayaRoza.SetActive(false);
            }
            molekul1.SetActive(false);
            molekul2.SetActive(false);
            molekul3.SetActive(false);
            molekul4.SetActive(false);
        }
        else
        {
            tainikKrishka.SetActive(true);
            kamennayaRoza.SetActive(false);
            if (isMolekul1Present)
            {
                molekul1.SetActive(true);
            }
            else
            {
                molekul1.SetActive(false);
            }
            if (isMolekul2Present)
            {
                molekul2.SetActive(true);
            }
            else
            {
                molekul2.SetActive(false);
            }
            if (isMolekul3Present)
            {
                molekul3.SetActive(true);
            }
            else
            {
                molekul3.SetActive(false);
            }
            if (isMolekul4Present)
            {
                molekul4.SetActive(true);
            }
            else
            {
                molekul4.SetActive(false);
            }
        }
        if (isMonetiPresent)
        {
            moneti.SetActive(true);
        }
        else
        {
            moneti.SetActive(false);
        }
        if (isZerkaloJitkostPresent)
        {
            jitkostZerkali.SetActive(true);
        }
        else
        {
            jitkostZerkali.SetActive(false);
        }
        // The collider is off only after a zerkalo was created and then taken. Before creation,
        // and while it sits in place, it stays clickable.
        if (isZerkaloSozdano && !isZerkaloPresent)
        {
            zerkaloCollider.SetActive(false);
        }
        else
        {
            zerkaloCollider.SetActive(true);
        }
        if (isKislotaVzyata)
        {
            kolbaWindowCollider.SetActive(false);
        }
        else
        {
            kolbaWindowCollider.SetActive(true);
        }
    }
    /// <summary>
    /// Saving on destroy keeps any flag changed since the last save.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        SaveSceneStates();
    }
    /// <summary>
    /// Input is refused while any of the five windows is in the middle of a transition.
    /// </summary>
    public override bool IsAllowOperation()
    {
        if (!base.IsAllowOperation())
        {
            return false;
        }

        if (windowKniga.isInProcess)
        {
            return false;
        }
        if (windowKolba.isInProcess)
        {
            return false;
        }
        if (windowListok.isInProcess)
        {
            return false;
        }
        if (windowSeif.isInProcess)
        {
            return false;
        }
        if (windowZerkalo.isInProcess)
        {
            return false;
        }

        return true;
    }
    protected override bool IsThereOpenedWindows()
    {
        if (windowKniga.isShow)
        {
            return true;
        }
        if (windowKolba.isShow)
        {
            return true;
        }
        if (windowListok.isShow)
        {
            return true;
        }
        if (windowSeif.isShow)
        {
            return true;
        }
        if (windowZerkalo.isShow)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Closes at most one window per call, checking kniga, kolba, listok, seif and zerkalo in that
    /// order.
    /// </summary>
    public override bool CloseOpenedWindows()
    {
        // close if window Open
        if (windowKniga.isShow)
        {
            HideKnigaWindow();
            return true;
        }
        if (windowKolba.isShow)
        {
            HideKolbaWindow();
            return true;
        }
        if (windowListok.isShow)
        {
            HideListokWindow();
            return true;
        }
        if (windowSeif.isShow)
        {
            HideSeifWindow();
            return true;
        }
        if (windowZerkalo.isShow)
        {
            HideZerkaloWindow();
            return true;
        }

        return false;
    }
    public override void ClickBackButton()
    {
        if (!IsAllowOperation())
        {
            return;
        }
        SwitchToScene("ww18");
    }
    public override void ClickBackground()
    {
        base.ClickBackground();
    }
    /// <summary>
    /// This override checks IsAllowDragPredmet before passing the drop to the base.
    /// </summary>
    public override bool DragPredmetAndRemove(string name)
    {
        if (!IsAllowDragPredmet())
        {
            return false;
        }

        return base.DragPredmetAndRemove(name);
    }

    // kniga
    public void ClickKnigaWindow()
    {
        if (!IsAllowOperation())
        {
            return;
        }
        if (CloseOpenedWindows())
        {
            return;
        }
        windowKniga.ShowWindow();

        // Journal pages 34 to 37 are added each time this path reaches the kniga window.
        hudManager.AddJournalPage(new int[] { 34, 35, 36, 37 }, true);
    }
    /// <summary>
    /// Like every hide helper here, this leaves the window open while IsAllowOperation refuses.
    /// </summary>
    private void HideKnigaWindow()
    {
        if (!IsAllowOperation())
        {
            return;
        }

        windowKniga.HideWindow();
    }

    // kolba
    public void ClickKolbaWindow()
    {
        if (!IsAllowOperation())
        {
            return;
        }
        if (CloseOpenedWindows())
        {
            return;
        }
        windowKolba.ShowWindow();
    }
    private void HideKolbaWindow()
    {
        if (!IsAllowOperation())
        {
            return;
        }

        windowKolba.HideWindow();
    }
    public void VstavilKolby()
    {
        isFlakonPresent = true;
        SaveSceneStates();
    }
    /// <summary>
    /// Marks the contents taken and clears the flakon together, then passes HideKolbaWindow so the
    /// window closes after the item is added.
    /// </summary>
    public void VziatFlakonJitkosty()
    {
        isKislotaVzyata = true;
        isFlakonPresent = false;
        SaveSceneStates();
        hudManager.AddPredmet("P_B19Kislota", "obj21_kolba", new PredmetAdder.CallBackMethod(HideKolbaWindow));
    }

    //listok
    public void ClickListokWindow()
    {
        if (!IsAllowOperation())
        {
            return;
        }
        if (CloseOpenedWindows())
        {
            return;
        }
        windowListok.ShowWindow();
    }
    private void HideListokWindow()
    {
        if (!IsAllowOperation())
        {
            return;
        }

        windowListok.HideWindow();
    }

    // Giliotink
    public void VziatGiliotin()
    {
        // No callback is passed, so no window is closed after the item is added.
        isGiliotinPresent = false;
        SaveSceneStates();
        hudManager.AddPredmet("P_B18Gilyotina", "obj21_gilyotina");
    }

    public void ClickSeifWindow()
    {
        if (!IsAllowOperation())
        {
            return;
        }
        if (CloseOpenedWindows())
        {
            return;
        }
        windowSeif.ShowWindow();
    }
    private void HideSeifWindow()
    {
        if (!IsAllowOperation())
        {
            return;
        }

        windowSeif.HideWindow();
    }

    /// <summary>
    /// Each of the four setters records only its own molekul. The lid opens when
    /// UpdateSceneObjectStates next sees all four true, whatever order they were placed in.
    /// </summary>
    public void VstavilMolekul1()
    {
        isMolekul1Present = true;
        SaveSceneStates();
    }
    public void VstavilMolekul2()
    {
        isMolekul2Present = true;
        SaveSceneStates();
    }
    public void VstavilMolekul3()
    {
        isMolekul3Present = true;
        SaveSceneStates();
    }
    public void VstavilMolekul4()
    {
        isMolekul4Present = true;
        SaveSceneStates();
    }
    /// <summary>
    /// Clears and saves the flag before adding the item; no window is closed afterwards.
    /// </summary>
    public void VziatKamennayaRoza()
    {
        isKamennayaRozaPresent = false;
        SaveSceneStates();
        hudManager.AddPredmet("P_B39Roza", "obj21_roza");
    }

    //zerkalo

    public void ClickZerkaloWindow()
    {
        if (!IsAllowOperation())
        {
            return;
        }
        if (CloseOpenedWindows())
        {
            return;
        }
        windowZerkalo.ShowWindow();
    }
    private void HideZerkaloWindow()
    {
        if (!IsAllowOperation())
        {
            return;
        }

        windowZerkalo.HideWindow();
    }

    /// <summary>
    /// Clears and saves the flag before adding the item; no callback is passed.
    /// </summary>
    public void VziatMoneti()
    {
        isMonetiPresent = false;
        SaveSceneStates();
        hudManager.AddPredmet("P_B20Monety","obj21_moneti");
    }
    /// <summary>
    /// Only records the jitkost; UpdateSceneObjectStates shows it on the next refresh.
    /// </summary>
    public void VstavilKateolSerebrom()
    {
        isZerkaloJitkostPresent = true;
        SaveSceneStates();
    }
    /// <summary>
    /// Sets both flags, so the zerkalo counts as created and in place. The pair lets
    /// UpdateSceneObjectStates tell a zerkalo never made from one made and then taken.
    /// </summary>
    public void VstavilSteklo()
    {
        isZerkaloPresent = true;
        isZerkaloSozdano = true;
        SaveSceneStates();
    }
    /// <summary>
    /// isZerkaloSozdano stays true, so the next refresh disables the zerkalo collider. The callback
    /// closes the zerkalo window after the item is added.
    /// </summary>
    public void VziatZerkalo()
    {
        isZerkaloPresent = false;
        SaveSceneStates();
        hudManager.AddPredmet("P_B22Zerkalo","obj21_zerkalo",new PredmetAdder.CallBackMethod(HideZerkaloWindow));
    }
}
