/*
 * Picks and starts the hint for scene 48. ShowHint asks hudManager for the item names in its cells
 * and gets a hint key from GetHintScene48. It then rewrites that key: if the window a step needs
 * is closed, the key becomes an OpenWindow hint; if it is open, the window is kept, and Put steps
 * also keep the item's HUD position. With no key it falls back to a key made of "ww" plus a
 * navigation scene. The final key is matched in sceneHintPoints and handed to CreateHints, except
 * for the stone step, which runs CreateHintsHOG between two scene transforms.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintManagerScene48 : HintManager
{
	public Scene48Manager sceneManager;
	public HUDManager hudManager;
	/// <summary>
	/// Anchors for the two-point stone hint: CreateHintsHOG marks kamenPos first and jgutPos half a
	/// second later.
	/// </summary>
	public Transform kamenPos,jgutPos;

	/// <summary>
	/// Hints are allowed exactly when the scene manager allows operation.
	/// </summary>
	public override bool IsAllowOperation()
	{
		if (!sceneManager.IsAllowOperation()) return false;
		return true;
	}

	/// <summary>
	/// ShowHint has no yield, so its whole body runs on the call and it returns null; the visible
	/// hint runs in the coroutine it starts at the end.
	/// </summary>
	public override IEnumerator ShowHint()
	{
		base.ShowHint();
		
		// Stops before the inventory is read when the scene does not allow operation; no hint
		// coroutine is started then.
		if (!sceneManager.IsAllowOperation()) return null;

		string predmetName = string.Empty;
		string[] predmetsInJacheika = hudManager.GetJacheikaPredmetNames();
		
		predmetName = GetHintScene48(predmetsInJacheika);

		// ищем индекс подсказки в массиве sceneHintPoints
		int indexSceneHintPoints = -1;
		
		SceneWindow window = null;
		Vector2 pos = Vector2.zero;

		// Each case checks whether the step's window is open. If it is closed, the key is replaced
		// by the OpenWindow hint so the player is sent to open it. If it is open, window is kept
		// and Put steps also get the item's HUD position. Example: PutAzot with windowZamok closed
		// becomes OpenWindowDver; with it open, window is windowZamok and pos is where P_B48Azot
		// sits.
		if (!string.IsNullOrEmpty(predmetName))
		{
			switch (predmetName)
			{
				// Открыть окно "Монетта"
				case "GetMoneta":
					if (!sceneManager.windowMoneta.isShow)
						predmetName = "OpenWindowMoneta";
					else
						window = sceneManager.windowMoneta;
					break;


				// Открыть окно "Дверь"
				case "PutAzot":
					if (!sceneManager.windowZamok.isShow)
					{
						predmetName = "OpenWindowDver";
					}
					else
					{
						window = sceneManager.windowZamok;
						pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B48Azot");
						// A zero position is what the lookup gives when the item is not found; it
						// is only logged, and the hint goes on with pos at zero.
						if (pos == Vector2.zero) print("Predmet with name P_B48Azot not found");
					}
					break;
				
				// Открыть окно "Дверь"
				case "PutMolotok":
					if (!sceneManager.windowZamok.isShow)
					{
						predmetName = "OpenWindowDver";
					}
					else
					{
						window = sceneManager.windowZamok;						
						pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B48Molotok");
						if (pos == Vector2.zero) print("Predmet with name P_B48Molotok not found");
					}
					break;

				// Открыть окно "Корабль"
				case "PutMech":
					if (!sceneManager.windowSapog.isShow)
					{
						predmetName = "OpenWindowKorablik";
					}
					else
					{
						window = sceneManager.windowSapog;
						pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B48Lezvie");
						if (pos == Vector2.zero) print("Predmet with name P_B48Lezvie not found");
					}
					break;

				// Открыть окно "Корабль"
				case "GetSpichki":
					if (!sceneManager.windowSapog.isShow)
					{
						predmetName = "OpenWindowKorablik";
					}
					else
					{
						window = sceneManager.windowSapog;
					}
					break;

				case "PutRogatka":
					if (!sceneManager.windowRagatka.isShow)
					{
						predmetName = "OpenWindowRogatka";
					}
					else
					{
						window = sceneManager.windowRagatka;
						pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B48Rogatka");
						if (pos == Vector2.zero) print("Predmet with name P_B48Rogatka not found");
					}
					break;

				case "PutJgut":
					if (!sceneManager.windowRagatka.isShow)
					{
						predmetName = "OpenWindowRogatka";
					}
					else
					{
						window = sceneManager.windowRagatka;
						pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B48Jgyt");
						if (pos == Vector2.zero) print("Predmet with name P_B48Jgyt not found");
					}
					break;

				// Открыть окно "Картина"
				case "GetKatushka":
					if (!sceneManager.windowKartina.isShow)
					{
						predmetName = "OpenWindowKatushka";
					}
					else
					{
						window = sceneManager.windowKartina;
					}
					break;

				// Открыть окно "Корабль"
				case "PutKatushka":
					if (!sceneManager.windowSapog.isShow)
					{
						predmetName = "OpenWindowKorablik";
					}
					else
					{
						window = sceneManager.windowSapog;
						pos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B48Katushka");
						if (pos == Vector2.zero) print("Predmet with name P_B48Katushka not found");
					}
					break;

				// Открыть окно "Корабль"
				case "GetGlaz":
					if (!sceneManager.windowSapog.isShow)
					{
						predmetName = "OpenWindowKorablik";
					}
					else
					{
						window = sceneManager.windowSapog;
					}
					break;

				case "PutKamen":
					// Only the closed case renames the key; with windowRagatka open the key stays
					// PutKamen, and the check below sends it to CreateHintsHOG with no window or
					// position.
					if (!sceneManager.windowRagatka.isShow)
					{
						predmetName = "OpenWindowRogatka";
					}
					break;
			}
		}
		else
		{
			
			// Reached when GetHintScene48 gave null or empty: a navigation result R becomes the
			// key wwR, and null leaves the key empty.
			var navigateScene = GetNavigatePairScene(predmetsInJacheika, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
		
			if (navigateScene != null) predmetName = "ww" + navigateScene;
		}
		
		// Runs after the renaming above, so it finds the hint point for the final key; the first
		// point with an equal name wins, and the index stays -1 if none matches.
		for (int i = 0; i < sceneHintPoints.Length; i++)
		{
			if (sceneHintPoints[i].name == predmetName)
			{
				indexSceneHintPoints = i;
				break;
			}
		}
		
		// The else below has no braces and governs the single CreateHints call, so exactly one of
		// the two coroutines starts.
		if (predmetName == "PutKamen")
		{
			print("ddd");
			StartCoroutine(CreateHintsHOG(kamenPos.transform, jgutPos));
		}
		else

		StartCoroutine(CreateHints(indexSceneHintPoints, predmetName, pos, sceneManager, window));
		return null;
	}

	/// <summary>
	/// Plays the hint sound, drops a hintShowerOverPrf marker at pos0 named Action0, waits 0.5
	/// seconds, then drops a second marker at pos1; both are parented to this object.
	/// </summary>
	protected IEnumerator CreateHintsHOG(Transform pos0, Transform pos1)
	{
		audio.Play();

		GameObject go1 = Instantiate(hintShowerOverPrf, pos0.position, Quaternion.identity) as GameObject;
		go1.transform.parent = transform;
		go1.name = "Action0";

		yield return new WaitForSeconds(0.5f);
		
		GameObject go2 = Instantiate(hintShowerOverPrf, pos1.position, Quaternion.identity) as GameObject;
		go2.transform.parent = transform;
		go2.transform.parent = transform;
	}
}
