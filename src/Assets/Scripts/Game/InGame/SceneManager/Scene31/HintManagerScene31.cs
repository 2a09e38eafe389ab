/*
 * Chooses and starts a hint for scene 31. ShowHint takes the inventory item names from the HUD and
 * asks GetHintScene31 for a hint name. It adds a fly-to screen position for the one item hint, or
 * falls back to a navigation hint when there is no scene hint. It then finds the sceneHintPoints
 * entry with that name and hands everything to the CreateHints coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene31 : HintManager
{

	public Scene31Manager sceneManager;
	public HUDManager hudManager;
	
	public HintManagerScene31()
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
			hintName = GetHintScene31(predmets);

		int sceneHintIndex = -1;
		SceneWindow sceneWindow = null;
		Vector2 addedPredmetFlyToPosition = Vector2.zero;
		
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			case "PutLestica":
				// A zero vector is read as the item being absent. It is only logged, and the zero
				// is still passed on.
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B31Stremyanka");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B31Stremyanka not found");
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
		
		StartCoroutine(CreateHints(sceneHintIndex, hintName, addedPredmetFlyToPosition, sceneManager, sceneWindow));
		return null;
	}

}
