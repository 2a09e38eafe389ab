/*
 * Shows a hint for the coin-placing mini-game while mgManager allows it. GetHintMG15 picks a hint
 * name from the HUD's item names. Each listed coin name is collapsed to one shared scene hint
 * name, while its screen position comes from its own HUD coin item. An empty name becomes "Back",
 * and the final name selects the sceneHintPoints entry passed to CreateHints.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintManagerMG15 : HintManager {
	
	public MG15Manager mgManager;
	
	public HUDManager hudManager;
	
	private static Dictionary<string, int> scenePoints;
	
	public override bool IsAllowOperation()
	{
		if (!mgManager.IsAllowOperation())
			return false;
		
		return true;
	}
	
	public override IEnumerator ShowHint () 
	{
		base.ShowHint();

		if (!mgManager.IsAllowOperation())
			return null;
		
		string hintSceneName = string.Empty;
		
		string[] jachNames = hudManager.GetJacheikaPredmetNames();
		hintSceneName = GetHintMG15(jachNames);
		
		int ind = -1;
		
		Vector2 placeScreenPos = Vector2.zero;		
		if (!string.IsNullOrEmpty(hintSceneName))
		{
			// Example: "Put_Moneta7" becomes "PutMoneta" with the position of HUD item
			// P_B46Moneta7, so every listed coin shares one scene point but highlights its own HUD
			// coin. Any name not listed keeps its raw value and a zero position.
			switch (hintSceneName)
			{
				case "Put_Moneta2":
					// The rename must happen before the search below, because that search matches
					// the changed name.
					hintSceneName = "PutMoneta";
					placeScreenPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B46Moneta2");
					if (placeScreenPos == Vector2.zero)
						print("Predmet with name P_B46Moneta2 not found");
					break;
				case "Put_Moneta3":
					hintSceneName = "PutMoneta";
					placeScreenPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B46Moneta3");
					if (placeScreenPos == Vector2.zero)
						print("Predmet with name P_B46Moneta3 not found");
					break;
				case "Put_Moneta4":
					hintSceneName = "PutMoneta";
					placeScreenPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B46Moneta4");
					if (placeScreenPos == Vector2.zero)
						print("Predmet with name P_B46Moneta4 not found");
					break;
				case "Put_Moneta5":
					hintSceneName = "PutMoneta";
					placeScreenPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B46Moneta5");
					if (placeScreenPos == Vector2.zero)
						print("Predmet with name P_B46Moneta5 not found");
					break;
				case "Put_Moneta6":
					hintSceneName = "PutMoneta";
					placeScreenPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B46Moneta6");
					if (placeScreenPos == Vector2.zero)
						print("Predmet with name P_B46Moneta6 not found");
					break;
				case "Put_Moneta7":
					hintSceneName = "PutMoneta";
					placeScreenPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B46Moneta7");
					if (placeScreenPos == Vector2.zero)
						print("Predmet with name P_B46Moneta7 not found");
					break;
				case "Put_Moneta8":
					hintSceneName = "PutMoneta";
					placeScreenPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B46Moneta8");
					if (placeScreenPos == Vector2.zero)
						print("Predmet with name P_B46Moneta8 not found");
					break;
				case "Put_Moneta9":
					hintSceneName = "PutMoneta";
					placeScreenPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B46Moneta9");
					if (placeScreenPos == Vector2.zero)
						print("Predmet with name P_B46Moneta9 not found");
					break;
				case "Put_Moneta10":
					hintSceneName = "PutMoneta";
					placeScreenPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B46Moneta10");
					if (placeScreenPos == Vector2.zero)
						print("Predmet with name P_B46Moneta10 not found");
					break;
				case "Put_Moneta12":
					hintSceneName = "PutMoneta";
					placeScreenPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B46Moneta12");
					if (placeScreenPos == Vector2.zero)
						print("Predmet with name P_B46Moneta12 not found");
					break;
			}
			
			// The match is by exact object name against the possibly renamed hintSceneName; the
			// first match wins.
			for (int i = 0; i < sceneHintPoints.Length; i++)
			{
				if (sceneHintPoints[i].name == hintSceneName)
				{
					ind = i;
					break;
				}
			}
		}
		else
		{
			// An empty or null name from GetHintMG15 falls back to "Back". If no point has that
			// name, ind stays -1.
			hintSceneName = "Back";
			for (int i = 0; i < sceneHintPoints.Length; i++)
			{
				if (sceneHintPoints[i].name == hintSceneName)
				{
					ind = i;
					break;
				}
			}
		}
		
		// placeScreenPos is Vector2.zero unless a coin case set it.
		StartCoroutine(CreateHints(ind, hintSceneName, placeScreenPos, null, null));
		
		return null;
	}
}
