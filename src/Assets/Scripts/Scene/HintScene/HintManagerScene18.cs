/*
 * Chooses one hint for scene 18 and starts CreateHints with it. After the gate, GetHintScene18
 * picks a name from the HUD's names. Each mapped hint depends on one of four windows
 * (windowSpichka, windowDver1, windowDver2, windowDver3). Hidden windows redirect the hint to an
 * opening point, and shown ones keep the hint and pass the window. Placing hints also fetch an
 * item position. An empty name falls back to a "ww" navigation hint, and the name is then matched
 * against sceneHintPoints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Hint manager scene18.
/// </summary>
public class HintManagerScene18 : HintManager
{
    public Scene18Manager sceneManager;
    public HUDManager hudManager;

    private static Dictionary<string, int> hintCounters;



    /// <summary>
    /// Mirrors the scene manager's permission result.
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
        // Blocked scenes return null before any lookup.
        if (!sceneManager.IsAllowOperation())
            return null;


        string hintName = String.Empty;
        string[] jachCherez1 = hudManager.GetJacheikaPredmetNames();
        hintName = GetHintScene18(jachCherez1);
        int index = -1;
        SceneWindow win = null;
        Vector2 pos = Vector2.zero;

        if (!string.IsNullOrEmpty(hintName))
        {
            switch (hintName)
            {
                case "GetSpichki":
                    // GetSpichki is kept only when windowSpichka is shown. Otherwise the hint
                    // becomes OpenWindowSpichki.
                    if (sceneManager.windowSpichka.isShow == false)
                    {
                        hintName = "OpenWindowSpichki";
                    }
                    else
                    {
                        win = sceneManager.windowSpichka;
                    }
                    break;
                case "PutKamen":
                    // While windowDver3 is hidden, PutKamen redirects to OpenWindowDoor3. Once the
                    // window is shown, P_B18DragKamen's position is fetched as well.
                    if (sceneManager.windowDver3.isShow == false)
                    {
                        hintName = "OpenWindowDoor3";
                    }
                    else
                    {
                        win = sceneManager.windowDver3;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B18DragKamen");
                        if (pos == Vector2.zero)
                        {
                            print("Predmet with name P_B18DragKamen not found");
                        }
                    }
                    break;

                case "PutGilyatina":
                    // PutGilyatina and ClickLezvie both rely on windowDver2 and share the
                    // OpenWindowDoor2 redirect. Only PutGilyatina fetches an item position.
                    if (sceneManager.windowDver2.isShow == false)
                    {
                        hintName = "OpenWindowDoor2";
                    }
                    else
                    {
                        win = sceneManager.windowDver2;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B18Gilyotina");
                        if (pos == Vector2.zero)
                        {
                            print("Predmet with name P_B18Gilyotina not found");
                        }
                    }
                    break;

                case "ClickLezvie":
                    if (sceneManager.windowDver2.isShow == false)
                    {
                        hintName = "OpenWindowDoor2";
                    }
                    else
                    {
                        win = sceneManager.windowDver2;
                    }
                    break;

                case "PutMoneta":
                    // PutMoneta goes through windowDver1 in the same way, adding P_B18Moneta's
                    // position once the window is shown.
                    if (sceneManager.windowDver1.isShow == false)
                    {
                        hintName = "OpenWindowDoor1";
                    }
                    else
                    {
                        win = sceneManager.windowDver1;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B18Moneta");
                        // Vector2.zero from the HUD marks a missing item. It is logged, and zero
                        // is still passed on.
                        if (pos == Vector2.zero)
                        {
                            print("Predmet with name P_B18Moneta not found");
                        }
                    }
                    break;
            }
        }
        else
        {
            // Without a hint name, a non-null navigation target j becomes "ww" + j, such as "17"
            // giving "ww17".
            string j = GetNavigatePairScene(jachCherez1, this.sceneManager.id);
            print("navigateScene >>ww" + j);
            if (j != null)
            {
                hintName = "ww" + j;
            }
        }


        for (int i = 0; i < sceneHintPoints.Length; i++)
        {
            // The linear search stops at the first exact match. If none matches, index stays -1.
            if (sceneHintPoints[i].name == hintName)
            {
                index = i;
                break;
            }
        }

        // The chosen hint is displayed by this coroutine.
        StartCoroutine(CreateHints(index, hintName, pos, sceneManager, win));

        return null;
    }
}
