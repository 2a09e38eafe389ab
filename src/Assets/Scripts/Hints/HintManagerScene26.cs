/*
 * Chooses and starts the scene 26 hint from the items in the HUD slots. A name from
 * HintManager.GetHintScene26 tied to a Scene26Manager window becomes that window's opening hint
 * while the window is closed. When the window is open, the name carries the window and, for Put
 * hints, the screen position of the item to drag. An empty name falls back to a ww-prefixed
 * navigation hint before the name is matched against sceneHintPoints and passed to CreateHints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene26 : HintManager
{
	public Scene26Manager sceneManager;
	public HUDManager hudManager;

	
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

		string hName = string.Empty;

		string[] predmetNames = hudManager.GetJacheikaPredmetNames();
		hName = HintManager.GetHintScene26(predmetNames);

		int hintNumber = -1;
		SceneWindow sWindow = null;
		Vector2 dragObjPosSc = Vector2.zero;

		if (!string.IsNullOrEmpty(hName))
		{
			switch (hName)
			{
				// Redirects to OpenWindowDoor while windowDver is closed.
				case "PutKluch":
					if (!sceneManager.windowDver.isShow)
					{
						hName = "OpenWindowDoor";
					}
					else
					{
						sWindow = sceneManager.windowDver;
						
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B26Kluch");
						// A zero position means the item was not found; it is logged and still
						// passed on.
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B26Kluch not found");
						}
					}
				break;

				// windowOgnetushitel gates three hints: PutMolotok and PutNoj drag different
				// items, and GetShlang passes only the window.
				case "PutMolotok":
					if (!sceneManager.windowOgnetushitel.isShow)
					{
						hName = "OpenWindowOgnetushitel";
					}
					else
					{
						sWindow = sceneManager.windowOgnetushitel;
						
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B26Molotochek");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B26Molotochek not found");
						}
					}
				break;

				case "PutNoj":
					if (!sceneManager.windowOgnetushitel.isShow)
					{
						hName = "OpenWindowOgnetushitel";
					}
					else
					{
						sWindow = sceneManager.windowOgnetushitel;
						
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B26Noj");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B26Noj not found");
						}
					}
				break;

				case "GetShlang":
					if (!sceneManager.windowOgnetushitel.isShow)
					{
						hName = "OpenWindowOgnetushitel";
					}
					else
					{
						sWindow = sceneManager.windowOgnetushitel;
					}
				break;
			}
		}		
		else
		{
			// Reached only for a null or empty scene hint; a null paired scene leaves hName
			// unchanged.
			string navigateScene = this.GetNavigatePairScene(predmetNames, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
			if (navigateScene != null)
			{
				hName = "ww" + navigateScene;
			}
		}

		// The first point with a matching name wins, and no match leaves -1.
		for (int i = 0; i < this.sceneHintPoints.Length; i++)
		{
			if (sceneHintPoints[i].name == hName)
			{
				hintNumber = i;
				break;
			}
		}

		StartCoroutine(CreateHints(hintNumber, hName, dragObjPosSc, sceneManager, sWindow));
		return null;
	}
}
