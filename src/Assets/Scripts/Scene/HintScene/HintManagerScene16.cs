/*
 * Chooses one hint for scene 16 and starts CreateHints with it. No hint name is remapped: a name
 * from GetHintScene16 goes straight to the point search, with a null window and a zero position.
 * Without a name, a "ww"-prefixed navigation hint is tried.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Hint manager scene16.
/// </summary>
public class HintManagerScene16 : HintManager
{
    public Scene16Manager sceneManager;
    public HUDManager hudManager;


    /// <summary>
    /// Returns the scene manager's own permission result.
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
        hintName = GetHintScene16(jachCherez1);
        int index = -1;
        SceneWindow win = null;
        Vector2 pos = Vector2.zero;

        // With a non-empty name, hintName, win and pos stay as they are.
        if (!string.IsNullOrEmpty(hintName))
        {
        }
        else
        {
            // With no name, the navigation target for this scene id becomes "ww" + j when it is
            // non-null.
            string j = GetNavigatePairScene(jachCherez1, this.sceneManager.id);
            print("navigateScene >>ww" + j);
            if (j != null)
            {
                hintName = "ww" + j;
            }
        }


        for (int i = 0; i < sceneHintPoints.Length; i++)
        {
            // The first exact name match gives the index, otherwise -1.
            if (sceneHintPoints[i].name == hintName)
            {
                index = i;
                break;
            }
        }

        StartCoroutine(CreateHints(index, hintName, pos, sceneManager, win));

        return null;
    }
}
