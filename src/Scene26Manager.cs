/*
 * Restores six saved flags for this scene and derives two more, isReshotkaOtkrito and
 * isDoskiNaReshotke, from scene 29 data in GSManager. It does this only once _isMGDone is true,
 * which can also be set by a finished MG11. UpdateSceneObjectStates maps these flags onto the
 * scene objects. The two child windows, Scene26WindowDver and Scene26WindowOgnetushitel, read the
 * public flags and call back through DverOtkrit, VstavilMolotok, ShlangRezan and VzialShlang to
 * change them. Navigation clicks first close any open window, and only a click made with no window
 * open switches scene.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene26Manager : BaseSceneManager
{
    /// <summary>
    /// Loaded from saved state, and forced to true in LoadSceneStates once GetMG11Done reports
    /// true; nothing here sets it back to false.
    /// </summary>
    private bool _isMGDone;
    // Объекты которые нужно деактивировать, если дверь иформо тамбура или тача или дверь центральная открыта
    public GameObject dveriCentralnieOtkriti;
    public GameObject dveriCentralnieZakriti;
    /// <summary>
    /// Neither flag is saved. Both are read from GSManager only when _isMGDone is true; otherwise
    /// they keep their default false.
    /// </summary>
    private bool isReshotkaOtkrito;
    private bool isDoskiNaReshotke;
    public GameObject reshotka;
    public GameObject doski;
    public GameObject svetCenterDver;
    //--------------------------------


    private bool ratePromtpShowed;

    public Scene26WindowDver windowDver;
    [HideInInspector]
    public bool isDverSkluchomOtkrit;
    public GameObject praviDverOtkrito;
    public GameObject praviDverZakrito;
    public GameObject praviDverSvet1;
    public GameObject praviDverSvet2;

    public Scene26WindowOgnetushitel windowOgnetushitel;
    [HideInInspector]
    public bool isStekloRazbit;
    [HideInInspector]
    public bool isShlangPresent = true;
    [HideInInspector]
    public bool isShlandRazrezon;
    public GameObject ognetushitelCollider;



    protected override void LoadSceneStates()
    {
        StateList state = GSManager.Instance.GetSceneState(id);
        LoadSceneStatesForMorf(state);
        if (state == null)
        {
            isStekloRazbit = false;
            isShlandRazrezon = false;
            isShlangPresent = true;
            isDverSkluchomOtkrit = false;
            _isMGDone = false;
            ratePromtpShowed = false;
        }
        else
        {
            if (!state.TryGetBoolValue("isStekloRazbit", out isStekloRazbit))
            {
                isStekloRazbit = false;
                print("isStekloRazbit state missing");
            }
            if (!state.TryGetBoolValue("isShlangPresent", out isShlangPresent))
            {
                isShlangPresent = true;
                print("isShlangPresent state missing");
            }
            if (!state.TryGetBoolValue("isShlandRazrezon", out isShlandRazrezon))
            {
                isShlandRazrezon = false;
                print("isShlandRazrezon state missing");
            }
            if (!state.TryGetBoolValue("isDverSkluchomOtkrit", out isDverSkluchomOtkrit))
            {
                isDverSkluchomOtkrit = false;
                print("isDverSkluchomOtkrit state missing");
            }
            if (!state.TryGetBoolValue("_isMGDone", out _isMGDone))
            {
                _isMGDone = false;
                print("_isMGDone state missing");
            }
            if (!state.TryGetBoolValue("ratePromtpShowed", out ratePromtpShowed))
            {
                ratePromtpShowed = false;
                print("ratePromtpShowed state missing");
            }
        }
        // Runs after the saved values are read, so an MG11 finished elsewhere overrides a stored
        // false.
        if (!_isMGDone && GSManager.Instance.GetMG11Done())
        {
            _isMGDone = true;
        }
        if (_isMGDone)
        {
            isReshotkaOtkrito = GSManager.Instance.GetScene29ReshotkaOtkrito();
            isDoskiNaReshotke = GSManager.Instance.GetScene29DoskiNaReshotke();
        }
    }
    protected override void Start()
    {
        base.Start();
        UpdateSceneObjectStates();
        SceneHideBlack();
    }

    protected override void SaveSceneStates()
    {
        StateList state = new StateList();
        state.Add("isMorfTaken", isMorfTaken);
        state.Add("isMorfVisible", isMorfVisible);
        state.Add("isStekloRazbit", isStekloRazbit);
        state.Add("isShlangPresent", isShlangPresent);
        state.Add("isShlandRazrezon", isShlandRazrezon);
        state.Add("isDverSkluchomOtkrit", isDverSkluchomOtkrit);
        state.Add("_isMGDone", _isMGDone);
        state.Add("ratePromtpShowed", ratePromtpShowed);
        GSManager.Instance.SetSceneState(id, state);
    }

    public override void UpdateSceneObjectStates()
    {
        base.UpdateSceneObjectStates(); // обновляем морфа и лупу


        if (isShlangPresent)
        {
            ognetushitelCollider.SetActive(true);
        }
        else
        {
            ognetushitelCollider.SetActive(false);
        }


        // While the door is open, this branch leaves reshotka and doski unchanged.
        if (isDverSkluchomOtkrit)
        {
            praviDverOtkrito.SetActive(true);
            praviDverZakrito.SetActive(false);

            praviDverSvet1.SetActive(true);
            praviDverSvet2.SetActive(true);
        }
        else
        {
            praviDverOtkrito.SetActive(false);
            praviDverZakrito.SetActive(true);

            praviDverSvet1.SetActive(false);
            praviDverSvet2.SetActive(false);

            if (isReshotkaOtkrito)
            {
                reshotka.SetActive(false);
            }
            else
            {
                reshotka.SetActive(true);
            }
            if (isDoskiNaReshotke)
            {
                doski.SetActive(true);
            }
            else
            {
                doski.SetActive(false);
            }
        }


        // This block runs last, so when _isMGDone is false it switches reshotka and doski off even
        // if the door branch above enabled them.
        if (_isMGDone)
        {
            dveriCentralnieOtkriti.SetActive(true);
            dveriCentralnieZakriti.SetActive(false);

            svetCenterDver.SetActive(true);
        }
        else
        {
            dveriCentralnieOtkriti.SetActive(false);
            dveriCentralnieZakriti.SetActive(true);

            reshotka.SetActive(false);
            doski.SetActive(false);

            svetCenterDver.SetActive(false);
        }
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        SaveSceneStates();
    }

    public override bool IsAllowOperation()
    {
        if (!base.IsAllowOperation()) return false;

        // если что-либо доолжно отменять возможность действоать, то здесь добавляем флаги
        return true;

    }
    protected override bool IsThereOpenedWindows()
    {
        // Returns false when the base refuses operations or when either window reports
        // isInProcess; otherwise it returns true.
        if (!base.IsAllowOperation()) return false;
        if (windowDver.isInProcess) return false;
        if (windowOgnetushitel.isInProcess) return false;
        return true;
    }

    /// <summary>
    /// Closes at most one window per call, checking windowDver first. Returning true tells the
    /// click handlers to stop there.
    /// </summary>
    public override bool CloseOpenedWindows()
    {
        if (windowDver.isShow)
        {
            HideDverWindow();
            return true;
        }
        if (windowOgnetushitel.isShow)
        {
            HideOgnetushitelWindow();
            return true;
        }
        return false;
    }

    public override void ClickBackButton()
    {
        // тут нельзя закрыть все открытые окна, потому что по крестику мы уходим отсюда
        if (!IsAllowOperation()) return;
        SwitchToScene("ww23");
    }

    public override void ClickBackground()
    {
        base.ClickBackground();
    }

    public override bool DragPredmetAndRemove(string name)
    {

        return base.DragPredmetAndRemove(name);
    }

    public void ClickGoTo27()
    {
        if (!IsAllowOperation()) return;
        // With a window open, the first click only closes it; a second click is needed to switch
        // scene.
        if (CloseOpenedWindows())
        {
            return;
        }
        SwitchToScene("ww27", 150, new Vector2(-150, 0));
    }
    public void ClickGoTo28()
    {
        if (!IsAllowOperation()) return;
        if (CloseOpenedWindows())
        {
            return;
        }
        // Until MG11 is done, this exit leads to MG11 instead of ww28.
        if (_isMGDone)
        {
            SwitchToScene("ww28", 150f, Vector2.zero);
        }
        else
        {
            SwitchToScene("MG11");
        }
    }
    private void RatePromptTrigger()
    {
        if (ratePromtpShowed)
        {
            // the rate promt for this scene invoked once
            return;
        }

        // A missing "dontRate" key reads as 0, which counts as relevant.
        bool isRelevantCondition = PlayerPrefs.GetInt("dontRate", 0) == 0 ? true : false;

        if (!isRelevantCondition)
        {
            // if condition for rate promt not relevant
            return;
        }
        // The flag is saved at once, so later calls return at the first check even after a reload.
        ratePromtpShowed = true;
        SaveSceneStates();
    }

    public void ClickDverWindow()
    {
        if (!IsAllowOperation()) return;
        if (CloseOpenedWindows())
        {
            // если окна были открыты, то закрываем и не открываем новое
            return;
        }
        // Once the door is open, clicking it goes to ww24 instead of showing the window.
        if (isDverSkluchomOtkrit)
        {
            SwitchToScene("ww24", 150, new Vector2(150, 0));
            return;
        }
        windowDver.ShowWindow();
    }
    private void HideDverWindow()
    {
        if (!IsAllowOperation()) return;
        windowDver.HideWindow();
    }
    public void DverOtkrit()
    {
        // Called from Scene26WindowDver.StartKeyAnim and saved immediately.
        isDverSkluchomOtkrit = true;
        SaveSceneStates();
    }

    public void ClickOgnetushitelWindow()
    {
        if (!IsAllowOperation()) return;
        if (CloseOpenedWindows())
        {
            // если окна были открыты, то закрываем и не открываем новое
            return;
        }
        windowOgnetushitel.ShowWindow();
    }

    private void HideOgnetushitelWindow()
    {
        if (!IsAllowOperation()) return;
        windowOgnetushitel.HideWindow();
    }

    public void VstavilMolotok()
    {
        isStekloRazbit = true;
        SaveSceneStates();
    }

    public void ShlangRezan()
    {
        // Only changed in memory here; it reaches storage on the next SaveSceneStates call, for
        // example from VzialShlang or OnDestroy.
        isShlandRazrezon = true;
    }

    public void VzialShlang()
    {
        isShlangPresent = false;
        SaveSceneStates();
        // HideOgnetushitelWindow is passed as the callback to AddPredmet, along with the item
        // names.
        hudManager.AddPredmet("P_B24Shlang", "obj26_shlang",HideOgnetushitelWindow);
    }
}
