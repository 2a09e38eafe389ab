/*
 * Chooses one hint for scene 2 and starts CreateHints with it. After the operation gate,
 * GetHintScene2 picks a name from the HUD's names. Each mapped hint relies on windowKniga,
 * windowDver or windowZerkalo. While the window is hidden, the hint is redirected to an opening
 * point, and the two door hints also fetch an item position once the door window is shown. An
 * empty name falls back to a "ww" navigation hint, and the final name is matched in
 * sceneHintPoints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Hint manager scene2.
/// </summary>
public class HintManagerScene2 : HintManager {
	public Scene2Manager sceneManager;
	public HUDManager hudManager;

	private static Dictionary<string, int> hintCounters;

	

	/// <summary>
	/// The result is the scene manager's own IsAllowOperation.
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
		// Returns null at once when the scene blocks operations, so no coroutine starts.
		if (!sceneManager.IsAllowOperation())
			return null;


		string hintName = String.Empty;
		string[] jachCherez1 = hudManager.GetJacheikaPredmetNames();
		hintName = GetHintScene2(jachCherez1);
        int index = -1;
        SceneWindow win = null;
        Vector2 pos = Vector2.zero;

        if (!string.IsNullOrEmpty(hintName))
        {
            switch (hintName)
            {
                case "Krilya":
                    // Krilya redirects to "KrilyaWindow" rather than an OpenWindow-style name, so
                    // a hint point with exactly that name is needed for index to be found.
                    if (sceneManager.windowKniga.isShow == false)
                    {
                        hintName = "KrilyaWindow";
                    }
                    else
                    {
                        win = sceneManager.windowKniga;
                    }
                    break;

                case "PutKrilyaNaDver":
                    // PutKrilyaNaDver and PutStatuyaNaDver share windowDver and its OpenWindowDoor
                    // redirect. Each fetches its own item position once the window is shown.
                    if (sceneManager.windowDver.isShow == false)
                    {
                        hintName = "OpenWindowDoor";
                    }
                    else
                    {
                        win = sceneManager.windowDver;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B2Wings___");
                        if (pos == Vector2.zero)
                        {
                            print("Predmet with name P_B01Kluch not found");
                        }
                    }
                    break;

                case "ZerkaloRazbit":
                    // ZerkaloRazbit and GetMolekul both depend on windowZerkalo and both redirect
                    // to OpenWindowZerkaloRazbit while it is hidden.
                    if (sceneManager.windowZerkalo.isShow == false)
                    {
                        hintName = "OpenWindowZerkaloRazbit";
                    }
                    else
                    {
                        win = sceneManager.windowZerkalo;
                    }
                    break;

                case "GetMolekul":
                    if (sceneManager.windowZerkalo.isShow == false)
                    {
                        hintName = "OpenWindowZerkaloRazbit";
                    }
                    else
                    {
                        win = sceneManager.windowZerkalo;
                    }
                    break;

                case "PutStatuyaNaDver":
                    if (sceneManager.windowDver.isShow == false)
                    {
                        hintName = "OpenWindowDoor";
                    }
                    else
                    {
                        win = sceneManager.windowDver;
                        pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B2Statija___");
                        if (pos == Vector2.zero)
                        {
                            print("Predmet with name P_B01Kluch not found");
                        }
                    }
                    break;
            }
		}
		else
		{
			// Without a hint name, a non-null navigation target j for this scene id becomes "ww" +
			// j.
			string j = GetNavigatePairScene(jachCherez1,this.sceneManager.id);
			print("navigateScene >>ww"+j);
			if(j != null){
				hintName = "ww"+j;
			}
		}


		for (int i = 0; i < sceneHintPoints.Length; i++)
		{           
			// A case-sensitive equality check; the first match wins, and without one index stays
			// -1.
			if (sceneHintPoints[i].name == hintName)
            {
				index = i;
				break;
			}
           
		}

        // Display happens in this coroutine, not in the enumerator that ShowHint returns.
        StartCoroutine(CreateHints(index, hintName, pos, sceneManager,win));

		return null;
		
	}



    IEnumerator WaitForSecondsA(float seconds)
    {
        yield return new WaitForSeconds(10.0f);
    }
}
