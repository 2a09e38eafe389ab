/*
 * Starts scene 23 hints without any window or drag handling. The name from
 * HintManager.GetHintScene23 goes straight to the name lookup in sceneHintPoints. Only an empty
 * name is replaced, by a ww-prefixed navigation hint, and the window is always null with a zero
 * drag position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene23 : HintManager
{
	public Scene23Manager sceneManager;
	public HUDManager hudManager;
	
	public override bool IsAllowOperation()
	{
		if (!sceneManager.IsAllowOperation())
		{
			return false;
		}

		return true;
	}

	public override IEnumerator ShowHint()
	{
		base.ShowHint();

		if (!sceneManager.IsAllowOperation())
		{
			return null;
		}

		string hName = string.Empty;

		string[] predmetNames = hudManager.GetJacheikaPredmetNames();
		hName = HintManager.GetHintScene23(predmetNames);

		int hintNumber = -1;
		SceneWindow sWindow = null;
		Vector2 dragObjPosSc = Vector2.zero;

		// A non-empty hint name is used exactly as returned.
		if (!string.IsNullOrEmpty(hName))
		{
		}		
		else
		{
			// A null paired scene leaves hName empty or null.
			string navigateScene = this.GetNavigatePairScene(predmetNames, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
			if (navigateScene != null)
			{
				hName = "ww" + navigateScene;
			}
		}

		// The first matching name sets the index; otherwise it stays -1.
		for (int i = 0; i < this.sceneHintPoints.Length; i++)
		{
			if (sceneHintPoints[i].name == hName)
			{
				hintNumber = i;
				break;
			}
		}

		StartCoroutine(CreateHints(hintNumber, hName, dragObjPosSc, sceneManager, sWindow));
		return null;
	}
}
