/*
 * Builds the hint for the scene driven by Scene40Manager. GetHintScene40 reads the items held in
 * the HUD and names a step. For each known step, a closed window turns it into an OpenWindow hint,
 * and an open one becomes the target together with the lamp item's position for PutLampa. An empty
 * step falls back to a "ww" navigation hint. The name then selects a hint point, and CreateHints
 * is started with it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene40 : HintManager
{
	public Scene40Manager sceneManager;
	public HUDManager hudManager;
	
	static Dictionary<string, int> th;
	
	public override bool IsAllowOperation()
	{
		if (!sceneManager.IsAllowOperation())
			return false;
		return true;
	}

	public override IEnumerator ShowHint()
	{
		base.ShowHint();
		
		// Checked only after base.ShowHint, so returning null here skips the lookup and the
		// coroutine but not the base call.
		if (!sceneManager.IsAllowOperation())
			return null;
		
		string hintName = string.Empty;
		string[] hudPredms = hudManager.GetJacheikaPredmetNames();
		hintName = GetHintScene40(hudPredms);
		
		int hintIndex = -1;
		
		SceneWindow targetWindow = null;
		Vector2 targetPoint = Vector2.zero;
		
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			case "GetRuna":
				// check if needed window is show (if not say to player you must see it, if yes set w)
				if (!sceneManager.windowRuna.isShow)
					hintName = "OpenWindowRuna";
				else
					targetWindow = sceneManager.windowRuna;
				
				break;
			case "GetKrilya":
				if (!sceneManager.windowKrilya.isShow)
					hintName = "OpenWindowKrilya";
				else
					targetWindow = sceneManager.windowKrilya;
				
				break;
			// Only this step also needs an item position; the two Get steps just target their
			// window.
			case "PutLampa":
				if (!sceneManager.windowLampa.isShow)
					hintName = "OpenWindowLamp";
				else
				{
					targetWindow = sceneManager.windowLampa;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B40Lampada");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B40Lampada not found");
				}
				
				break;
			}
		}
		else
		{
			string navigateScene = GetNavigatePairScene(hudPredms, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
			// Concatenating null adds nothing, so the log shows only the prefix when no scene is
			// found; hintName then keeps the empty value from GetHintScene40.
			if (navigateScene != null)
				hintName = "ww" + navigateScene;
		}
		
		// hintIndex stays -1 when no point carries this name, and that -1 is passed to CreateHints
		// unchanged.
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
