/*
 * Chooses and starts a hint for scene 3_1. Inventory names from the HUD go to GetHintScene3_1.
 * PutRogatka and PutWings fetch their item's screen position directly, while GetPlaneta waits for
 * windowList and redirects to OpenWindowPlaneta while it is closed. An empty result falls back to
 * a ww-prefixed navigation hint, and the matching sceneHintPoints index is passed to CreateHints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene3_1 : HintManager
{

	public Scene3_1Manager sceneManager;
	public HUDManager hudManager;
	
	public HintManagerScene3_1()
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
			hintName = GetHintScene3_1(predmets);

		int sceneHintIndex = -1;
		SceneWindow sceneWindow = null;
		Vector2 addedPredmetFlyToPosition = Vector2.zero;
		
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			case "PutRogatka":
				// Item names here use the prefix P_B3-1, with a hyphen.
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B3-1Rogatka");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B3-1Rogatka not found");	
				break;
			case "GetPlaneta":
				if (!sceneManager.windowList.isShow)
				{
					hintName = "OpenWindowPlaneta";
					break;
				}
				sceneWindow = sceneManager.windowList;			
				// GetPlaneta fetches the same item as PutRogatka, P_B3-1Rogatka.
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B3-1Rogatka");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B3-1Rogatka not found");	
				break;
			case "PutWings":
				// PutWings flies P_B3-1KrylyaJivie; no window is involved.
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B3-1KrylyaJivie");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B3-1KrylyaJivie not found");	
				break;
			}
		}
		else
		{
			string hintNameFromNavigateScene = GetNavigatePairScene(predmets, sceneManager.id);
			print ("navigateScene >>ww"+hintNameFromNavigateScene);
			if (hintNameFromNavigateScene!=null) hintName = "ww"+hintNameFromNavigateScene;
		}
		// The first point whose name equals hintName sets the index; otherwise it stays -1.
		for (int i = 0; i<sceneHintPoints.Length; i++)
		{
			if (sceneHintPoints[i].name == hintName)
			{
				sceneHintIndex = i;
				break;
			}
		}
		
		StartCoroutine(CreateHints(sceneHintIndex, hintName, addedPredmetFlyToPosition, sceneManager, sceneWindow));
		return null;
	}

}
