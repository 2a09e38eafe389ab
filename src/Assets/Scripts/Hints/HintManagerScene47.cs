/*
 * Chooses the hint for the scene run by Scene47Manager. GetHintScene47 derives a step from the
 * held HUD items. Each known step checks its window: a hidden window redirects to that window's
 * OpenWindow hint, and a shown one becomes the target. PutShpric also adds a held item's screen
 * position. Without a step, a "ww" navigation hint is tried, and the final name selects the point
 * passed to CreateHints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene47 : HintManager
{
	public Scene47Manager sceneManager;
	public HUDManager hudManager;
	
	static Dictionary<string, int> tp;
	
	public override bool IsAllowOperation()
	{
		if (!sceneManager.IsAllowOperation())
			return false;
		return true;
	}

	public override IEnumerator ShowHint()
	{
		base.ShowHint();
		
		// No hint is produced while the scene disallows operations.
		if (!sceneManager.IsAllowOperation())
			return null;
		
		string hintName = string.Empty;
		string[] hudPredms = hudManager.GetJacheikaPredmetNames();
		hintName = GetHintScene47(hudPredms);
		
		int hintIndex = -1;
		
		SceneWindow targetWindow = null;
		Vector2 targetPoint = Vector2.zero;
		
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			case "GetRichag":
				if (!sceneManager.windowRichag.isShow)
					hintName = "OpenWindowRichag";
				else
					targetWindow = sceneManager.windowRichag;
				
				break;
			case "GetKniga":
				if (!sceneManager.windowKniga.isShow)
					hintName = "OpenWindowKniga";
				else
					targetWindow = sceneManager.windowKniga;
				
				break;
			// The item looked up here is named P_B43KislotaShpric.
			case "PutShpric":
				if (!sceneManager.windowShpric.isShow)
					hintName = "OpenWindowShpric";
				else
				{
					targetWindow = sceneManager.windowShpric;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B43KislotaShpric");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B43KislotaShpric not found");
				}
				
				break;
			// GetMoneta uses the same windowShpric check and fallback as PutShpric, but it sets no
			// item point.
			case "GetMoneta":
				if (!sceneManager.windowShpric.isShow)
					hintName = "OpenWindowShpric";
				else
					targetWindow = sceneManager.windowShpric;
				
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
		
		// This is a first-match search, so hintIndex is -1 when nothing matches.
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
