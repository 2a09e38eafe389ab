/*
 * Chooses one hint for scene 17 and starts CreateHints with it. GetHintScene17 picks the name from
 * the HUD's names once the scene allows operations. PutLopata only needs an item position.
 * GetMoneti, PutZont and GetRichag are redirected to their window's opening hint until that window
 * is shown. Without a name, a "ww" navigation hint is used, and the final name is looked up in
 * sceneHintPoints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Hint manager scene17.
/// </summary>
public class HintManagerScene17 : HintManager
{
    public Scene17Manager sceneManager;
    public HUDManager hudManager;

    private static Dictionary<string, int> hintCounters;



    /// <summary>
    /// Hints follow the scene manager's IsAllowOperation.
    /// </summary>
    public override bool IsAllowOperation()
    {
        if (!sceneManager.IsAllowOperation())
            return false;
        return true;
    }
    /// <summary>
    /// Shows the hint.
    /// </summary>
    public override IEnumerator ShowHint()
    {
        base.ShowHint();
        // Returns null early, with no coroutine started, when operations are blocked.
        if (!sceneManager.IsAllowOperation())
            return null;


        string hintName = String.Empty;
        string[] jachCherez1 = hudManager.GetJacheikaPredmetNames();
        hintName = GetHintScene17(jachCherez1);
        int index = -1;
        SceneWindow win = null;
        Vector2 pos = Vector2.zero;

        if (!string.IsNullOrEmpty(hintName))
        {
            switch (hintName)
            {
                case "PutLopata":
                    // No window is involved here, so win stays null and only the item's screen
                    // position is looked up. Zero means not found.
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B17Lopata");
                    if (pos == Vector2.zero)
                    {
                        print("Predmet with name P_B17Lopata not found");
                    }
                    break;

                case "GetMoneti":
                    // While windowDengi is hidden, the hint points at OpenWindowDengi. Once it is
                    // shown, GetMoneti is kept and the window is passed on.
                    if (sceneManager.windowDengi.isShow == false)
                    {
                        hintName = "OpenWindowDengi";
                    }
                    else
                    {
                        win = sceneManager.windowDengi;
                    }
                    break;

                case "PutZont":
                    // PutZont and GetRichag share windowReshotka. Only PutZont fetches an item
                    // position, and only once the window is shown.
                    if (sceneManager.windowReshotka.isShow == false)
                    {
                        hintName = "OpenWindowReshotka";
                    }
                    else
                    {
                        win = sceneManager.windowReshotka;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B17Zont");
                        if (pos == Vector2.zero)
                        {
                            print("Predmet with name P_B17Zont not found");
                        }
                    }
                    break;
                case "GetRichag":
                    if (sceneManager.windowReshotka.isShow == false)
                    {
                        hintName = "OpenWindowReshotka";
                    }
                    else
                    {
                        win = sceneManager.windowReshotka;
                    }
                    break;
            }
        }
        else
        {
            // A null or empty hint name leads here. The navigation target j for this scene id
            // becomes "ww" + j when present.
            string j = GetNavigatePairScene(jachCherez1, this.sceneManager.id);
            print("navigateScene >>ww" + j);
            if (j != null)
            {
                hintName = "ww" + j;
            }
        }


        for (int i = 0; i < sceneHintPoints.Length; i++)
        {
            // The first point whose name equals hintName sets index.
            if (sceneHintPoints[i].name == hintName)
            {
                index = i;
                break;
            }
        }

        // A -1 index, null window or zero position reaches the coroutine unchanged.
        StartCoroutine(CreateHints(index, hintName, pos, sceneManager, win));

        return null;
    }
}
