/*
 * Chooses one hint for scene 16_2 and starts CreateHints with it. After the gate, GetHintScene16_2
 * picks a name from the HUD's names. Only PutVerevka gets extra data, an item screen position. Any
 * other name passes through unchanged, and an empty result falls back to a "ww" navigation hint
 * located in sceneHintPoints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Hint manager scene16_2.
/// </summary>
public class HintManagerScene16_2 : HintManager
{
    public Scene16_2Manager sceneManager;
    public HUDManager hudManager;

    private static Dictionary<string, int> hintCounters;



    /// <summary>
    /// The result is exactly the scene manager's permission check.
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
        if (!sceneManager.IsAllowOperation())
            return null;


        string hintName = String.Empty;
        string[] jachCherez1 = hudManager.GetJacheikaPredmetNames();
        hintName = GetHintScene16_2(jachCherez1);
        int index = -1;
        SceneWindow win = null;
        Vector2 pos = Vector2.zero;

        if (!string.IsNullOrEmpty(hintName))
        {
            switch (hintName)
            {
                case "PutVerevka":
                    // PutVerevka has no window check: win stays null and only the position of
                    // "P_B16-2Verevka" is fetched. Vector2.zero means the item was not found.
                    pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B16-2Verevka");
                    if (pos == Vector2.zero)
                    {
                        print("Predmet with name P_B01Kluch not found");
                    }
                    break;
            }
        }
        else
        {
            // Only reached when no hint name came back. A non-null target j turns into "ww" + j.
            string j = GetNavigatePairScene(jachCherez1, this.sceneManager.id);
            print("navigateScene >>ww" + j);
            if (j != null)
            {
                hintName = "ww" + j;
            }
        }


        for (int i = 0; i < sceneHintPoints.Length; i++)
        {
            // index keeps -1 when no hint point has this exact name.
            if (sceneHintPoints[i].name == hintName)
            {
                index = i;
                break;
            }
        }

        // The position found for PutVerevka, or Vector2.zero, goes to CreateHints along with the
        // index.
        StartCoroutine(CreateHints(index, hintName, pos, sceneManager, win));

        return null;
    }
}
