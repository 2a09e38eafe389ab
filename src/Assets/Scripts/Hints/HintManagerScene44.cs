/*
 * Resolves the hint for the scene run by Scene44Manager. GetHintScene44 names a step from the held
 * HUD items. Most steps check their window (windowManeta, windowNoj or windowKalesa) and either
 * redirect to its OpenWindow hint or target it. Put steps also take the held item's screen
 * position. The name then selects a point in sceneHintPoints, or a "ww" navigation hint is used
 * when no step is pending, and CreateHints is started.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene44 : HintManager
{
	public Scene44Manager sceneManager;
	public HUDManager hudManager;

	static Dictionary<string, int> tl;
	
	public override bool IsAllowOperation()
	{
		if (!sceneManager.IsAllowOperation())
			return false;
		return true;
	}

	public override IEnumerator ShowHint()
	{
		base.ShowHint();
		
		// Blocked scenes get no hint; base.ShowHint has still run.
		if (!sceneManager.IsAllowOperation())
			return null;
		
		string hintName = string.Empty;
		string[] hudPredms = hudManager.GetJacheikaPredmetNames();
		hintName = GetHintScene44(hudPredms);
		
		int hintIndex = -1;
		
		SceneWindow targetWindow = null;
		Vector2 targetPoint = Vector2.zero;
		
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			// The window field is windowManeta, while the fallback hint name is OpenWindowMoneta.
			case "GetMoneta":
				// check if needed window is show (if not say to player you must see it, if yes set w)
				if (!sceneManager.windowManeta.isShow)
					hintName = "OpenWindowMoneta";
				else
					targetWindow = sceneManager.windowManeta;
				
				break;
			case "PutNoj":
				if (!sceneManager.windowNoj.isShow)
					hintName = "OpenWindowNoj";
				else
				{
					targetWindow = sceneManager.windowNoj;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B44Noj");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B44Noj not found");
				}
				
				break;
			// PutNoj, PutSkotch and GetPalka share windowNoj and its fallback, and differ only in
			// the item they point at.
			case "PutSkotch":
				if (!sceneManager.windowNoj.isShow)
					hintName = "OpenWindowNoj";
				else
				{
					targetWindow = sceneManager.windowNoj;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B44Skotch");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B44Skotch not found");
				}
				
				break;
			case "GetPalka":
				if (!sceneManager.windowNoj.isShow)
					hintName = "OpenWindowNoj";
				else
					targetWindow = sceneManager.windowNoj;
				
				break;
			// PutShtik has no window check: the window stays null, the name stays PutShtik, and
			// only the item position is set.
			case "PutShtik":
				targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B44Shtik");
				if (targetPoint == Vector2.zero)
					print("Predmet with name P_B44Shtik not found");
				
				break;

			// The fallback name is OpenWindowKaleso, while the window field is windowKalesa.
			case "PutTruba":
				if (!sceneManager.windowKalesa.isShow)
					hintName = "OpenWindowKaleso";
				else
				{
					targetWindow = sceneManager.windowKalesa;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B44Truba");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B44Truba not found");
				}
				
				break;
			}
		}
		else
		{
			string navigateScene = GetNavigatePairScene(hudPredms, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
			if (navigateScene != null)
				hintName = "ww" + navigateScene;
		}
		
		// hintIndex is -1 if no point has the name.
		for (int i = 0; i < sceneHintPoints.Length; i++)
		{
			if (sceneHintPoints[i].name == hintName)
			{
				hintIndex = i;
				break;
			}
		}
		
		StartCoroutine(CreateHints(hintIndex, hintName, targetPoint, sceneManager, targetWindow));
		return null;
	}
}
