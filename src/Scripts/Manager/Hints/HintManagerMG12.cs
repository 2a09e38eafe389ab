/*
 * Shows a hint for this mini-game while mgManager allows it. GetHintMG12 chooses a hint name from
 * the HUD's item names, and five Put names each fetch the screen position of a matching HUD item
 * so the hint can point at it. The hint name, or "Back" when empty, selects a sceneHintPoints
 * entry by name, and CreateHints starts with that index, name and position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintManagerMG12 : HintManager {
	
	public MG12Manager mgManager;
	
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
		hintSceneName = GetHintMG12(jachNames);
		
		int ind = -1;
		
		Vector2 placeScreenPos = Vector2.zero;		
		if (!string.IsNullOrEmpty(hintSceneName))
		{
			// For example, "PutSpichki" uses P_B43Spichki and "PutJidkost" uses
			// P_B43ProbirkaReagent. Any other name leaves the position at Vector2.zero.
			switch (hintSceneName)
			{
				case "PutSuxoiSpirt":
					placeScreenPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B43Spirt");
					if (placeScreenPos == Vector2.zero)
						print("Predmet with name P_B43Spirt not found");
					break;
				case "PutSpichki":
					placeScreenPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B43Spichki");
					if (placeScreenPos == Vector2.zero)
						print("Predmet with name P_B43Spichki not found");
					break;
				case "PutSpiral":
					placeScreenPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B43Spiral");
					if (placeScreenPos == Vector2.zero)
						print("Predmet with name P_B43Spiral not found");
					break;
				case "PutJidkost":
					placeScreenPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B43ProbirkaReagent");
					if (placeScreenPos == Vector2.zero)
						print("Predmet with name P_B43ProbirkaReagent not found");
					break;
				case "PutShpric":
					placeScreenPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B43Shpric");
					if (placeScreenPos == Vector2.zero)
						print("Predmet with name P_B43Shpric not found");
					break;
			}
			
			// The search uses the unchanged hint name, so the scene point must carry the Put name,
			// not the HUD item's name.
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
			// The fallback point is also found by name; with none called "Back", ind stays -1.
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
		
		StartCoroutine(CreateHints(ind, hintSceneName, placeScreenPos, null, null));
		
		return null;
	}
}
