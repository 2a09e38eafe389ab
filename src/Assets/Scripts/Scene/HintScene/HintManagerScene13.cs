/*
 * Chooses one hint for scene 13 and hands it to the CreateHints coroutine. ShowHint first checks
 * the scene manager's IsAllowOperation. It then passes the names from
 * hudManager.GetJacheikaPredmetNames to GetHintScene13. A hint that needs a scene window becomes
 * that window's opening hint while the window is hidden. Once the window is shown, the hint keeps
 * its name and is paired with the window, and placing hints also fetch an item's screen position.
 * With no hint name, a "ww"-prefixed navigation hint is tried, and the final name is matched
 * against sceneHintPoints to get its index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Hint manager scene13.
/// </summary>
public class HintManagerScene13 : HintManager
{
    public Scene13Manager sceneManager;
    public HUDManager hudManager;

    private static Dictionary<string, int> hintCounters;



    /// <summary>
    /// Delegates to the scene manager, so hints are allowed exactly when scene 13 allows
    /// operations.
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
        // Stops before any lookup when the scene blocks operations: the caller gets null and no
        // hint coroutine starts.
        if (!sceneManager.IsAllowOperation())
            return null;


        string hintName = String.Empty;
        // The same array reference feeds GetHintScene13 and the navigation fallback below.
        string[] jachCherez1 = hudManager.GetJacheikaPredmetNames();
        hintName = GetHintScene13(jachCherez1);
        // These defaults reach CreateHints unless a case overrides them: index -1 means no hint
        // point matched, a null window means the hint is not tied to a shown window, and
        // Vector2.zero means no item position.
        int index = -1;
        SceneWindow win = null;
        Vector2 pos = Vector2.zero;

        if (!string.IsNullOrEmpty(hintName))
        {
            switch (hintName)
            {
                case "GetLegushka":
                    // Every window case follows one rule. While the window's isShow is false, the
                    // hint is redirected to the point that opens the window. Only when isShow is
                    // true is the original name kept and the window passed on. Example:
                    // GetLegushka with windowKnigaNaPole hidden becomes OpenWindowLegushka.
                    if (sceneManager.windowKnigaNaPole.isShow == false)
                    {
                        hintName = "OpenWindowLegushka";
                    }
                    else
                    {
                        win = sceneManager.windowKnigaNaPole;
                    }
                    break;
                case "GetKrakadil":
                    if (sceneManager.windowKnigaNaStole.isShow == false)
                    {
                        hintName = "OpenWindowKrakadil";
                    }
                    else
                    {
                        win = sceneManager.windowKnigaNaStole;
                    }
                    break;

                case "GetSlon":
                    if (sceneManager.windowKnigaNaKushetke.isShow == false)
                    {
                        hintName = "OpenWindowSlon";
                    }
                    else
                    {
                        win = sceneManager.windowKnigaNaKushetke;
                    }
                    break;

                case "GetOrex":
                    // GetOrex, PutAmulet and GetKenguru all check windowStatuetka, so while it is
                    // hidden all three lead to the same OpenWindowStatuetka point.
                    if (sceneManager.windowStatuetka.isShow == false)
                    {
                        hintName = "OpenWindowStatuetka";
                    }
                    else
                    {
                        win = sceneManager.windowStatuetka;
                    }
                    break;

                case "PutOgnetushtel":
                    if (sceneManager.windowKamen.isShow == false)
                    {
                        hintName = "OpenWindowKamen";
                    }
                    else
                    {
                        win = sceneManager.windowKamen;
                        // The item position is fetched only after the window is shown, because a
                        // placing hint needs to know where the item sits on screen.
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B13Ognetushitel");
                        // A zero result is treated as "item not found", and the zero position is
                        // still passed on to CreateHints.
                        if (pos == Vector2.zero)
                        {
                            print("Predmet with name P_B13Ognetushitel not found");
                        }
                    }
                    break;
                case "GetDrakon":
                    if (sceneManager.windowKamen.isShow == false)
                    {
                        hintName = "OpenWindowKamen";
                    }
                    else
                    {
                        win = sceneManager.windowKamen;
                    }
                    break;

                case "PutAmulet":
                    if (sceneManager.windowStatuetka.isShow == false)
                    {
                        hintName = "OpenWindowStatuetka";
                    }
                    else
                    {
                        win = sceneManager.windowStatuetka;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B13Medalyon");
                        if (pos == Vector2.zero)
                        {
                            print("Predmet with name P_B13Medalyon not found");
                        }
                    }
                    break;

                case "GetKenguru":
                    if (sceneManager.windowStatuetka.isShow == false)
                    {
                        hintName = "OpenWindowStatuetka";
                    }
                    else
                    {
                        win = sceneManager.windowStatuetka;
                    }
                    break;
            }
        }
        else
        {
            // Reached when GetHintScene13 gives null or empty. The scene's id and the same names
            // pick a navigation target, and a result such as "14" becomes the hint name "ww14".
            string j = GetNavigatePairScene(jachCherez1, this.sceneManager.id);
            // Logs even when j is null, because concatenating null adds nothing to the prefix.
            print("navigateScene >>ww" + j);
            if (j != null)
            {
                hintName = "ww" + j;
            }
        }


        for (int i = 0; i < sceneHintPoints.Length; i++)
        {
            // The first exact, case-sensitive name match wins. If hintName is null or no point has
            // that name, index stays -1.
            if (sceneHintPoints[i].name == hintName)
            {
                index = i;
                break;
            }
        }

        // The hint is shown by this coroutine, started on this component, not by the enumerator
        // that ShowHint returns.
        StartCoroutine(CreateHints(index, hintName, pos, sceneManager, win));

        return null;
    }
}
