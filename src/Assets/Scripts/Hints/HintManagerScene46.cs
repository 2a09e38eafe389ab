/*
 * Finds the hint for the scene run by Scene46Manager. GetHintScene46 names a step from the held
 * HUD items. Window steps redirect to an OpenWindow hint while their window is hidden, or target
 * it when it is shown. The Palci step shows a text line through ShowHintCloseWindow instead. A
 * "ww" navigation hint covers the case where no step is pending. The name then picks a point in
 * sceneHintPoints for CreateHints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene46 : HintManager
{
	public Scene46Manager sceneManager;
	public HUDManager hudManager;
	
	static Dictionary<string, int> tn;
	
	public override bool IsAllowOperation()
	{
		if (!sceneManager.IsAllowOperation())
			return false;
		return true;
	}

	public override IEnumerator ShowHint()
	{
		base.ShowHint();
		
		// Stops before any HUD access when operations are not allowed.
		if (!sceneManager.IsAllowOperation())
			return null;
		
		string hintName = string.Empty;
		string[] hudPredms = hudManager.GetJacheikaPredmetNames();
		hintName = GetHintScene46(hudPredms);
		
		int hintIndex = -1;
		
		SceneWindow targetWindow = null;
		Vector2 targetPoint = Vector2.zero;
		
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			case "GetRengen":
				// check if needed window is show (if not say to player you must see it, if yes set w)
				if (!sceneManager.windowRengen.isShow)
					hintName = "OpenWindowRengen";
				else
					targetWindow = sceneManager.windowRengen;
				
				break;
			case "MonetaButilki":
				if (!sceneManager.windowMoneta.isShow)
					hintName = "OpenWindowMoneta";
				else
					targetWindow = sceneManager.windowMoneta;
				
				break;
			case "GetTruba":
				if (!sceneManager.windowTruba.isShow)
					hintName = "OpenWindowTruba";
				else
					targetWindow = sceneManager.windowTruba;
				
				break;
			// Shows only the text hint; the name stays Palci for the lookup, with no window or
			// item target.
			case "Palci":
				sceneManager.ShowHintCloseWindow("This hand looks line the one I saw on the X-ray. Perhaps it's a clue!");
				break;
				
			case "GetRichag":
				if (!sceneManager.windowRichag.isShow)
					hintName = "OpenWindowRichag";
				else
					targetWindow = sceneManager.windowRichag;
				
				break;
			// GetTabletki and GetKniga fall back to the name Palci when windowKniga is hidden. The
			// switch has already run by then, so only the Palci hint point is found and the text
			// above is not shown.
			case "GetTabletki":
				if (!sceneManager.windowKniga.isShow)
					hintName = "Palci";
				else
					targetWindow = sceneManager.windowKniga;
				
				break;
			case "GetKniga":
				if (!sceneManager.windowKniga.isShow)
					hintName = "Palci";
				else
					targetWindow = sceneManager.windowKniga;
				
				break;
			}
		}
		else
		{
			// Reached only for a null or empty step name.
			string navigateScene = GetNavigatePairScene(hudPredms, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
			if (navigateScene != null)
				hintName = "ww" + navigateScene;
		}
		
		// hintIndex remains -1 when no point matches.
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
