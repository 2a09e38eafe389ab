/*
 * Chooses and starts a hint for scene 0, taking its SceneWindow objects into account.
 * GetHintScene0 turns the HUD item names into a hint name. For window-bound actions with the
 * window closed, the name changes to the point that opens that window. With the window open, the
 * window and, for placements, the item's HUD position are passed along. With no item action, the
 * target becomes "ww" plus the scene returned by GetNavigatePairScene. The name is resolved
 * against sceneHintPoints and passed with sceneManager to CreateHints.
 */
using UnityEngine;
using System.Collections;

public class HintManagerScene0 : HintManager {

    #region FIELDS

    /// <summary>
    /// Provides the operation gate, the id used for GetNavigatePairScene, and the windows whose
    /// isShow flags steer the hint.
    /// </summary>
    public Scene0Manager sceneManager;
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
    /// Runs at once with no yield and returns null.
    /// </summary>
    public override IEnumerator ShowHint() {
        base.ShowHint();
        
        if(!sceneManager.IsAllowOperation()) return null;

        string nameHint = string.Empty;
        if(sceneManager.windowBearSyringe.isShow) {
        }
        
        string[] names = hudManager.GetJacheikaPredmetNames();
        nameHint = GetHintScene0(names);

        int index = -1;
        // Stays null whenever a closed window redirects the hint to its opening point, and in the
        // no-hint branch.
        SceneWindow sceneWindow = null;
        Vector2 pos = Vector2.zero;

        if(!string.IsNullOrEmpty(nameHint)) {
            switch (nameHint)
            {
                // Example: with "Shpric" and windowBearSyringe closed, the hint becomes
                // "ShpricWindow". With the window open, the name is kept and the window is passed
                // on, but no item position is fetched.
                case "Shpric":
                    if(!sceneManager.windowBearSyringe.isShow) nameHint = "ShpricWindow";
                    else sceneWindow = sceneManager.windowBearSyringe;
                    break;
                case "PutPosterUnderDoor":
                    if(!sceneManager.windowUnderDoor.isShow) nameHint = "OpenUnderDoorWindow";
                    else {
                        sceneWindow = sceneManager.windowUnderDoor;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B01Plakat");//B01Plakat
                        if (pos == Vector2.zero) print("Predmet with name " + "P_B01Plakat" + " not found");
                    }
                    break;
                case "PutShpric":
                    if(!sceneManager.windowDoorKey.isShow) nameHint = "OpenDoorKeyWindow";
                    else {
                        sceneWindow = sceneManager.windowDoorKey;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B01Shpric");//B01Shpric
                        if (pos == Vector2.zero) print("Predmet with name " + "P_B01Shpric" + " not found");
                    }
                    break;
                // "MoveKeyPoster", "TakeKey" and "PutPosterUnderDoor" all depend on
                // windowUnderDoor and share the "OpenUnderDoorWindow" point.
                case "MoveKeyPoster":
                    if(!sceneManager.windowUnderDoor.isShow) nameHint = "OpenUnderDoorWindow";
                    else {
                        sceneWindow = sceneManager.windowUnderDoor;
                    }
                    break;
                case "TakeKey":
                    if(!sceneManager.windowUnderDoor.isShow) nameHint = "OpenUnderDoorWindow";
                    else {
                        sceneWindow = sceneManager.windowUnderDoor;
                    }
                    break;
                case "OpenDoor":
                    if(!sceneManager.windowDoorKey.isShow) nameHint = "OpenDoorKeyWindow";
                    else {
                        sceneWindow = sceneManager.windowDoorKey;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B01Kluch");//B01Kluch
                        if (pos == Vector2.zero) print("Predmet with name " + "P_B01Kluch" + " not found");
                    }
                    break;
                default:
                    break;
            }
        }
        else {
            // With no item action, the hint targets a "ww" point for the returned scene. If that
            // scene is null, nameHint keeps its empty or null value, no point matches and index
            // stays -1.
            string navigateScene = GetNavigatePairScene(names, sceneManager.id);
            print("navigateScene >>ww" + navigateScene);
            if(navigateScene != null) nameHint = "ww" + navigateScene;
        }

        // Runs for every branch; the first point with the exact name wins.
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
