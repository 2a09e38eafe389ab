/*
 * Chooses and starts the hint for scene 49. The key from GetHintScene49 is swapped for
 * OpenWindowStol or OpenWindowLuk when the needed window is closed; otherwise the open window, and
 * for PutMaslenka the P_B49Maslenka HUD position, go along with it. An empty key falls back to a
 * ww navigation key, and the result is matched against sceneHintPoints before CreateHints runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintManagerScene49 : HintManager
{
	public Scene49Manager sceneManager;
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
		
		predmetName = GetHintScene49(predmetsInJacheika);

		// ищем индекс подсказки в массиве sceneHintPoints
		int indexSceneHintPoints = -1;
		
		SceneWindow window = null;
		Vector2 pos = Vector2.zero;

		if (!string.IsNullOrEmpty(predmetName))
		{
			switch (predmetName)
			{				
				// Both steps need windowRagatka; while it is closed, either one is sent to the
				// OpenWindowStol hint.
				case "GetRogatka":
				case "GetMech":
					if (!sceneManager.windowRagatka.isShow)
					{
						predmetName = "OpenWindowStol";
					}
					else
					{
						window = sceneManager.windowRagatka;
					}
					break;		

				// PutMaslenka and ClickLuk both rely on windowLuk; only PutMaslenka also passes an
				// item position.
				case "PutMaslenka":
					if (!sceneManager.windowLuk.isShow)
					{
						predmetName = "OpenWindowLuk";
					}
					else
					{
						window = sceneManager.windowLuk;
						pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B49Maslenka");
						if (pos == Vector2.zero) print("Predmet with name P_B49Maslenka not found");
					}
					break;

				case "ClickLuk":
					if (!sceneManager.windowLuk.isShow)
					{
						predmetName = "OpenWindowLuk";
					}
					else
					{
						window = sceneManager.windowLuk;
					}
					break;
			}
		}
		else
		{
			
			// Fallback when GetHintScene49 gave null or empty; a null navigation result leaves the
			// key empty.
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
