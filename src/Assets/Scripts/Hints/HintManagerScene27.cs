/*
 * Chooses and starts the scene 27 hint from the items in the HUD slots. GetKey is the only name
 * from HintManager.GetHintScene27 gated by a window, windowKniga, and it becomes OpenWindowKniga
 * while that window is closed. Put hints only add the screen position of the item to drag. An
 * empty name falls back to a ww-prefixed navigation hint, and the final name is matched against
 * sceneHintPoints and sent to CreateHints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene27 : HintManager
{
	public Scene27Manager sceneManager;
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
		hName = HintManager.GetHintScene27(predmetNames);

		int hintNumber = -1;
		SceneWindow sWindow = null;
		Vector2 dragObjPosSc = Vector2.zero;

		if (!string.IsNullOrEmpty(hName))
		{
			switch (hName)
			{
				// When windowKniga is closed the opening hint is shown instead; otherwise the
				// window is passed on with no drag position.
				case "GetKey":
					if (!sceneManager.windowKniga.isShow)
					{
						hName = "OpenWindowKniga";
					}
					else
					{
						sWindow = sceneManager.windowKniga;
					}
					break;
				// The Put hints below skip any window check, so sWindow stays null and only the
				// item position is sent.
				case "PutSvechi":
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B27SvechiMaslyanie");
						// Each Put case logs a zero position as the item not being found, but
						// still passes zero on.
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B27SvechiMaslyanie not found");
						}
					break;

				case "PutShar":
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B27HrustalniyShar");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B27HrustalniyShar not found");
						}
					break;

				case "PutMaslo":
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B27OlivMaslo");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B27OlivMaslo not found");
						}
					break;

				case "PutSpichki":
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B27Spichki");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B27Spichki not found");
						}
					break;

				case "PutObektiv":
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B27Obiektiv");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B27Obiektiv not found");
						}
					break;

				case "PutKaseta":
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B27Videokfsseta");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B27Videokfsseta not found");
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

		// The first matching name sets the index; duplicates after it are ignored.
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
