/*
 * Chooses and starts the scene 29 hint from the items in the HUD slots. Names from
 * HintManager.GetHintScene29 that involve windowStol become OpenWindowStol while it is closed.
 * Once it is shown, they carry the window and, for Put hints, an item position to drag. An empty
 * name falls back to a ww-prefixed navigation hint, and the name is looked up in sceneHintPoints
 * and sent to CreateHints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene29 : HintManager
{
	public Scene29Manager sceneManager;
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
		hName = HintManager.GetHintScene29(predmetNames);

		int hintNumber = -1;
		SceneWindow sWindow = null;
		Vector2 dragObjPosSc = Vector2.zero;

		if (!string.IsNullOrEmpty(hName))
		{
			switch (hName)
			{
				// PutTopor has no window gate; only the P_B29Topor position is set, and zero is
				// logged as not found.
				case "PutTopor":
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B29Topor");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B29Topor not found");
						}
					break;

				// windowStol gates PutArbolet, GetKluch and PutKluch; the two Put hints drag
				// different items.
				case "PutArbolet":
					if (!sceneManager.windowStol.isShow)
					{
						hName = "OpenWindowStol";
					}
					else
					{
						sWindow = sceneManager.windowStol;
						
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B29Arbalet");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B29Arbalet not found");
						}
					}
				break;

				case "GetKluch":
					if (!sceneManager.windowStol.isShow)
					{
						hName = "OpenWindowStol";
					}
					else
					{
						sWindow = sceneManager.windowStol;
					}
				break;

				case "PutKluch":
					if (!sceneManager.windowStol.isShow)
					{
						hName = "OpenWindowStol";
					}
					else
					{
						sWindow = sceneManager.windowStol;
						
						// The position is taken only once the window is open; a zero result is
						// still passed on.
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B29KluchOtBashni");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B29KluchOtBashni not found");
						}
					}
				break;
			}
		}		
		else
		{
			// Reached only for a null or empty scene hint.
			string navigateScene = this.GetNavigatePairScene(predmetNames, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
			if (navigateScene != null)
			{
				hName = "ww" + navigateScene;
			}
		}

		// The first matching name wins; otherwise the index stays -1.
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
