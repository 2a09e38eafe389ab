/*
 * Starts scene 25 hints. The name from HintManager.GetHintScene25 is kept as is, and an empty one
 * is replaced by a ww-prefixed navigation hint. The final name is then looked up in
 * sceneHintPoints for CreateHints. No scene window is ever passed on; only PutRemen adds a drag
 * position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene25 : HintManager
{
	public Scene25Manager sceneManager;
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
		hName = HintManager.GetHintScene25(predmetNames);

		int hintNumber = -1;
		SceneWindow sWindow = null;
		Vector2 dragObjPosSc = Vector2.zero;

		if (!string.IsNullOrEmpty(hName))
		{
			switch (hName)
			{
				// There is no window gate: the P_B25Remen position is fetched directly, and a zero
				// result is logged as not found.
				case "PutRemen":
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B25Remen");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B25Remen not found");
						}
				break;
			}
		}		
		else
		{
			// Only a null or empty scene hint reaches this fallback.
			string navigateScene = this.GetNavigatePairScene(predmetNames, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
			if (navigateScene != null)
			{
				hName = "ww" + navigateScene;
			}
		}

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
