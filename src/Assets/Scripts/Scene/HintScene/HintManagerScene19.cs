/*
 * Chooses one hint for scene 19 and starts CreateHints with it. GetHintScene19 picks a name from
 * the HUD's names once the scene allows operations. Five placing hints all go through windowKamin
 * and each fetches its own item's position. GetMolekul and GetKrasniMolekul depend on windowStul
 * and windowBochka, and PutRichag needs only a position. An empty name falls back to a "ww"
 * navigation hint, and the resulting name is looked up in sceneHintPoints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Hint manager scene19.
/// </summary>
public class HintManagerScene19 : HintManager
{
    public Scene19Manager sceneManager;
    public HUDManager hudManager;

    private static Dictionary<string, int> hintCounters;



    /// <summary>
    /// Hints are permitted exactly when the scene manager permits operations.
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
        // A blocked scene returns null and no hint is chosen.
        if (!sceneManager.IsAllowOperation())
            return null;


        string hintName = String.Empty;
        string[] jachCherez1 = hudManager.GetJacheikaPredmetNames();
        hintName = GetHintScene19(jachCherez1);
        int index = -1;
        SceneWindow win = null;
        Vector2 pos = Vector2.zero;

        if (!string.IsNullOrEmpty(hintName))
        {
            switch (hintName)
            {
                case "GetMolekul":
                    // While windowStul is hidden, GetMolekul becomes OpenWindowStul. Once it is
                    // shown, the hint is kept and the window is passed on.
                    if (sceneManager.windowStul.isShow == false)
                    {
                        hintName = "OpenWindowStul";
                    }
                    else
                    {
                        win = sceneManager.windowStul;
                    }
                    break;
                case "PutDrova":
                    // PutDrova, PutKateol, PutSpichki, PutKislota and PutStatuetka all share
                    // windowKamin. While it is hidden, each becomes OpenWindowKamin, so the point
                    // for that name serves all five.
                    if (sceneManager.windowKamin.isShow == false)
                    {
                        hintName = "OpenWindowKamin";
                    }
                    else
                    {
                        win = sceneManager.windowKamin;
                        // Each windowKamin case looks up a different item, and only once the
                        // window is shown. Vector2.zero means the item was not found.
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B19Drova");
                        if (pos == Vector2.zero)
                        {
                            print("Predmet with name P_B19Drova not found");
                        }
                    }
                    break;

                case "PutKateol":
                    if (sceneManager.windowKamin.isShow == false)
                    {
                        hintName = "OpenWindowKamin";
                    }
                    else
                    {
                        win = sceneManager.windowKamin;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B19Kotelok");
                        if (pos == Vector2.zero)
                        {
                            print("Predmet with name P_B19Kotelok not found");
                        }
                    }
                    break;
                case "PutSpichki":
                    if (sceneManager.windowKamin.isShow == false)
                    {
                        hintName = "OpenWindowKamin";
                    }
                    else
                    {
                        win = sceneManager.windowKamin;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B27Spichki");
                        if (pos == Vector2.zero)
                        {
                            print("Predmet with name P_B19Kotelok not found");
                        }
                    }
                    break;
                case "PutKislota":
                    if (sceneManager.windowKamin.isShow == false)
                    {
                        hintName = "OpenWindowKamin";
                    }
                    else
                    {
                        win = sceneManager.windowKamin;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B19Kislota");
                        if (pos == Vector2.zero)
                        {
                            print("Predmet with name P_B19Kislota not found");
                        }
                    }
                    break;
                case "PutStatuetka":
                    if (sceneManager.windowKamin.isShow == false)
                    {
                        hintName = "OpenWindowKamin";
                    }
                    else
                    {
                        win = sceneManager.windowKamin;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B19Statuetki");
                        if (pos == Vector2.zero)
                        {
                            print("Predmet with name P_B19Statuetki not found");
                        }
                    }
                    break;

                case "PutRichag":
                    // PutRichag has no window check: win stays null and only the item position is
                    // used.
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B19Richag");
                    if (pos == Vector2.zero)
                    {
                        print("Predmet with name P_B19Richag not found");
                    }
                    break;

                case "GetKrasniMolekul":
                    // GetKrasniMolekul redirects to OpenWindowBochka until windowBochka is shown.
                    if (sceneManager.windowBochka.isShow == false)
                    {
                        hintName = "OpenWindowBochka";
                    }
                    else
                    {
                        win = sceneManager.windowBochka;
                    }
                    break;
            }
        }
        else
        {
            // Reached with a null or empty hint name. A non-null target j for this scene id
            // becomes "ww" + j.
            string j = GetNavigatePairScene(jachCherez1, this.sceneManager.id);
            print("navigateScene >>ww" + j);
            if (j != null)
            {
                hintName = "ww" + j;
            }
        }


        for (int i = 0; i < sceneHintPoints.Length; i++)
        {
            // The first exact match sets index, and no match leaves it at -1.
            if (sceneHintPoints[i].name == hintName)
            {
                index = i;
                break;
            }
        }

        // Whatever name, index, position and window were settled above go to the coroutine
        // together.
        StartCoroutine(CreateHints(index, hintName, pos, sceneManager, win));

        return null;
    }
}
