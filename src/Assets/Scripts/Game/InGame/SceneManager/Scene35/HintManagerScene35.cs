/*
 * Chooses and starts a hint for scene 35. GetHintScene35 turns the inventory item names into a
 * hint name. Hints inside windowShkatulka or windowSvechi are redirected to an open-window hint
 * while that window is closed, and placing hints also fetch the screen position the item flies to.
 * With no scene hint, a navigation hint prefixed ww is used, and the matching sceneHintPoints
 * entry goes to CreateHints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene35 : HintManager
{

	public Scene35Manager sceneManager;
	public HUDManager hudManager;
	
	public HintManagerScene35()
	{
		
	}

	public override bool IsAllowOperation()
	{
		if (!sceneManager.IsAllowOperation())
		{
			return false;
		}
		
		return true;
	}
	


	public override IEnumerator ShowHint()
	{
		base.ShowHint();
		if (!sceneManager.IsAllowOperation())
		{
			return null;
		}
		
		string hintName = string.Empty;

			
			string[] predmets = hudManager.GetJacheikaPredmetNames();
			hintName = GetHintScene35(predmets);

		int sceneHintIndex = -1;
		SceneWindow sceneWindow = null;
		Vector2 addedPredmetFlyToPosition = Vector2.zero;
		
		print(hintName);
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			case "PutBalerina":
				// windowShkatulka maps to the hint point named OpenWindowBalerina; GetArga below
				// uses the same redirect.
				if (!sceneManager.windowShkatulka.isShow)
				{
					hintName = "OpenWindowBalerina";
					break;
				}
				sceneWindow = sceneManager.windowShkatulka;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B35Balerina");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B35Balerina not found");	
				break;
			case "GetArga":
				if (!sceneManager.windowShkatulka.isShow)
				{
					hintName = "OpenWindowBalerina";
					break;
				}
				sceneWindow = sceneManager.windowShkatulka;			
				break;
			case "PutSvechi":
				if (!sceneManager.windowSvechi.isShow)
				{
					hintName = "OpenWindowSvechi";
					break;
				}
				sceneWindow = sceneManager.windowSvechi;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B35Svechi");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B35Svechi not found");	
				break;
			case "PutSpichki":
				if (!sceneManager.windowSvechi.isShow)
				{
					hintName = "OpenWindowSvechi";
					break;
				}
				sceneWindow = sceneManager.windowSvechi;			
				// PutSpichki fetches the item named P_B27Spichki, whose prefix differs from the
				// scene's other P_B35 items.
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B27Spichki");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B27Spichki not found");	
				break;
			case "PutMaslo":
				if (!sceneManager.windowSvechi.isShow)
				{
					hintName = "OpenWindowSvechi";
					break;
				}
				sceneWindow = sceneManager.windowSvechi;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B35Maslo");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B35Maslo not found");	
				break;
			// GetRuna sets only the window; no item flies for it.
			case "GetRuna":
				if (!sceneManager.windowSvechi.isShow)
				{
					hintName = "OpenWindowSvechi";
					break;
				}
				sceneWindow = sceneManager.windowSvechi;			
				break;
			}
		}
		else
		{
			string hintNameFromNavigateScene = GetNavigatePairScene(predmets, sceneManager.id);
			print ("navigateScene >>ww"+hintNameFromNavigateScene);
			if (hintNameFromNavigateScene!=null) hintName = "ww"+hintNameFromNavigateScene;
		}
		// Compares each point's name to the final hint name and stops at the first match;
		// sceneHintIndex is -1 if none matches.
		for (int i = 0; i<sceneHintPoints.Length; i++)
		{
			if (sceneHintPoints[i].name == hintName)
			{
				sceneHintIndex = i;
				break;
			}
		}
		
		StartCoroutine(CreateHints(sceneHintIndex, hintName, addedPredmetFlyToPosition, sceneManager, sceneWindow));
		// The method has no yield, so it runs to its end when called and this null is all the
		// caller receives; the hint itself runs in the coroutine started above.
		return null;
	}

}
