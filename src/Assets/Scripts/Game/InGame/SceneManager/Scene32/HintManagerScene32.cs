/*
 * Chooses and starts a hint for scene 32. It takes the inventory names from the HUD and gets a
 * hint name from GetHintScene32, then sets an optional window and item position. With no hint name
 * it falls back to a navigation hint, and finally looks the name up in sceneHintPoints before
 * CreateHints runs as a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene32 : HintManager
{

	public Scene32Manager sceneManager;
	public HUDManager hudManager;
	
	public HintManagerScene32()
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
			hintName = GetHintScene32(predmets);

		int sceneHintIndex = -1;
		SceneWindow sceneWindow = null;
		Vector2 addedPredmetFlyToPosition = Vector2.zero;
		
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			case "PutKuvald":
				// While windowStena is closed, the hint is redirected to the point named
				// OpenWindowStena, and no window or item position is set.
				if (!sceneManager.windowStena.isShow)
				{
					hintName = "OpenWindowStena";
					break;
				}
				sceneWindow = sceneManager.windowStena;
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B32Kuvalda");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B32Kuvalda not found");
				break;
			}
		}
		else
		{
			string hintNameFromNavigateScene = GetNavigatePairScene(predmets, sceneManager.id);
			print ("navigateScene >>ww"+hintNameFromNavigateScene);
			if (hintNameFromNavigateScene!=null) hintName = "ww"+hintNameFromNavigateScene;
		}
		// The first match wins; with no match, sceneHintIndex stays -1.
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
