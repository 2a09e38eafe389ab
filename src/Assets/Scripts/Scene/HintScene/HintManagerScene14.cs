/*
 * Chooses one hint for scene 14 and starts CreateHints for it. The flow matches the other scene
 * hint managers: gate on the scene manager, ask GetHintScene14 using the names from the HUD, then
 * either map the hint onto a scene window or fall back to a "ww" navigation hint. Window hints are
 * redirected to an opening hint until their window is shown. The chosen name is then looked up in
 * sceneHintPoints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Hint manager scene14.
/// </summary>
public class HintManagerScene14 : HintManager
{
    public Scene14Manager sceneManager;
    public HUDManager hudManager;

    private static Dictionary<string, int> hintCounters;



    /// <summary>
    /// The result is exactly the scene manager's IsAllowOperation.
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
        // A blocked scene returns null at once, so nothing is looked up and no coroutine starts.
        if (!sceneManager.IsAllowOperation())
            return null;


        string hintName = String.Empty;
        string[] jachCherez1 = hudManager.GetJacheikaPredmetNames();
        hintName = GetHintScene14(jachCherez1);
        int index = -1;
        SceneWindow win = null;
        Vector2 pos = Vector2.zero;

        if (!string.IsNullOrEmpty(hintName))
        {
            switch (hintName)
            {
                case "GetMaskaSChuchelom":
                    // While the window is hidden, the hint becomes the name of the point that
                    // opens it. Once the window is shown, the original name stays and the window
                    // goes to CreateHints. The redirect names must match sceneHintPoints exactly,
                    // or index stays -1.
                    if (sceneManager.windowChuchel.isShow == false)
                    {
                        hintName = "OpenWindowMakaSChuchelom";
                    }
                    else
                    {
                        win = sceneManager.windowChuchel;
                    }
                    break;
                case "GetMaskaNaKartine":
                    if (sceneManager.windowKartina.isShow == false)
                    {
                        hintName = "OpenWindowKarina";
                    }
                    else
                    {
                        win = sceneManager.windowKartina;
                    }
                    break;

                case "PutSkalpel":
                    // PutSkalpel and GetRuna both depend on windowManiken. Only PutSkalpel also
                    // looks up an item position, and only after the window is shown.
                    if (sceneManager.windowManiken.isShow == false)
                    {
                        hintName = "OpenWindowManiken";
                    }
                    else
                    {
                        win = sceneManager.windowManiken;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B11Skalpel");
                        // Vector2.zero from the HUD means the item was not found. It is logged,
                        // and the zero position is still passed on.
                        if (pos == Vector2.zero)
                        {
                            print("Predmet with name P_B11Skalpel not found");
                        }
                    }
                    break;

                case "GetRuna":
                    if (sceneManager.windowManiken.isShow == false)
                    {
                        hintName = "OpenWindowManiken";
                    }
                    else
                    {
                        win = sceneManager.windowManiken;
                    }
                    break;

                case "PutKluch":
                    // PutKluch and GetMaskaPodReshotkoi share windowReshotka, so both redirect to
                    // OpenWindowReshotka while it is hidden.
                    if (sceneManager.windowReshotka.isShow == false)
                    {
                        hintName = "OpenWindowReshotka";
                    }
                    else
                    {
                        win = sceneManager.windowReshotka;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B14GaechKluch");
                        if (pos == Vector2.zero)
                        {
                            print("Predmet with name P_B14GaechKluch not found");
                        }
                    }
                    break;
                case "GetMaskaPodReshotkoi":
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
            // Used only when GetHintScene14 gave no name. A non-null target j becomes "ww" + j,
            // for example "3" becomes "ww3". A null target leaves hintName unchanged.
            string j = GetNavigatePairScene(jachCherez1, this.sceneManager.id);
            print("navigateScene >>ww" + j);
            if (j != null)
            {
                hintName = "ww" + j;
            }
        }


        for (int i = 0; i < sceneHintPoints.Length; i++)
        {
            // The linear search keeps the first point whose name equals hintName.
            if (sceneHintPoints[i].name == hintName)
            {
                index = i;
                break;
            }
        }

        // Index, name, position, scene manager and window all reach the coroutine together, so -1,
        // null or zero values are passed through as they are.
        StartCoroutine(CreateHints(index, hintName, pos, sceneManager, win));

        return null;
    }
}
