/*
 * Chooses and starts a hint for scene 11, where most actions happen inside SceneWindow objects.
 * GetHintScene11 turns the HUD item names into a hint name. Window-bound names become the point
 * that opens the window while it is closed. Otherwise they carry the open window and, for the
 * PutMaska cases, the matching item's HUD position. With no item action, a "ww" point for the
 * scene from GetNavigatePairScene is used. The final name is matched against sceneHintPoints and
 * sent to CreateHints with sceneManager.
 */
using UnityEngine;
using System.Collections;

public class HintManagerScene11 : HintManager {

    #region FIELDS

    /// <summary>
    /// Holds windowGazeta, windowTaynik and windowPodval; their isShow flags decide between hinting
    /// a window's opening and hinting inside it.
    /// </summary>
    public Scene11Manager sceneManager;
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
    /// Has no yield, so it returns null immediately.
    /// </summary>
    public override IEnumerator ShowHint() {
        base.ShowHint();
        
        if(!sceneManager.IsAllowOperation()) return null;

        string nameHint = string.Empty;
        
        string[] names = hudManager.GetJacheikaPredmetNames();
        nameHint = GetHintScene11(names);

        int index = -1;
        // Non-null only when the action's window is already open.
        SceneWindow sceneWindow = null;
        Vector2 pos = Vector2.zero;

        if(!string.IsNullOrEmpty(nameHint)) {
            switch (nameHint)
            {
                case "GetStatoskop":
                    if (!sceneManager.windowGazeta.isShow) nameHint = "OpenWindowGetStatoskop";
                    else { sceneWindow = sceneManager.windowGazeta; }
                    break;
                case "GetStrelka":
                    if (!sceneManager.windowTaynik.isShow) nameHint = "OpenWindowGetStrelka";
                    else { sceneWindow = sceneManager.windowTaynik; }
                    break;
                // The only case here not tied to a window: it always fetches the item position and
                // leaves sceneWindow null.
                case "PutSkalka":
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B11Skalpel");//B11Skalpel
                    if (pos == Vector2.zero) print("Predmet with name " + "P_B11Skalpel" + " not found");
                    break;
                // "GetPincet", the three PutMaska cases, "GoMG13" and "GetShit" all depend on
                // windowPodval. While that window is closed, they all redirect to
                // "OpenWindowPodval".
                case "GetPincet":
                    if (!sceneManager.windowPodval.isShow) nameHint = "OpenWindowPodval";
                    else { sceneWindow = sceneManager.windowPodval; }
                    break;
                case "PutMaska1":
                    if (!sceneManager.windowPodval.isShow) nameHint = "OpenWindowPodval";
                    else { 
                        sceneWindow = sceneManager.windowPodval;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B11Kamushek1");//B11Kamushek1
                        if (pos == Vector2.zero) print("Predmet with name " + "P_B11Kamushek1" + " not found");
                    }
                    break;
                // Example: "PutMaska2" with windowPodval closed becomes "OpenWindowPodval" with
                // pos zero. With the window open, the name stays, the window is passed on, and pos
                // is the P_B11Kameshek2 position.
                case "PutMaska2":
                    if (!sceneManager.windowPodval.isShow) nameHint = "OpenWindowPodval";
                    else { 
                        sceneWindow = sceneManager.windowPodval;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B11Kameshek2");//B11Kameshek2
                        if (pos == Vector2.zero) print("Predmet with name " + "P_B11Kameshek2" + " not found");
                    }
                    break;
                case "PutMaska3":
                    if (!sceneManager.windowPodval.isShow) nameHint = "OpenWindowPodval";
                    else { 
                        sceneWindow = sceneManager.windowPodval;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B11Kameshek3");//B11Kameshek3
                        if (pos == Vector2.zero) print("Predmet with name " + "P_B11Kameshek3" + " not found");
                    }
                    break;
                case "GoMG13":
                    if (!sceneManager.windowPodval.isShow) nameHint = "OpenWindowPodval";
                    else { 
                        sceneWindow = sceneManager.windowPodval;
                    }
                    break;
                case "GetShit":
                    if (!sceneManager.windowPodval.isShow) nameHint = "OpenWindowPodval";
                    else { sceneWindow = sceneManager.windowPodval; }
                    break;
                default:
                    break;
            }
        }
        else {
            // A null navigateScene leaves nameHint empty or null, so index stays -1.
            string navigateScene = GetNavigatePairScene(names, sceneManager.id);
            print("navigateScene >>ww" + navigateScene);
            if(navigateScene != null) nameHint = "ww" + navigateScene;
        }

        // The first exact name match wins; index is -1 if none.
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
