/*
 * Chooses and starts a hint for scene 10. Actions tied to windowChasi or windowKniga point at the
 * opening of the window while it is closed. Otherwise they pass the open window and, for
 * placements, the item's HUD position. "SobratChasi" also shows a text message through
 * sceneManager. Empty hints become a "ww" point for the scene from GetNavigatePairScene, and the
 * final name is matched against sceneHintPoints and handed to CreateHints.
 */
using UnityEngine;
using System.Collections;

public class HintManagerScene10 : HintManager {

    #region FIELDS

    public Scene10Manager sceneManager;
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
        nameHint = GetHintScene10(names);

        int index = -1;
        SceneWindow sceneWindow = null;
        Vector2 pos = Vector2.zero;

        if(!string.IsNullOrEmpty(nameHint)) {
            switch (nameHint)
            {
                // Example: with windowChasi closed, the hint becomes "OpenWindowPutStrelka" with
                // pos zero. With the window open, the name stays and pos is the P_B10Strelka
                // position.
                case "PutStrelka":
                    if(!sceneManager.windowChasi.isShow) nameHint = "OpenWindowPutStrelka";
                    else {
                        sceneWindow = sceneManager.windowChasi;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B10Strelka");//B10Strelka
                        if (pos == Vector2.zero) print("Predmet with name " + "P_B10Strelka" + " not found");
                    }
                    break;
                // "PutKey" and "GetBook" both use windowKniga and share the "OpenWindowKniga"
                // point while it is closed.
                case "PutKey":
                    if(!sceneManager.windowKniga.isShow) nameHint = "OpenWindowKniga";
                    else {
                        sceneWindow = sceneManager.windowKniga;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B10SiniyKluch");//B10Kluch
                        if (pos == Vector2.zero) print("Predmet with name " + "P_B10SiniyKluch" + " not found");
                    }
                    break;
                case "GetBook":
                    if(!sceneManager.windowKniga.isShow) nameHint = "OpenWindowKniga";
                    else {
                        sceneWindow = sceneManager.windowKniga;
                    }
                    break;
                // Shows a text message via sceneManager and still continues. "SobratChasi" is
                // looked up as a point name, and CreateHints runs with no window and pos at zero.
                case "SobratChasi":
                    sceneManager.ShowHint("Perhaps I should set the time to when a meal is being served to gain access to the Dining Hall");
                    break;
                default:
                    break;
            }
        }
        else {
            // A null navigateScene leaves nameHint as it was, so index stays -1.
            string navigateScene = GetNavigatePairScene(names, sceneManager.id);
            print("navigateScene >>ww" + navigateScene);
            if(navigateScene != null) nameHint = "ww" + navigateScene;
        }

        // The first matching point wins; index is -1 otherwise.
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
