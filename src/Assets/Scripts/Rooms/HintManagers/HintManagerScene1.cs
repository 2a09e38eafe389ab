/*
 * Chooses and starts a hint for scene 1. For "RazbitSteklo" it either points at the opening of
 * windowDverSteklom or, with that window open, passes the window and the P_B02Kamen item's HUD
 * position. With no item action, it points at a "ww" point for the scene from
 * GetNavigatePairScene. The name is then matched against sceneHintPoints, and CreateHints runs
 * with sceneManager and the window.
 */
using UnityEngine;
using System.Collections;

public class HintManagerScene1 : HintManager {

    #region FIELDS

    public Scene1Manager sceneManager;
    public HUDManager hudManager;

    #endregion FIELDS


    #region CONSTRUCTOR

    #endregion CONSTRUCTOR


    #region METHODS

    public override bool IsAllowOperation() {
        if(!sceneManager.IsAllowOperation()) return false;
        return true;
    }


    /// <summary>
    /// Has no yield and returns null right away.
    /// </summary>
    public override IEnumerator ShowHint() {
        base.ShowHint();
        
        if(!sceneManager.IsAllowOperation()) return null;

        string nameHint = string.Empty;
        
        string[] names = hudManager.GetJacheikaPredmetNames();
        nameHint = GetHintScene1(names);

        int index = -1;
        SceneWindow sceneWindow = null;
        Vector2 pos = Vector2.zero;

        if(!string.IsNullOrEmpty(nameHint)) {
            switch (nameHint)
            {
                case "RazbitSteklo":
                    // With the window closed, the hint targets the point that opens it, with
                    // sceneWindow null and pos zero.
                    if(!sceneManager.windowDverSteklom.isShow) nameHint = "RazbitStekloWindow";
                    else {
                        sceneWindow = sceneManager.windowDverSteklom;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B02Kamen");//B02Kamen
                        if (pos == Vector2.zero) print("Predmet with name " + "P_B02Kamen" + " not found");
                    }
                    break;
                default:
                    break;
            }
        }
        else {
            // A null navigateScene leaves nameHint unchanged, so no point matches and index is -1.
            string navigateScene = GetNavigatePairScene(names, sceneManager.id);
            print("navigateScene >>ww" + navigateScene);
            if(navigateScene != null) nameHint = "ww" + navigateScene;
        }

        // The first exact match wins.
        for(int i = 0; i < sceneHintPoints.Length; i++) {
            if(sceneHintPoints[i].name == nameHint) {
                index = i;
                break;
            }
        }
        StartCoroutine(CreateHints(index, nameHint, pos, sceneManager, sceneWindow));

        return null;
    }



    /// <summary>
    /// Yields a single wait of a fixed ten seconds.
    /// </summary>
    IEnumerator WaitForSecondsA(float seconds) {     
        yield return new WaitForSeconds(10f);     

    }

    #endregion METHODS

}
