/*
 * Builds the scene 6_1 hint. GetHintScene6_1 returns a key per item, Put_P_B6Runa1 through
 * Put_P_B6Runa14, and the switch folds all fourteen into the single key PutRuna. The difference
 * between them is kept only in pos, the HUD position of the named item. So one hint point named
 * PutRuna serves every item, and the position tells CreateHints which inventory item to show. No
 * window is used, and an empty key falls back to a ww navigation key before the name lookup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintManagerScene6_1 : HintManager
{
	public Scene6_1Manager sceneManager;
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
		
		predmetName = GetHintScene6_1(predmetsInJacheika);

		// ищем индекс подсказки в массиве sceneHintPoints
		int indexSceneHintPoints = -1;
		
		SceneWindow window = null;
		Vector2 pos = Vector2.zero;

		if (!string.IsNullOrEmpty(predmetName))
		{
			switch (predmetName)
			{				
				// Example: Put_P_B6Runa3 becomes PutRuna with pos taken from P_B6Runa3; a key
				// outside these cases passes through unchanged.
				case "Put_P_B6Runa1":
					predmetName = "PutRuna";
					// A zero result is only logged; the hint then uses the PutRuna point with no
					// item position.
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B6Runa1");
					if (pos == Vector2.zero) print("Predmet with name P_B6Runa1 not found");
					break;
				case "Put_P_B6Runa2":
					predmetName = "PutRuna";
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B6Runa2");
					if (pos == Vector2.zero) print("Predmet with name P_B6Runa2 not found");
					break;
				case "Put_P_B6Runa3":
					predmetName = "PutRuna";
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B6Runa3");
					if (pos == Vector2.zero) print("Predmet with name P_B6Runa3 not found");
					break;
				case "Put_P_B6Runa4":
					predmetName = "PutRuna";
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B6Runa4");
					if (pos == Vector2.zero) print("Predmet with name P_B6Runa4 not found");
					break;
				case "Put_P_B6Runa5":
					predmetName = "PutRuna";
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B6Runa5");
					if (pos == Vector2.zero) print("Predmet with name P_B6Runa5 not found");
					break;
				case "Put_P_B6Runa6":
					predmetName = "PutRuna";
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B6Runa6");
					if (pos == Vector2.zero) print("Predmet with name P_B6Runa6 not found");
					break;
				case "Put_P_B6Runa7":
					predmetName = "PutRuna";
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B6Runa7");
					if (pos == Vector2.zero) print("Predmet with name P_B6Runa7 not found");
					break;
				case "Put_P_B6Runa8":
					predmetName = "PutRuna";
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B6Runa8");
					if (pos == Vector2.zero) print("Predmet with name P_B6Runa8 not found");
					break;
				case "Put_P_B6Runa9":
					predmetName = "PutRuna";
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B6Runa9");
					if (pos == Vector2.zero) print("Predmet with name P_B6Runa9 not found");
					break;
				case "Put_P_B6Runa10":
					predmetName = "PutRuna";
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B6Runa10");
					if (pos == Vector2.zero) print("Predmet with name P_B6Runa10 not found");
					break;
				case "Put_P_B6Runa11":
					predmetName = "PutRuna";
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B6Runa11");
					if (pos == Vector2.zero) print("Predmet with name P_B6Runa11 not found");
					break;
				case "Put_P_B6Runa12":
					predmetName = "PutRuna";
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B6Runa12");
					if (pos == Vector2.zero) print("Predmet with name P_B6Runa12 not found");
					break;
				case "Put_P_B6Runa13":
					predmetName = "PutRuna";
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B6Runa13");
					if (pos == Vector2.zero) print("Predmet with name P_B6Runa13 not found");
					break;
				case "Put_P_B6Runa14":
					predmetName = "PutRuna";
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B6Runa14");
					if (pos == Vector2.zero) print("Predmet with name P_B6Runa14 not found");
					break;					
			}
		}
		else
		{
			
			// Only reached when no item key was returned; a null navigation result leaves the key
			// empty.
			var navigateScene = GetNavigatePairScene(predmetsInJacheika, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
		
			if (navigateScene != null) predmetName = "ww" + navigateScene;
		}
		
		// The renaming must come before this search, because sceneHintPoints is matched on
		// PutRuna, not on the per-item keys.
		for (int i = 0; i < sceneHintPoints.Length; i++)
		{
			if (sceneHintPoints[i].name == predmetName)
			{
				indexSceneHintPoints = i;
				break;
			}
		}
		
		// window is always null in this scene.
		StartCoroutine(CreateHints(indexSceneHintPoints, predmetName, pos, sceneManager, window));
		return null;
	}
}
