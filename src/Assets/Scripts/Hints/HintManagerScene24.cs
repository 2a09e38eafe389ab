/*
 * Chooses and starts the scene 24 hint from the items in the HUD slots. Each name from
 * HintManager.GetHintScene24 that depends on a Scene24Manager window is renamed to that window's
 * opening hint while the window is closed. Once the window is shown, the window is passed on,
 * along with the screen position of the item to drag for Put hints. With no scene hint, a
 * ww-prefixed navigation hint is tried, and the resulting name is looked up in sceneHintPoints and
 * sent to CreateHints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene24 : HintManager
{
	public Scene24Manager sceneManager;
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
		hName = HintManager.GetHintScene24(predmetNames);

		int hintNumber = -1;
		SceneWindow sWindow = null;
		Vector2 dragObjPosSc = Vector2.zero;

		if (!string.IsNullOrEmpty(hName))
		{
			switch (hName)
			{
				case "PutRuchka":
					// A closed window swaps in the opening hint and leaves the window null and the
					// position zero.
					if (!sceneManager.windowOkno.isShow)
					{
						hName = "OpenWindowOkno";
					}
					else
					{
						sWindow = sceneManager.windowOkno;
						
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B24Ruchka");
						// A zero position is logged as the item not being found and is still
						// passed on.
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B24Ruchka not found");
						}
					}
				break;

				// Checks windowKlyuch but, while it is closed, redirects to the same
				// OpenWindowOkno hint as PutRuchka.
				case "PutShlang":
					if (!sceneManager.windowKlyuch.isShow)
					{
						hName = "OpenWindowOkno";
					}
					else
					{
						sWindow = sceneManager.windowKlyuch;
						
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B24Shlang");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B24Shlang not found");
						}
					}
				break;

				// PutKluch and GetKaseta share windowTumba; only the Put hint fetches a drag
				// position.
				case "PutKluch":
					if (!sceneManager.windowTumba.isShow)
					{
						hName = "OpenWindowTumba";
					}
					else
					{
						sWindow = sceneManager.windowTumba;
						
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B24Kluch");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B24Kluch not found");
						}
					}
				break;

				case "GetKaseta":
					if (!sceneManager.windowTumba.isShow)
					{
						hName = "OpenWindowTumba";
					}
					else
					{
						sWindow = sceneManager.windowTumba;
					}
				break;

				// windowMagnitafon gates two Put hints: PutMagnitafon drags P_B24Videomagnitofon,
				// and PutKaseta drags P_B24Videozapis.
				case "PutMagnitafon":
					if (!sceneManager.windowMagnitafon.isShow)
					{
						hName = "OpenWindowMagnitafon";
					}
					else
					{
						sWindow = sceneManager.windowMagnitafon;
						
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B24Videomagnitofon");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B24Videomagnitofon not found");
						}
					}
				break;

				case "PutKaseta":
					if (!sceneManager.windowMagnitafon.isShow)
					{
						hName = "OpenWindowMagnitafon";
					}
					else
					{
						sWindow = sceneManager.windowMagnitafon;
						
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B24Videozapis");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B24Videozapis not found");
						}
					}
				break;

				case "GetAtveorka":
					if (!sceneManager.windowTv.isShow)
					{
						hName = "OpenWindowTv";
					}
					else
					{
						sWindow = sceneManager.windowTv;
					}
				break;
			}
		}		
		else
		{
			// Reached only for a null or empty scene hint; a null result leaves hName unchanged.
			string navigateScene = this.GetNavigatePairScene(predmetNames, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
			if (navigateScene != null)
			{
				hName = "ww" + navigateScene;
			}
		}

		// Linear name search where the first match wins and no match leaves -1.
		for (int i = 0; i < this.sceneHintPoints.Length; i++)
		{
			if (sceneHintPoints[i].name == hName)
			{
				hintNumber = i;
				break;
			}
		}

		// Hints run in their own coroutine, while ShowHint returns null.
		StartCoroutine(CreateHints(hintNumber, hName, dragObjPosSc, sceneManager, sWindow));
		return null;
	}
}
