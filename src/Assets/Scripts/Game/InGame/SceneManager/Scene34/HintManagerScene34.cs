/*
 * Chooses and starts a hint for scene 34. Item names from the HUD inventory go to GetHintScene34,
 * whose answer is refined here. Hints inside windowLesnica, windowDver or windowButilka become an
 * open-window hint while that window is closed. Otherwise the window is recorded and, for placing
 * hints, the screen position of the item that flies is fetched. An empty answer turns into a
 * navigation hint, and the resulting name is matched against sceneHintPoints before CreateHints is
 * started as a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene34 : HintManager
{

	/// <summary>
	/// Both fields are public and serialized by Unity, but nothing in this class assigns them, so
	/// both must be set before IsAllowOperation or ShowHint runs.
	/// </summary>
	public Scene34Manager sceneManager;
	public HUDManager hudManager;
	
	public HintManagerScene34()
	{
		
	}

	public override bool IsAllowOperation()
	{
		// Hints are allowed exactly when the scene manager allows operation.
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
			hintName = GetHintScene34(predmets);

		int sceneHintIndex = -1;
		SceneWindow sceneWindow = null;
		Vector2 addedPredmetFlyToPosition = Vector2.zero;
		
		// Logs the raw hint name before any redirect.
		print(hintName);
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			// Case labels compare the exact string returned by GetHintScene34, so a spelling
			// change must be made on both sides.
			case "PutGrablin":
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B34Grabli");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B34Grabli not found");	
				break;
			case "PutSekator":
				if (!sceneManager.windowLesnica.isShow)
				{
					hintName = "OpenWindowLesnica";
					break;
				}
				sceneWindow = sceneManager.windowLesnica;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B34Sekator");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B34Sekator not found");	
				break;
			case "GetLesnica":
				if (!sceneManager.windowLesnica.isShow)
				{
					hintName = "OpenWindowLesnica";
					break;
				}
				sceneWindow = sceneManager.windowLesnica;			
				break;
			case "PutVinoLeft":
				if (!sceneManager.windowDver.isShow)
				{
					// windowDver maps to the hint point named OpenWindowDoor.
					hintName = "OpenWindowDoor";
					break;
				}
				sceneWindow = sceneManager.windowDver;			
				// This hint flies the item named P_B35VinoBeloe, and PutVinoRight below uses
				// P_B35VinoKrasnoe.
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B35VinoBeloe");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B35VinoBeloe not found");	
				break;
			case "PutChasha":
				if (!sceneManager.windowDver.isShow)
				{
					hintName = "OpenWindowDoor";
					break;
				}
				sceneWindow = sceneManager.windowDver;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B34Chasha");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B34Chasha not found");	
				break;
			case "PutVinoRight":
				if (!sceneManager.windowDver.isShow)
				{
					hintName = "OpenWindowDoor";
					break;
				}
				sceneWindow = sceneManager.windowDver;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B35VinoKrasnoe");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B35VinoKrasnoe not found");	
				break;
			case "PutSerdce":
				if (!sceneManager.windowDver.isShow)
				{
					hintName = "OpenWindowDoor";
					break;
				}
				sceneWindow = sceneManager.windowDver;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B34Serdechko");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B34Serdechko not found");	
				break;
			case "PutAngel":
				if (!sceneManager.windowDver.isShow)
				{
					hintName = "OpenWindowDoor";
					break;
				}
				sceneWindow = sceneManager.windowDver;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B34Angelochek");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B34Angelochek not found");	
				break;
			case "ClickButilka":
				// ClickButilka and GetSerdce involve no inventory item, so only the window is set.
				if (!sceneManager.windowButilka.isShow)
				{
					hintName = "OpenWindowButilka";
					break;
				}
				sceneWindow = sceneManager.windowButilka;			
				break;
			case "GetSerdce":
				if (!sceneManager.windowButilka.isShow)
				{
					hintName = "OpenWindowButilka";
					break;
				}
				sceneWindow = sceneManager.windowButilka;			
				break;
			}
		}
		else
		{
			string hintNameFromNavigateScene = GetNavigatePairScene(predmets, sceneManager.id);
			print ("navigateScene >>ww"+hintNameFromNavigateScene);
			// A navigation name N becomes the hint name wwN. When it is null, hintName keeps the
			// empty or null value from GetHintScene34, and the print shows only the prefix.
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
