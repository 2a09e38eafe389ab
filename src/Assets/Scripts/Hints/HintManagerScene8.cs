/*
 * Picks the scene 8 hint. GetKolba waits on windowKolba and GetRuna on windowSeif: while the
 * window is closed the key becomes an OpenWindow hint, and afterwards the window is passed to
 * CreateHints. An empty key falls back to a ww navigation key, and the final key is matched in
 * sceneHintPoints.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintManagerScene8 : HintManager
{
	public Scene8Manager sceneManager;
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
		
		predmetName = GetHintScene8(predmetsInJacheika);

		// ищем индекс подсказки в массиве sceneHintPoints
		int indexSceneHintPoints = -1;
		
		SceneWindow window = null;
		Vector2 pos = Vector2.zero;

		if (!string.IsNullOrEmpty(predmetName))
		{
			switch (predmetName)
			{				
				case "GetKolba":
					// Neither step passes an item position, so pos stays zero.
					if (!sceneManager.windowKolba.isShow)
					{
						predmetName = "OpenWindowKolba";
					}
					else
					{
						window = sceneManager.windowKolba;
					}
					break;				

				// Открыть окно "Сейф"
				case "GetRuna":
					// GetRuna is redirected to OpenWindowGetRuna, not to a name built from the
					// window, so the hint point must carry that exact name.
					if (!sceneManager.windowSeif.isShow)
					{
						predmetName = "OpenWindowGetRuna";
					}
					else
					{
						window = sceneManager.windowSeif;
					}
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
