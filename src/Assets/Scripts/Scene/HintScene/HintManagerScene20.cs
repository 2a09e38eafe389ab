/*
 * Chooses one hint for scene 20 and starts CreateHints with it. Once the scene allows operations,
 * GetHintScene20 picks a name from the HUD's names. Every mapped hint depends on windowKletka or
 * windowTainik, and the two windowKletka hints also fetch an item's screen position. Hidden
 * windows redirect the hint to their opening point. An empty name falls back to a "ww" navigation
 * hint, which is then looked up in sceneHintPoints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Hint manager scene20.
/// </summary>
public class HintManagerScene20 : HintManager
{
    public Scene20Manager sceneManager;
    public HUDManager hudManager;

    private static Dictionary<string, int> hintCounters;



    /// <summary>
    /// Follows the scene manager's permission check exactly.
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
        // A blocked scene returns null before any hint work.
        if (!sceneManager.IsAllowOperation())
            return null;


        string hintName = String.Empty;
        string[] jachCherez1 = hudManager.GetJacheikaPredmetNames();
        hintName = GetHintScene20(jachCherez1);
        int index = -1;
        SceneWindow win = null;
        Vector2 pos = Vector2.zero;

        if (!string.IsNullOrEmpty(hintName))
        {
            switch (hintName)
            {
                case "PutMoney":
                    // PutMoney and PutVechnoePlamia both need windowKletka shown. Until then, both
                    // become OpenWindowKletka, and afterwards each fetches its own item's
                    // position.
                    if (sceneManager.windowKletka.isShow == false)
                    {
                        hintName = "OpenWindowKletka";
                    }
                    else
                    {
                        win = sceneManager.windowKletka;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B20MeshokDeneg");
                        // Vector2.zero means the item was not found. It is logged, and zero is
                        // still passed on.
                        if (pos == Vector2.zero)
                        {
                            print("Predmet with name P_B20MeshokDeneg not found");
                        }
                    }
                    break;
                case "PutVechnoePlamia":
                    if (sceneManager.windowKletka.isShow == false)
                    {
                        hintName = "OpenWindowKletka";
                    }
                    else
                    {
                        win = sceneManager.windowKletka;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B20VechnoePlamya");
                        if (pos == Vector2.zero)
                        {
                            print("Predmet with name P_B20VechnoePlamya not found");
                        }
                    }
                    break;

                case "GetSvechi":
                    // GetSvechi and GetRuna share windowTainik and redirect to OpenWindowTainik
                    // while it is hidden.
                    if (sceneManager.windowTainik.isShow == false)
                    {
                        hintName = "OpenWindowTainik";
                    }
                    else
                    {
                        win = sceneManager.windowTainik;
                    }
                    break;

                case "GetRuna":
                    if (sceneManager.windowTainik.isShow == false)
                    {
                        hintName = "OpenWindowTainik";
                    }
                    else
                    {
                        win = sceneManager.windowTainik;
                    }
                    break;
            }
        }
        else
        {
            // With no hint name, a non-null target j becomes "ww" + j, for example "19" giving
            // "ww19".
            string j = GetNavigatePairScene(jachCherez1, this.sceneManager.id);
            print("navigateScene >>ww" + j);
            if (j != null)
            {
                hintName = "ww" + j;
            }
        }


        for (int i = 0; i < sceneHintPoints.Length; i++)
        {
            // The first point with exactly this name sets index. Without one, -1 stays.
            if (sceneHintPoints[i].name == hintName)
            {
                index = i;
                break;
            }
        }

        // The coroutine receives the settled index, name, position, scene manager and window.
        StartCoroutine(CreateHints(index, hintName, pos, sceneManager, win));

        return null;
    }
}
