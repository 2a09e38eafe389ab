/*
 * Chooses and starts the scene 28 hint from the items in the HUD slots. Both window-dependent
 * names from HintManager.GetHintScene28 use windowAngel and become OpenWindowAngel while it is
 * closed. An empty name falls back to a ww-prefixed navigation hint, and the final name is matched
 * against sceneHintPoints for CreateHints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene28 : HintManager
{
	public Scene28Manager sceneManager;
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
		hName = HintManager.GetHintScene28(predmetNames);

		int hintNumber = -1;
		SceneWindow sWindow = null;
		Vector2 dragObjPosSc = Vector2.zero;

		if (!string.IsNullOrEmpty(hName))
		{
			switch (hName)
			{
				// With windowAngel open, PutArfa also fetches the P_B28Arfa position, while
				// GetSvechi passes only the window.
				case "PutArfa":
					if (!sceneManager.windowAngel.isShow)
					{
						hName = "OpenWindowAngel";
					}
					else
					{
						sWindow = sceneManager.windowAngel;
						
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B28Arfa");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B28Arfa not found");
						}
					}
				break;

				case "GetSvechi":
					if (!sceneManager.windowAngel.isShow)
					{
						hName = "OpenWindowAngel";
					}
					else
					{
						sWindow = sceneManager.windowAngel;
					}
				break;
			}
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

		// No match leaves hintNumber at -1.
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
