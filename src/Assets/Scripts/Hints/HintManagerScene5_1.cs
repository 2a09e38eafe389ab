/*
 * Chooses the scene 5_1 hint without any windows. Each Put step keeps its key and only adds the
 * screen position of the P_B5-1ChastStat item it uses, so CreateHints can point at that item in
 * the HUD. An empty key turns into a ww navigation key, and the final key is matched by name in
 * sceneHintPoints.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintManagerScene5_1 : HintManager
{
	public Scene5_1Manager sceneManager;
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
		
		predmetName = GetHintScene5_1(predmetsInJacheika);

		// ищем индекс подсказки в массиве sceneHintPoints
		int indexSceneHintPoints = -1;
		
		SceneWindow window = null;
		Vector2 pos = Vector2.zero;

		if (!string.IsNullOrEmpty(predmetName))
		{
			switch (predmetName)
			{
				// Each key maps to one item: PutDerjava to ChastStat3, PutMech to ChastStat2,
				// PutKarona to ChastStat1 and PutMedalion to ChastStat4. The key itself is not
				// changed, so the hint point is still found under the Put name.
				case "PutDerjava":
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B5-1ChastStat3");
					if (pos == Vector2.zero) print("Predmet with name P_B5-1ChastStat3 not found");
					break;

				case "PutMech":
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B5-1ChastStat2");
					if (pos == Vector2.zero) print("Predmet with name P_B5-1ChastStat2 not found");
					break;

				case "PutKarona":
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B5-1ChastStat1");
					if (pos == Vector2.zero) print("Predmet with name P_B5-1ChastStat1 not found");
					break;

				case "PutMedalion":
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B5-1ChastStat4");
					if (pos == Vector2.zero) print("Predmet with name P_B5-1ChastStat4 not found");
					break;
			}
		}
		else
		{			
			// window is never set in this scene, so CreateHints always gets null for it.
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
