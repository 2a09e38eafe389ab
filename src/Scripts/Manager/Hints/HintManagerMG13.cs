/*
 * Checks mgManager, gets a hint name from GetHintMG13 using the HUD's item names and replaces an
 * empty one with "Back". It then scans sceneHintPoints for that name and returns null without
 * starting any hint coroutine.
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

		if (!mgManager.IsAllowOperation())
			return null;
		
		string hintSceneName = string.Empty;
		
		string[] jachNames = hudManager.GetJacheikaPredmetNames();
		hintSceneName = GetHintMG13(jachNames);
		
		if (!string.IsNullOrEmpty(hintSceneName))
		{
			for (int i = 0; i < sceneHintPoints.Length; i++)
			{
				if (sceneHintPoints[i].name == hintSceneName)
				{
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
					break;
				}
			}
		}
		
		return null;
	}
}
