/*
 * Picks the scene 50 hint. Three steps depend on windows: GetChuchelMoneta on windowMoneta, and
 * PutRichag and FinishingClickRichag on windowRichag. While a window is closed the key becomes its
 * OpenWindow hint, and once it is open the window is handed to CreateHints. Only PutRichag also
 * passes the P_B50RichagKrest HUD position, and an empty key falls back to the ww navigation key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintManagerScene50 : HintManager
{
	public Scene50Manager sceneManager;
	public HUDManager hudManager;

	public override bool IsAllowOperation()
	{
		if (!sceneManager.IsAllowOperation()) return false;
		return true;
	}

	public override IEnumerator ShowHint()
	{
		base.ShowHint();
		
		if (!sceneManager.IsAllowOperation()) return null;

		string predmetName = string.Empty;
		string[] predmetsInJacheika = hudManager.GetJacheikaPredmetNames();
		
		predmetName = GetHintScene50(predmetsInJacheika);

		// ищем индекс подсказки в массиве sceneHintPoints
		int indexSceneHintPoints = -1;
		
		SceneWindow window = null;
		Vector2 pos = Vector2.zero;

		if (!string.IsNullOrEmpty(predmetName))
		{
			switch (predmetName)
			{
				// Открыть окно "МОнета"
				case "GetChuchelMoneta":
					if (!sceneManager.windowMoneta.isShow)
					{
						predmetName = "OpenWindowMoneta";
					}
					else
					{
						window = sceneManager.windowMoneta;
					}
					break;				

				// Открыть окно "Рычаг Крест"
				case "PutRichag":
					// PutRichag and FinishingClickRichag share the OpenWindowRichag redirect, so
					// both look up the same hint point while the window is closed.
					if (!sceneManager.windowRichag.isShow)
					{
						predmetName = "OpenWindowRichag";
					}
					else
					{
						window = sceneManager.windowRichag;	
						// Zero means the item was not found; it is logged, and the hint runs
						// without an item position.
						pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B50RichagKrest");
						if (pos == Vector2.zero) print("Predmet with name P_B50RichagKrest not found");
					}
					break;				

				// Открыть окно "Рычаг"
				case "FinishingClickRichag":
					if (!sceneManager.windowRichag.isShow)
					{
						predmetName = "OpenWindowRichag";
					}
					else
					{
						window = sceneManager.windowRichag;
					}
					break;

			}
		}
		else
		{
			
			// Reached only when GetHintScene50 returns null or empty; a null navigation result
			// leaves the key empty.
			var navigateScene = GetNavigatePairScene(predmetsInJacheika, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
		
			if (navigateScene != null) predmetName = "ww" + navigateScene;
		}
		
		for (int i = 0; i < sceneHintPoints.Length; i++)
		{
			if (sceneHintPoints[i].name == predmetName)
			{
				indexSceneHintPoints = i;
				break;
			}
		}
		
		StartCoroutine(CreateHints(indexSceneHintPoints, predmetName, pos, sceneManager, window));
		return null;
	}
}
