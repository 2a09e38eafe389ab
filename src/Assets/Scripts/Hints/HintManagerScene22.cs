/*
 * Chooses and starts the scene 22 hint from the items in the HUD slots. The name from
 * HintManager.GetHintScene22 is redirected to a window-opening hint when its window on
 * Scene22Manager is closed. When the window is open, the name is paired with that window and, for
 * Put hints, the screen position of the item to drag. An empty name falls back to a ww-prefixed
 * navigation hint. The final name is matched against sceneHintPoints before CreateHints is
 * started.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene22 : HintManager
{
	public Scene22Manager sceneManager;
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

		// A blocked scene returns null without starting any hint.
		if (!sceneManager.IsAllowOperation())
		{
			return null;
		}

		string hName = string.Empty;

		string[] predmetNames = hudManager.GetJacheikaPredmetNames();
		hName = HintManager.GetHintScene22(predmetNames);

		int hintNumber = -1;
		SceneWindow sWindow = null;
		Vector2 dragObjPosSc = Vector2.zero;

		if (!string.IsNullOrEmpty(hName))
		{
			switch (hName)
			{
				// windowPolka gates three hints; only PutSteklorez also needs a dragged item
				// position.
				case "PutSteklorez":
					if (!sceneManager.windowPolka.isShow)
					{
						hName = "OpenWindowPolka";
					}
					else
					{
						sWindow = sceneManager.windowPolka;
						
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B22Steklorez");
						// A zero position is logged as the item not being found, and zero is still
						// passed on.
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B22Steklorez not found");
						}
					}
				break;

				case "GetRedWine":
					if (!sceneManager.windowPolka.isShow)
					{
						hName = "OpenWindowPolka";
					}
					else
					{
						sWindow = sceneManager.windowPolka;
					}
				break;

				case "GetWhiteWine":
					if (!sceneManager.windowPolka.isShow)
					{
						hName = "OpenWindowPolka";
					}
					else
					{
						sWindow = sceneManager.windowPolka;
					}
				break;

				case "GetRuna":
					if (!sceneManager.windowBochka.isShow)
					{
						hName = "OpenWindowBochka";
					}
					else
					{
						sWindow = sceneManager.windowBochka;
					}
				break;

				// PutZerkalo has no window check, so the window stays null and only the
				// P_B22Zerkalo position is set.
				case "PutZerkalo":
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B22Zerkalo");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B22Zerkalo not found");
						}
				break;
			}
		}		
		else
		{
			// Reached only for a null or empty scene hint; if no paired scene is returned, hName
			// stays empty.
			string navigateScene = this.GetNavigatePairScene(predmetNames, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
			if (navigateScene != null)
			{
				hName = "ww" + navigateScene;
			}
		}

		// The first point with a matching name wins; no match leaves -1.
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
