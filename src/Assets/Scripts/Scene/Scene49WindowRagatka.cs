/*
 * Shows the scene 49 close-up holding mech, rogatka and a note. Each pickable object is shown with
 * its collider only while its flag on Scene49Manager is true. Clicks call the manager's Vziat
 * methods, which clear the flag, save and hand the item to the HUD, and then the window redraws.
 * No dragged item is accepted here.
 */
using UnityEngine;

public class Scene49WindowRagatka : SceneWindow {
    public Scene49Manager sceneManager;
    public GameObject mech;
    public GameObject mechCollider;
    public GameObject rogatka;
    public GameObject rogatkaCollider;

    public Bumaga bumaga;

    protected override void Start() {
        base.Start();
    }

    protected override void Update() {
        base.Update();
    }

    /// <summary>
    /// Draws from state before the base show. Returns false without showing when the manager
    /// refuses operations.
    /// </summary>
    public override bool ShowWindow() {
        if (!sceneManager.IsAllowOperation()) {
            return false;
        }

        DrawObjectByState();
        base.ShowWindow();

        return true;
    }

    public override bool HideWindow() {
        if (!sceneManager.IsAllowOperation()) {
            return false;
        }

        base.HideWindow();

        if (zakrytieOknaAudio) {
          audio.PlayOneShot(zakrytieOknaAudio);
        }

        return true;
    }

    /// <summary>
    /// Each object and its collider are switched together, so a hidden object cannot be clicked.
    /// </summary>
    public override void DrawObjectByState() {
        target.gameObject.SetActive(true);
        back.SetActive(true);

        if (sceneManager.isMechPresent) {
            mech.SetActive(true);
            mechCollider.SetActive(true);
        } else {
            mech.SetActive(false);
            mechCollider.SetActive(false);
        }

        if (sceneManager.isRogatkaPresent) {
            rogatka.SetActive(true);
            rogatkaCollider.SetActive(true);
        } else {
            rogatka.SetActive(false);
            rogatkaCollider.SetActive(false);
        }

        sceneManager.UpdateSceneObjectStates();
    }

    public override void AfterFadeWindow(bool isFadeStartToEnd) {
        base.AfterFadeWindow(isFadeStartToEnd);

        if (isFadeStartToEnd) {

        } else {
            target.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns false in every case, whether or not dragging is allowed.
    /// </summary>
    public override bool DragPredmetAndRemove(string predmetName) {
        if (!sceneManager.IsAllowDragPredmet()) {
            return false;
        }
 
        return false;
    }

    /// <summary>
    /// Clearing isMechPresent through the manager makes the redraw hide mech and its collider.
    /// </summary>
    public void ClickMech() {
        if (!sceneManager.IsAllowOperation()) {
            return;
        }

        sceneManager.VziatMech();
        DrawObjectByState();
    }

    public void ClickRogatka() {
        if (!sceneManager.IsAllowOperation()) {
            return;
        }

        sceneManager.VziatRogatka();
        DrawObjectByState();
    }

    /// <summary>
    /// Adds journal page 84 and fades in bumaga. No flag is set, so the note can be opened again on
    /// every click.
    /// </summary>
    public void ClickZapiska() {
        if (!sceneManager.IsAllowOperation()) {
            return;
        }

        sceneManager.hudManager.AddJournalPage(84, true);
        bumaga.gameObject.SetActive(true);
        bumaga.ShowFade();
    }
}
