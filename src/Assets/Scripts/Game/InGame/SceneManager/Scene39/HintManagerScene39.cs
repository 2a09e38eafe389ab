/*
 * Chooses and starts a hint for scene 39. GetHintScene39 turns the inventory item names into a
 * hint name. PutRoze only fetches the P_B39Roza position, while hints in windowKluch or windowDver
 * are redirected to the open-window hint until that window is shown. Otherwise a ww-prefixed
 * navigation hint is used, and the sceneHintPoints index with that name goes to CreateHints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene39 : HintManager
{

	public Scene39Manager sceneManager;
	public HUDManager hudManager;
	
	public HintManagerScene39()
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
			hintName = GetHintScene39(predmets);

		int sceneHintIndex = -1;
		SceneWindow sceneWindow = null;
		Vector2 addedPredmetFlyToPosition = Vector2.zero;
		
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			case "PutRoze":
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B39Roza");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B39Roza not found");	
				break;
			case "PutChasha":
				// Two hints share windowKluch: PutChasha flies P_B39ChashaSlez, and GetKluch sets
				// only the window.
				if (!sceneManager.windowKluch.isShow)
				{
					hintName = "OpenWindowKluch";
					break;
				}
				sceneWindow = sceneManager.windowKluch;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B39ChashaSlez");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B39ChashaSlez not found");	
				break;
			case "GetKluch":
				if (!sceneManager.windowKluch.isShow)
				{
					hintName = "OpenWindowKluch";
					break;
				}
				sceneWindow = sceneManager.windowKluch;			
				break;
			case "PutKluch":
				// PutKluch uses a different window, windowDver, and flies P_B39KluchSklep once
				// that window is open.
				if (!sceneManager.windowDver.isShow)
				{
					hintName = "OpenWindowDver";
					break;
				}
				sceneWindow = sceneManager.windowDver;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B39KluchSklep");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B39KluchSklep not found");	
				break;
			}
		}
		else
		{
			string hintNameFromNavigateScene = GetNavigatePairScene(predmets, sceneManager.id);
			print ("navigateScene >>ww"+hintNameFromNavigateScene);
			// For a navigation name N the hint becomes wwN; a null leaves hintName as
			// GetHintScene39 returned it.
			if (hintNameFromNavigateScene!=null) hintName = "ww"+hintNameFromNavigateScene;
		}
		// sceneHintIndex keeps -1 when no point is named hintName.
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
