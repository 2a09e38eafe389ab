/*
 * Chooses and starts a hint for scene 33. GetHintScene33 maps the inventory item names to a hint
 * name. Hints that act inside windowYashik or windowYadro are replaced with an open-window hint
 * while that window is closed, and item hints add the screen position the item flies to. An empty
 * result switches to a navigation hint, and the final name selects a sceneHintPoints entry for
 * CreateHints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene33 : HintManager
{

	public Scene33Manager sceneManager;
	public HUDManager hudManager;
	
	public HintManagerScene33()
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

			
			// The same item names feed both the scene hint and the navigation fallback below.
			string[] predmets = hudManager.GetJacheikaPredmetNames();
			hintName = GetHintScene33(predmets);

		int sceneHintIndex = -1;
		SceneWindow sceneWindow = null;
		Vector2 addedPredmetFlyToPosition = Vector2.zero;
		
		print(hintName);
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			case "PutFonar":
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B33Fonar");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B33Fonar not found");	
				break;
			case "GetKubok":
				// The window must be open before its contents can be hinted; until then the hint
				// points at opening it, and sceneWindow stays null.
				if (!sceneManager.windowYashik.isShow)
				{
					hintName = "OpenWindowYashik";
					break;
				}
				sceneWindow = sceneManager.windowYashik;			
				break;
			case "PutMeshochek":
				if (!sceneManager.windowYashik.isShow)
				{
					hintName = "OpenWindowYashik";
					break;
				}
				sceneWindow = sceneManager.windowYashik;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B33Meshochek");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B33Meshochek not found");	
				break;
			case "PutMech":
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B33Mech");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B33Mech not found");	
				break;
			case "GetYadro":
				if (!sceneManager.windowYadro.isShow)
				{
					// windowYadro maps to the hint point named OpenWindowDver, so the scene's hint
					// points must carry that exact name.
					hintName = "OpenWindowDver";
					break;
				}
				sceneWindow = sceneManager.windowYadro;			
				break;
			case "GetRuna1":
				if (!sceneManager.windowYadro.isShow)
				{
					hintName = "OpenWindowDver";
					break;
				}
				sceneWindow = sceneManager.windowYadro;			
				break;
			case "GetRuna2":
				if (!sceneManager.windowYadro.isShow)
				{
					hintName = "OpenWindowDver";
					break;
				}
				sceneWindow = sceneManager.windowYadro;			
				break;
			}
		}
		else
		{
			string hintNameFromNavigateScene = GetNavigatePairScene(predmets, sceneManager.id);
			print ("navigateScene >>ww"+hintNameFromNavigateScene);
			if (hintNameFromNavigateScene!=null) hintName = "ww"+hintNameFromNavigateScene;
		}
		for (int i = 0; i<sceneHintPoints.Length; i++)
		{
			if (sceneHintPoints[i].name == hintName)
			{
				sceneHintIndex = i;
				break;
			}
		}
		
		// sceneWindow is null and the position is zero for hints outside a window and for the
		// open-window redirects.
		StartCoroutine(CreateHints(sceneHintIndex, hintName, addedPredmetFlyToPosition, sceneManager, sceneWindow));
		return null;
	}

}
