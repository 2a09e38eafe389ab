/*
 * Picks a scene hint point for MG13 from the names the HUD supplies, falling back to the point
 * named "Back", and starts the hint coroutine only while the minigame manager allows operation.
 */
using System.Collections;
using UnityEngine;

public class HintManagerMG13 : HintManager {
	
	public MG13Manager mgManager;
	
	public HUDManager hudManager;
	
	public override bool IsAllowOperation()
	{
		if (!mgManager.IsAllowOperation())
			return false;
		
		return true;
	}
	
	public override IEnumerator ShowHint () 
	{
		base.ShowHint();

		// ShowHint returns null on every path, so callers get no coroutine to wait on.
		if (!mgManager.IsAllowOperation())
			return null;
		
		string hintSceneName = string.Empty;
		
		string[] jachNames = hudManager.GetJacheikaPredmetNames();
		hintSceneName = GetHintMG13(jachNames);
		
		// Stays -1 when no hint point has the chosen name.
		int ind = -1;
		
		Vector2 placeScreenPos = Vector2.zero;
		if (!string.IsNullOrEmpty(hintSceneName))
		{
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
			// An empty or null hint name falls back to the point named "Back".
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
		
		// placeScreenPos is never changed, so it is always passed as zero.
		StartCoroutine(CreateHints(ind, hintSceneName, placeScreenPos, null, null));
		
		return null;
	}
}
