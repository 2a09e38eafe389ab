/*
 * Gives the hint for the scene run by Scene43Manager. GetHintScene43 picks a step from the held
 * HUD items. All three steps depend on windowElement: when it is hidden they become
 * OpenWindowElement, and when it is shown it becomes the target. Only PutNoj also sends an item
 * position. Without a step, a "ww" navigation hint is used, and the resulting name picks the hint
 * point passed to CreateHints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene43 : HintManager
{
	public Scene43Manager sceneManager;
	public HUDManager hudManager;

	static Dictionary<string, int> tk;
	
	public override bool IsAllowOperation()
	{
		if (!sceneManager.IsAllowOperation())
			return false;
		return true;
	}

	public override IEnumerator ShowHint()
	{
		base.ShowHint();
		
		// Returns before reading the HUD when the scene disallows operations.
		if (!sceneManager.IsAllowOperation())
			return null;
		
		string hintName = string.Empty;
		string[] hudPredms = hudManager.GetJacheikaPredmetNames();
		hintName = GetHintScene43(hudPredms);
		
		int hintIndex = -1;
		
		SceneWindow targetWindow = null;
		Vector2 targetPoint = Vector2.zero;
		
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			case "GetMoneta":
				// check if needed window is show (if not say to player you must see it, if yes set w)
				if (!sceneManager.windowElement.isShow)
					hintName = "OpenWindowElement";
				else
					targetWindow = sceneManager.windowElement;
				
				break;
			// Needs the held P_B43Noj item; a zero point is only logged.
			case "PutNoj":
				if (!sceneManager.windowElement.isShow)
					hintName = "OpenWindowElement";
				else
				{
					targetWindow = sceneManager.windowElement;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B43Noj");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B43Noj not found");
				}
				
				break;

			// Same window and fallback as GetMoneta.
			case "GetElement":
				if (!sceneManager.windowElement.isShow)
					hintName = "OpenWindowElement";
				else
					targetWindow = sceneManager.windowElement;
				
				break;
			}
		}
		else
		{
			// The "ww" prefix is added only for a non-null scene; otherwise the name stays empty
			// and matches no point.
			string navigateScene = GetNavigatePairScene(hudPredms, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
			if (navigateScene != null)
				hintName = "ww" + navigateScene;
		}
		
		for (int i = 0; i < sceneHintPoints.Length; i++)
		{
			if (sceneHintPoints[i].name == hintName)
			{
				hintIndex = i;
				break;
			}
		}
		
		// When nothing matched, hintIndex is -1.
		StartCoroutine(CreateHints(hintIndex, hintName, targetPoint, sceneManager, targetWindow));
		return null;
	}
}
