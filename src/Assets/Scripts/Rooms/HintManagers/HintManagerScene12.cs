/*
 * Chooses and starts a hint for scene 12. GetHintScene12 gives a hint name, and each named action
 * is tied to windowListok, windowShkaf or windowTort. While the window is closed, the hint targets
 * the point that opens it. Once the window is open, it passes the window and, for
 * "PutShpricZelie", the item's HUD position. Empty hints use a "ww" point for the scene from
 * GetNavigatePairScene, and the result is matched against sceneHintPoints and passed to
 * CreateHints.
 */
using UnityEngine;
using System.Collections;

public class HintManagerScene12 : HintManager {

    #region FIELDS

    public Scene12Manager sceneManager;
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
    /// Returns null at once; the body has no yield.
    /// </summary>
    public override IEnumerator ShowHint() {
        base.ShowHint();
        
        if(!sceneManager.IsAllowOperation()) return null;

        string nameHint = string.Empty;
        
        string[] names = hudManager.GetJacheikaPredmetNames();
        nameHint = GetHintScene12(names);

        int index = -1;
        SceneWindow sceneWindow = null;
        Vector2 pos = Vector2.zero;

        if(!string.IsNullOrEmpty(nameHint)) {
            switch (nameHint)
            {
                // With the window closed, the name becomes the point that opens it. With the
                // window open, the name stays and the window goes to CreateHints.
                case "GetisXaladelnikRuchka":
                    if(!sceneManager.windowListok.isShow) nameHint = "OpenWindowGetisXaladelnikRuchka";
                    else { sceneWindow = sceneManager.windowListok; }
                    break;
                case "GetisMaslo":
                    if(!sceneManager.windowShkaf.isShow) nameHint = "OpenWindowGetisMaslo";
                    else { sceneWindow = sceneManager.windowShkaf; }
                    break;
                // "GetKorica" uses the same window and opening point as "GetisMaslo", so both show
                // "OpenWindowGetisMaslo" while windowShkaf is closed.
                case "GetKorica":
                    if(!sceneManager.windowShkaf.isShow) nameHint = "OpenWindowGetisMaslo";
                    else { sceneWindow = sceneManager.windowShkaf; }
                    break;
                // "GetPerec" and "PutShpricZelie" share windowTort; only the placement also
                // fetches an item position.
                case "GetPerec":
                    if(!sceneManager.windowTort.isShow) nameHint = "OpenWindowTort";
                    else { sceneWindow = sceneManager.windowTort; }
                    break;
                case "PutShpricZelie":
                    if(!sceneManager.windowTort.isShow) nameHint = "OpenWindowTort";
                    else { 
                        sceneWindow = sceneManager.windowTort;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B12ShpricZelye");//B12ShpricZelye
                        if (pos == Vector2.zero) print("Predmet with name " + "P_B12ShpricZelye" + " not found");
                    }
                    break;
                default:
                    break;
            }
        }
        else {
            // A null navigateScene leaves nameHint empty or null, so no point matches and index
            // stays -1.
            string navigateScene = GetNavigatePairScene(names, sceneManager.id);
            print("navigateScene >>ww" + navigateScene);
            if(navigateScene != null) nameHint = "ww" + navigateScene;
        }

        // The first exact match wins; later points with the same name are ignored.
        for(int i = 0; i < sceneHintPoints.Length; i++) {
            if(sceneHintPoints[i].name == nameHint) {
                index = i;
                break;
            }
        }
        StartCoroutine(CreateHints(index, nameHint, pos, sceneManager, sceneWindow));

        return null;
    }

    #endregion METHODS
}
