/*
 * Chooses and starts the scene 3 hint from the items in the HUD slots. PutPorox and PutYadro from
 * HintManager.GetHintScene3 become OpenWindowPushka while windowPushka is closed. Once that window
 * is shown, they carry the window and their item's screen position. An empty name falls back to a
 * ww-prefixed navigation hint, and the final name is matched against sceneHintPoints and sent to
 * CreateHints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene3 : HintManager
{
	public Scene3Manager sceneManager;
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
		hName = HintManager.GetHintScene3(predmetNames);

		int hintNumber = -1;
		SceneWindow sWindow = null;
		Vector2 dragObjPosSc = Vector2.zero;

		if (!string.IsNullOrEmpty(hName))
		{
			switch (hName)
			{
				// Both Put hints share windowPushka and differ only in the dragged item.
				case "PutPorox":
					if (!sceneManager.windowPushka.isShow)
					{
						hName = "OpenWindowPushka";
					}
					else
					{
						sWindow = sceneManager.windowPushka;
						
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B3MeshochekSporohom");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B3MeshochekSporohom not found");
						}
					}
				break;

				case "PutYadro":
					if (!sceneManager.windowPushka.isShow)
					{
						hName = "OpenWindowPushka";
					}
					else
					{
						sWindow = sceneManager.windowPushka;
						
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B3Yadro");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B3Yadro not found");
						}
					}
				break;

				// There is no window gate; the P_B27Spichki item position is used, and the window
				// stays null.
				case "PutSpichki":
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B27Spichki");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B27Spichki not found");
						}
				break;
			}
		}		
		else
		{
			// Only a null or empty scene hint reaches this fallback; a null result leaves hName
			// unchanged.
			string navigateScene = this.GetNavigatePairScene(predmetNames, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
			if (navigateScene != null)
			{
				hName = "ww" + navigateScene;
			}
		}

		// A linear name search where the first match wins and no match leaves -1.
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
