/*
 * Tracks whether derjava is still in scene 4_1. The flag is read from GSManager on load, and
 * derjava, derjavaBlik and derjavaCollider are shown or hidden to match it. Clicking derjava gives
 * the HUD item P_B5-1ChastStat3, clears the flag, saves and refreshes. The scene has no windows,
 * so both window checks return false.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene4_1Manager : BaseSceneManager {
    [HideInInspector]
    bool _isDerjavaPresent;
    public GameObject derjava;
    public GameObject derjavaBlik;
    public GameObject derjavaCollider;

    protected override void LoadSceneStates() {
        _isDerjavaPresent = GSManager.Instance.GetScene4DerjavaIsPresent();
    }

    protected override void Start() {
        base.Start();

        UpdateSceneObjectStates();

        SceneHideBlack();
    }

    /// <summary>
    /// Only the taken state is written. While derjava is present nothing is saved, so this class
    /// can move the flag from present to taken but never back.
    /// </summary>
    protected override void SaveSceneStates() {
        if (!_isDerjavaPresent) {
            GSManager.Instance.SetScene4DerjavaVziat();
        }
    }

    /// <summary>
    /// derjava, its blik and its collider are always switched together.
    /// </summary>
    public override void UpdateSceneObjectStates() {
        if (_isDerjavaPresent) {
            derjava.SetActive(true);
            derjavaBlik.SetActive(true);
            derjavaCollider.SetActive(true);
        } else {
            derjavaBlik.SetActive(false);
            derjava.SetActive(false);
            derjavaCollider.SetActive(false);
        }
    }

    protected override void OnDestroy() {
        base.OnDestroy();

        SaveSceneStates();
    }

    /// <summary>
    /// Adds no check of its own to the base result.
    /// </summary>
    public override bool IsAllowOperation() {
        if (!base.IsAllowOperation()) {
            return false;
        }

        return true;
    }

    protected override bool IsThereOpenedWindows() {

        return false;
    }

    public override bool CloseOpenedWindows() {

        return false;
    }

    public override void ClickBackButton() {      
        if (!IsAllowOperation()) {
            return;
        }


        SwitchToScene("ww4");
    }

    public override void ClickBackground() {
        if (!IsAllowOperation()) {
            return;
        }
        CloseOpenedWindows();
        hint.HideAnimated();
    }

    public override void ClickMorf() {

    }

    /// <summary>
    /// The item goes to the HUD before the flag is cleared and saved. The refresh then hides all
    /// three derjava objects.
    /// </summary>
    public void ClickDerjava() {
        if (!IsAllowOperation()) {
            return;
        }

        if ( CloseOpenedWindows() ) {
            return;
        }

        hudManager.AddPredmet("P_B5-1ChastStat3", "obj4_1_kubok");

        _isDerjavaPresent = false;
        SaveSceneStates();
        UpdateSceneObjectStates();        
    }
}
