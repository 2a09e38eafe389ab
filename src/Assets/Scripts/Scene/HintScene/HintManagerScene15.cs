/*
 * Chooses one hint for scene 15 and starts CreateHints with it. After the operation gate,
 * GetHintScene15 picks a name from the HUD's names. Placing hints here only look up an item's
 * screen position, while two pickup hints depend on windowXaladilnik being shown. Without a name,
 * a "ww" navigation hint is tried, and the result is located in sceneHintPoints by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Hint manager scene15.
/// </summary>
public class HintManagerScene15 : HintManager
{
    public Scene15Manager sceneManager;
    public HUDManager hudManager;

    private static Dictionary<string, int> hintCounters;



    /// <summary>
    /// Mirrors the scene manager's permission check.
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
        // A blocked scene returns null before any hint is chosen.
        if (!sceneManager.IsAllowOperation())
            return null;


        string hintName = String.Empty;
        string[] jachCherez1 = hudManager.GetJacheikaPredmetNames();
        hintName = GetHintScene15(jachCherez1);
        int index = -1;
        SceneWindow win = null;
        Vector2 pos = Vector2.zero;

        if (!string.IsNullOrEmpty(hintName))
        {
            switch (hintName)
            {
                case "PutXaladilnikRuchka":
                    // This case has no window check: win stays null and only the item position is
                    // fetched. The same holds for PutCake below.
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B15RuchkaHolodilnika");
                    if (pos == Vector2.zero)
                    {
                        print("Predmet with name P_B01Kluch not found");
                    }
                    break;

                case "GetChesnok":
                    // GetChesnok and GetKey both redirect to OpenWindowXaladilnik while
                    // windowXaladilnik is hidden. Once it is shown, they keep their own names and
                    // pass the window.
                    if (sceneManager.windowXaladilnik.isShow == false)
                    {
                        hintName = "OpenWindowXaladilnik";
                    }
                    else
                    {
                        win = sceneManager.windowXaladilnik;
                    }
                    break;

                case "GetKey":
                    if (sceneManager.windowXaladilnik.isShow == false)
                    {
                        hintName = "OpenWindowXaladilnik";
                    }
                    else
                    {
                        win = sceneManager.windowXaladilnik;
                    }
                    break;

                case "PutCake":
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B15Tort");
                    if (pos == Vector2.zero)
                    {
                        print("Predmet with name P_B15Tort not found");
                    }
                    break;
            }
        }
        else
        {
            // A navigation target j found from the scene id becomes the hint "ww" + j. A null
            // target leaves the name as GetHintScene15 gave it.
            string j = GetNavigatePairScene(jachCherez1, this.sceneManager.id);
            print("navigateScene >>ww" + j);
            if (j != null)
            {
                hintName = "ww" + j;
            }
        }


        for (int i = 0; i < sceneHintPoints.Length; i++)
        {
            // The first matching point name sets index. Without a match, index stays -1.
            if (sceneHintPoints[i].name == hintName)
            {
                index = i;
                break;
            }
        }

        // The actual display runs in this coroutine.
        StartCoroutine(CreateHints(index, hintName, pos, sceneManager, win));

        return null;
    }
}
