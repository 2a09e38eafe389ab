/*
 * Chooses and shows the next hint for the scene run by Scene4Manager. GetHintScene4 turns the
 * names of the items held in the HUD into a puzzle step. When that step needs a window that is
 * closed, the hint is redirected to the matching open-window hint; otherwise the window, and for
 * Put steps the item's screen position, become the target. With no pending step, a navigation hint
 * named "ww" plus a scene is used instead. The final name is matched against sceneHintPoints and
 * passed to the CreateHints coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene4 : HintManager
{
	/// <summary>
	/// Must be set before ShowHint runs, since both references are used without null checks.
	/// </summary>
	public Scene4Manager sceneManager;
	public HUDManager hudManager;

	static Dictionary<string, int> tg;

	public override bool IsAllowOperation()
	{
		if (!sceneManager.IsAllowOperation())
			return false;
		return true;
	}

	/// <summary>
	/// There is no yield in the body, so this runs to the end at once and returns null; the visible
	/// hint comes from the coroutine started on the last step.
	/// </summary>
	public override IEnumerator ShowHint()
	{
		base.ShowHint();
		
		// This check comes after base.ShowHint, so the base call always runs; returning here
		// starts no hint at all.
		if (!sceneManager.IsAllowOperation())
			return null;
		
		string hintName = string.Empty;
		string[] hudPredms = hudManager.GetJacheikaPredmetNames();
		// A null or empty result means no puzzle step is pending and sends control to the
		// navigation branch.
		hintName = GetHintScene4(hudPredms);
		
		int hintIndex = -1;
		
		SceneWindow targetWindow = null;
		Vector2 targetPoint = Vector2.zero;
		
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			case "GetMech":
				if (!sceneManager.windowPodval.isShow)
					hintName = "OpenWindowGetMech";
				else
					targetWindow = sceneManager.windowPodval;
				
				break;
			// GetNajovka falls back to the same open-window hint as PutLom, because both use
			// windowDver.
			case "GetNajovka":
				if (!sceneManager.windowDver.isShow)
					hintName = "OpenWindowPutLom";
				else
					targetWindow = sceneManager.windowDver;
				
				break;
			case "PutLom":
				if (!sceneManager.windowDver.isShow)
					hintName = "OpenWindowPutLom";
				else
				{
					targetWindow = sceneManager.windowDver;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B4Lom");
					// Vector2.zero is the not-found signal; it is only logged, and the hint still
					// starts with a zero point.
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B4Lom not found");
				}
				
				break;
			case "PutPila":
				if (!sceneManager.windowPodval.isShow)
					hintName = "OpenWindowGetMech";
				else
				{
					targetWindow = sceneManager.windowPodval;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B4Pila");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B4Pila not found");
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
