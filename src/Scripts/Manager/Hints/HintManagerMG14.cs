/*
 * Shows a hint for this mini-game while mgManager allows it. GetHintMG14 picks a hint name from
 * the HUD's item names, and "PutStatoskop" also fetches the screen position of HUD item
 * P_B08Statoskop. The name, or "Back" when empty, is matched to a sceneHintPoints entry, and
 * CreateHints starts with it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintManagerMG14 : HintManager {
	
	public MG14Manager mgManager;
	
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
		hintSceneName = GetHintMG14(jachNames);
		
		int ind = -1;
		
		Vector2 placeScreenPos = Vector2.zero;		
		if (!string.IsNullOrEmpty(hintSceneName))
		{
			switch (hintSceneName)
			{
				case "PutStatoskop":
					placeScreenPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B08Statoskop");
					// A zero vector means the HUD item was not found; this is only logged, and the
					// hint still starts.
					if (placeScreenPos == Vector2.zero)
						print("Predmet with name P_B08Statoskop not found");
					break;
			}
			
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
		
		// With no matching point name, ind remains -1.
		StartCoroutine(CreateHints(ind, hintSceneName, placeScreenPos, null, null));
		
		return null;
	}
}
