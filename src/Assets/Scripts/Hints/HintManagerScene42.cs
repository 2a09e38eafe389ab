/*
 * Produces the hint for the scene run by Scene42Manager. GetHintScene42 maps the names of the held
 * HUD items to a step. A closed window turns the step into an OpenWindow hint. An open window
 * becomes the target, and item steps also take the held item's screen position. Some steps also or
 * instead show a text hint through sceneManager.ShowHint. With no step pending, a "ww" navigation
 * hint is tried. The name is then looked up in sceneHintPoints for CreateHints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene42 : HintManager
{
	public Scene42Manager sceneManager;
	public HUDManager hudManager;
	
	static Dictionary<string, int> tj;
	
	public override bool IsAllowOperation()
	{
		if (!sceneManager.IsAllowOperation())
			return false;
		return true;
	}

	public override IEnumerator ShowHint()
	{
		base.ShowHint();
		
		if (!sceneManager.IsAllowOperation())
			return null;
		
		string hintName = string.Empty;
		string[] hudPredms = hudManager.GetJacheikaPredmetNames();
		// A null or empty name skips the switch and goes to navigation.
		hintName = GetHintScene42(hudPredms);
		
		int hintIndex = -1;
		
		SceneWindow targetWindow = null;
		Vector2 targetPoint = Vector2.zero;
		
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			case "GetListok":
				// check if needed window is show (if not say to player you must see it, if yes set w)
				if (!sceneManager.windowPol.isShow)
					hintName = "OpenWindowPol";
				else
					targetWindow = sceneManager.windowPol;
				
				break;
			// Unlike GetListok, this step also fetches an item position, that of P_B42Pincet.
			case "GetKarandash":
				if (!sceneManager.windowPol.isShow)
					hintName = "OpenWindowPol";
				else
				{
					targetWindow = sceneManager.windowPol;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B42Pincet");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B42Pincet not found");
				}
				
				break;
			// PutListok and PutKarandash both use windowDoska but point at different held items.
			case "PutListok":
				if (!sceneManager.windowDoska.isShow)
					hintName = "OpenWindowDoska";
				else
				{
					targetWindow = sceneManager.windowDoska;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B42Bumaga");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B42Bumaga not found");
				}
				
				break;
			case "PutKarandash":
				if (!sceneManager.windowDoska.isShow)
					hintName = "OpenWindowDoska";
				else
				{
					targetWindow = sceneManager.windowDoska;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B42Karandash");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B42Karandash not found");
				}
				
				break;
			case "PutButton4":
				if (!sceneManager.windowDver.isShow)
					hintName = "OpenWindowDoor";
				else
				{
					// The three button cases are renamed to PutButton so they share one hint
					// point, and the item position is what tells them apart. For example,
					// PutButton3 with windowDver open ends as PutButton pointing at P_B42Knopka3.
					// With the door window closed, all three become OpenWindowDoor.
					hintName = "PutButton";
					targetWindow = sceneManager.windowDver;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B42Knopka4");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B42Knopka4 not found");
				}
				
				break;
			case "PutButton3":
				if (!sceneManager.windowDver.isShow)
					hintName = "OpenWindowDoor";
				else
				{
					hintName = "PutButton";
					targetWindow = sceneManager.windowDver;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B42Knopka3");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B42Knopka3 not found");
				}
				
				break;
			case "PutButton2":
				if (!sceneManager.windowDver.isShow)
					hintName = "OpenWindowDoor";
				else
				{
					hintName = "PutButton";
					targetWindow = sceneManager.windowDver;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B42Knopka2");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B42Knopka2 not found");
				}
				
				break;
			case "OpenDoorButtons":
				// This step is the only one that does not check a window. It shows the text hint
				// and still looks up the OpenWindowDoor hint point, with a null window and a zero
				// position.
				hintName = "OpenWindowDoor";
				sceneManager.ShowHint("Perhaps the order of the symbols on the sheet of paper will open the door.");
				break;
			}
		}
		else
		{
			// Reached only when no step name came back; a null pair scene leaves hintName empty.
			string navigateScene = GetNavigatePairScene(hudPredms, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
			if (navigateScene != null)
				hintName = "ww" + navigateScene;
		}
		
		// The last assignment to hintName decides the match, so the renames above change which
		// point is found.
		for (int i = 0; i < sceneHintPoints.Length; i++)
		{
			if (sceneHintPoints[i].name == hintName)
			{
				hintIndex = i;
				break;
			}
		}
		
		StartCoroutine(CreateHints(hintIndex, hintName, targetPoint, sceneManager, targetWindow));
		return null;
	}
}
