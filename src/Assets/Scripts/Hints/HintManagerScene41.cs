/*
 * Selects the hint for the scene run by Scene41Manager. It first asks GetHintScene41 for the
 * pending step, based on the HUD item names. Each step is tied to one of three windows:
 * windowMedved, windowPolka or windowReshotka. If that window is hidden, the hint becomes the
 * window's OpenWindow hint. If it is visible, that window is the target, and Put steps also get
 * the held item's screen position. With no step pending, a "ww" navigation hint is tried. The
 * resulting name picks a hint point for the CreateHints coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene41 : HintManager
{
	public Scene41Manager sceneManager;
	/// <summary>
	/// Required before ShowHint; it supplies both the item names and the item screen positions.
	/// </summary>
	public HUDManager hudManager;

	static Dictionary<string, int> ti;
	
	public override bool IsAllowOperation()
	{
		if (!sceneManager.IsAllowOperation())
			return false;
		return true;
	}

	public override IEnumerator ShowHint()
	{
		base.ShowHint();
		
		// Hints are refused while the scene manager disallows operations; base.ShowHint has
		// already run by then.
		if (!sceneManager.IsAllowOperation())
			return null;
		
		string hintName = string.Empty;
		string[] hudPredms = hudManager.GetJacheikaPredmetNames();
		hintName = GetHintScene41(hudPredms);
		
		int hintIndex = -1;
		
		SceneWindow targetWindow = null;
		Vector2 targetPoint = Vector2.zero;
		
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			case "GetRedButton":
				// check if needed window is show (if not say to player you must see it, if yes set w)
				if (!sceneManager.windowMedved.isShow)
					hintName = "OpenWindowMedved";
				else
					targetWindow = sceneManager.windowMedved;
				
				break;
			// GetGreenButton, GetPincet, GetMoneta and GetPazl all depend on windowPolka and fall
			// back to the same OpenWindowPolka hint.
			case "GetGreenButton":
				if (!sceneManager.windowPolka.isShow)
					hintName = "OpenWindowPolka";
				else
					targetWindow = sceneManager.windowPolka;
				
				break;
			case "GetPincet":
				if (!sceneManager.windowPolka.isShow)
					hintName = "OpenWindowPolka";
				else
					targetWindow = sceneManager.windowPolka;
				
				break;
			// The four PutAtveorka cases share one body and the same item, P_B41Otvertka. Only the
			// hint name differs, so each one can still reach its own hint point below.
			case "PutAtveorka1":
				if (!sceneManager.windowReshotka.isShow)
					hintName = "OpenWindowReshotka";
				else
				{
					targetWindow = sceneManager.windowReshotka;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B41Otvertka");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B41Otvertka not found");
				}
				
				break;
			case "PutAtveorka2":
				if (!sceneManager.windowReshotka.isShow)
					hintName = "OpenWindowReshotka";
				else
				{
					targetWindow = sceneManager.windowReshotka;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B41Otvertka");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B41Otvertka not found");
				}
				
				break;
			case "PutAtveorka3":
				if (!sceneManager.windowReshotka.isShow)
					hintName = "OpenWindowReshotka";
				else
				{
					targetWindow = sceneManager.windowReshotka;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B41Otvertka");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B41Otvertka not found");
				}
				
				break;
			case "PutAtveorka4":
				if (!sceneManager.windowReshotka.isShow)
					hintName = "OpenWindowReshotka";
				else
				{
					targetWindow = sceneManager.windowReshotka;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B41Otvertka");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B41Otvertka not found");
				}
				
				break;
			// GetButtonReshotka needs no item position, so targetPoint stays zero here.
			case "GetButtonReshotka":
				if (!sceneManager.windowReshotka.isShow)
					hintName = "OpenWindowReshotka";
				else
					targetWindow = sceneManager.windowReshotka;
				
				break;
			// PutKluch is the only windowPolka step that also points at a held item.
			case "PutKluch":
				if (!sceneManager.windowPolka.isShow)
					hintName = "OpenWindowPolka";
				else
				{
					targetWindow = sceneManager.windowPolka;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B41Kluch");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B41Kluch not found");
				}
				
				break;
			case "GetMoneta":
				if (!sceneManager.windowPolka.isShow)
					hintName = "OpenWindowPolka";
				else
					targetWindow = sceneManager.windowPolka;
				
				break;
			case "GetPazl":
				if (!sceneManager.windowPolka.isShow)
					hintName = "OpenWindowPolka";
				else
					targetWindow = sceneManager.windowPolka;
				
				break;
			}
		}
		else
		{
			// Runs only when GetHintScene41 gave a null or empty name; if no pair scene is found
			// either, the empty name matches no point.
			string navigateScene = GetNavigatePairScene(hudPredms, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
			if (navigateScene != null)
				hintName = "ww" + navigateScene;
		}
		
		// This is a linear search where the first point with a matching name wins, so duplicate
		// names in sceneHintPoints hide the later ones.
		for (int i = 0; i < sceneHintPoints.Length; i++)
		{
			if (sceneHintPoints[i].name == hintName)
			{
				hintIndex = i;
				break;
			}
		}
		
		// targetWindow is null and targetPoint is zero for any name that did not hit an
		// open-window branch.
		StartCoroutine(CreateHints(hintIndex, hintName, targetPoint, sceneManager, targetWindow));
		return null;
	}
}
