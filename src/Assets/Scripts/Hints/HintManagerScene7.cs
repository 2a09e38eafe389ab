/*
 * Builds the scene 7 hint. GetPingvin and GetKulon are redirected to open windowGnezdo or
 * windowKulon first, and once the window is open they pass it together with an item's HUD
 * position. GetRogatka and PutShit need no window and only add a HUD position. An empty key falls
 * back to a ww navigation key, and the result is matched by name in sceneHintPoints for
 * CreateHints.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintManagerScene7 : HintManager
{
	public Scene7Manager sceneManager;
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
		
		predmetName = GetHintScene7(predmetsInJacheika);

		// ищем индекс подсказки в массиве sceneHintPoints
		int indexSceneHintPoints = -1;
		
		SceneWindow window = null;
		Vector2 pos = Vector2.zero;

		if (!string.IsNullOrEmpty(predmetName))
		{
			switch (predmetName)
			{                
                // GetRogatka keeps its key and leaves window null, but uses the position of
                // P_B7Udochka; the print only logs.
                case "GetRogatka":
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B7Udochka");
				    print ("get rog");
					if (pos == Vector2.zero) print("Predmet with name P_B7Udochka not found");
					break;                    
				
				case "GetPingvin":
					// GetPingvin and GetKulon each need their own window; once it is open, the
					// hint also gets the HUD position of P_B7Pincet or P_B7Kusachka respectively.
					if (!sceneManager.windowGnezdo.isShow)
					{
						predmetName = "OpenWindowGnezdo";
					}
					else
					{
						window = sceneManager.windowGnezdo;
						pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B7Pincet");
						if (pos == Vector2.zero) print("Predmet with name P_B7Pincet not found");
					}
					break;

				case "GetKulon":
					if (!sceneManager.windowKulon.isShow)
					{
						predmetName = "OpenWindowKulon";
					}
					else
					{
						window = sceneManager.windowKulon;
						pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B7Kusachka");
						if (pos == Vector2.zero) print("Predmet with name P_B7Kusachka not found");
					}
					break;
				
				// PutShit needs no window, only where P_B7Shit sits in the HUD.
				case "PutShit":
					pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B7Shit");
					if (pos == Vector2.zero) print("Predmet with name P_B7Shit not found");
					break;
			}
		}
		else
		{
			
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
