/*
 * Keeps scene 49's persistent flags: isMechPresent, isRogatkaPresent, isMasloPresent and
 * isLukOpen. They are loaded from GSManager and written back after each change and again on
 * destroy. UpdateSceneObjectStates maps these flags, plus the HOG flag for scene 49, onto scene
 * objects, and both windows call it after every redraw. IsAllowOperation adds the windows'
 * isInProcess to the base check. Click handlers use it together with CloseOpenedWindows, so a
 * click made while a window is open only closes that window.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene49Manager : BaseSceneManager {
    public GameObject hOGCollider;
    public GameObject hogParticles;
    /// <summary>
    /// Not part of the saved StateList. It is read from GSManager on each load.
    /// </summary>
    bool isHogActive = false;
 
    public Scene49WindowLuk windowLuk;
    public GameObject lukSvet;
    public GameObject lukOpen;
    public GameObject lukClose;

    [HideInInspector]
    public bool isMasloPresent;
    [HideInInspector]
    public bool isLukOpen;

    public Scene49WindowRagatka windowRagatka;
    public GameObject rogatka;
    [HideInInspector]
    public bool isMechPresent = true;
    [HideInInspector]
    public bool isRogatkaPresent = true;

    /// <summary>
    /// With no saved state, all four flags take their defaults: both items present, maslo absent,
    /// luk closed. With saved state, each missing key falls back to the same default and prints a
    /// note, so a partial save still loads.
    /// </summary>
    protected override void LoadSceneStates() {
        StateList states = GSManager.Instance.GetSceneState(id);

        if (states == null) {
            isMechPresent = true;
            isRogatkaPresent = true;
            isMasloPresent = false;
            isLukOpen = false;
        } else {        
            if (!states.TryGetBoolValue("isMechPresent", out isMechPresent)) {
                isMechPresent = true;
                print("isMechPresent state missing");
            }

            if (!states.TryGetBoolValue("isRogatkaPresent", out isRogatkaPresent)) {
                isRogatkaPresent = true;
                print("isRogatkaPresent state missing");
            }

            if (!states.TryGetBoolValue("isMasloPresent", out isMasloPresent)) {
                isMasloPresent = false;
                print("isMasloPresent state missing");
            }
            if (!states.TryGetBoolValue("isLukOpen", out isLukOpen)) {
                isLukOpen = false;
                print("isLukOpen state missing");
            }
        }

        // Read for the fixed number 49 rather than id, and outside both branches, so it is
        // refreshed whether or not saved state exists.
        isHogActive = GSManager.Instance.GetHOGHaseActiveCase(49);
    }

    protected override void Start() {
        base.Start();

        UpdateSceneObjectStates();

        SceneHideBlack();
    }

    /// <summary>
    /// Builds a new StateList holding all four keys on every call.
    /// </summary>
    protected override void SaveSceneStates() {
        StateList states = new StateList();
        states.Add("isMechPresent", isMechPresent);
        states.Add("isRogatkaPresent", isRogatkaPresent);
        states.Add("isMasloPresent", isMasloPresent);
        states.Add("isLukOpen", isLukOpen);

        GSManager.Instance.SetSceneState(id, states);
    }

    /// <summary>
    /// Only isRogatkaPresent, isLukOpen and isHogActive are used here. isMechPresent and
    /// isMasloPresent are read by the windows.
    /// </summary>
    public override void UpdateSceneObjectStates() {
        if (isRogatkaPresent == true) {
            rogatka.SetActive(true);
        } else {
            rogatka.SetActive(false);
        }

        if (isLukOpen == true) {
            lukOpen.SetActive(true);
            lukClose.SetActive(false);
            lukSvet.SetActive(true);
        } else {
            lukOpen.SetActive(false);
            lukClose.SetActive(true);
            lukSvet.SetActive(false);
        }
        
        if (isHogActive == true) {
            hOGCollider.SetActive(true);
            hogParticles.SetActive(true);
        } else {
            hOGCollider.SetActive(false);
            hogParticles.SetActive(false);
        }
    }

    protected override void OnDestroy() {
        base.OnDestroy();

        SaveSceneStates();
    }

    /// <summary>
    /// Refuses while either window reports isInProcess, on top of the base check.
    /// </summary>
    public override bool IsAllowOperation() {
        if (!base.IsAllowOperation()) {
            return false;
        }

        if (windowLuk.isInProcess) {
            return false;
        }

        if (windowRagatka.isInProcess) {
            return false;
        }

        return true;
    }

    protected override bool IsThereOpenedWindows() {
        if (windowLuk.isShow) {
            return true;
        }

        if (windowRagatka.isShow) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Closes at most one window per call, checking windowLuk first. Returning true tells callers
    /// the click was spent on closing.
    /// </summary>
    public override bool CloseOpenedWindows() {
        if (windowLuk.isShow) {
            HideLukWindow();
            return true;
        }

        if (windowRagatka.isShow) {
            HideRagatkaWindow();
            return true;
        }
       
        return false;
    }

    public override void ClickBackButton() {
        if (!IsAllowOperation()) {
            return;
        }
        SwitchToScene("ww48");
    }

    public override void ClickBackground() {
        base.ClickBackground();
    }

    public override void ClickMorf() {
        if (!IsAllowOperation()) {
            return;
        }
    }

    public void ClickHOG() {
        if (!IsAllowOperation()) {
            return;
        }

        SwitchToScene("HOG49");
    }

    /// <summary>
    /// Once isLukOpen is true, the click switches to scene ww50 instead of opening the window.
    /// </summary>
    public void ClickLukWindow() {
        if (!IsAllowOperation()) {
            return;
        }

        if ( CloseOpenedWindows() ) {
            return;
        }

        if (isLukOpen) {

            SwitchToScene("ww50");

        } else {
            windowLuk.ShowWindow();
        }
    }

    void HideLukWindow() {
        if (!IsAllowOperation()) {
            return;
        }
        windowLuk.HideWindow();
    }

    public void MasloNameste() {
        isMasloPresent = true;
        SaveSceneStates();
    }

    public void LukOpen() {
        isLukOpen = true;
        SaveSceneStates();
    }

    public void ClickRagatkaWindow() {
        if (!IsAllowOperation()) {
            return;
        }

        if ( CloseOpenedWindows() ) {
            return;
        }

        windowRagatka.ShowWindow();
    }

    void HideRagatkaWindow() {
        if (!IsAllowOperation()) {
            return;
        }
        windowRagatka.HideWindow();
    }

    /// <summary>
    /// The flag is cleared and saved before the item goes to the HUD. The item name P_B48Lezvie is
    /// the same one Scene48WindowSapog accepts as a drop.
    /// </summary>
    public void VziatMech() {
        isMechPresent = false;
        SaveSceneStates();
        hudManager.AddPredmet("P_B48Lezvie", "obj49_lezvie");
    }

    /// <summary>
    /// Same order as VziatMech, giving P_B48Rogatka.
    /// </summary>
    public void VziatRogatka() {
        isRogatkaPresent = false;
        SaveSceneStates();
        hudManager.AddPredmet("P_B48Rogatka", "obj49_rogatka");
    }
}
