/*
 * Determines the hint for the scene run by Scene45Manager. GetHintScene45 turns the held HUD items
 * into one of many steps. Each step is bound to a window. A hidden window redirects the hint to an
 * OpenWindow name, and a shown one becomes the target, with Put steps adding the held item's
 * screen position. ShowCodeHint also shows a text line. When no step is pending, a "ww" navigation
 * hint is tried. The final name picks a hint point for CreateHints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene45 : HintManager
{
	public Scene45Manager sceneManager;
	/// <summary>
	/// The HUD supplies both the item names and the item screen positions used below.
	/// </summary>
	public HUDManager hudManager;
	
	static Dictionary<string, int> tm;
	
	public override bool IsAllowOperation()
	{
		if (!sceneManager.IsAllowOperation())
			return false;
		return true;
	}

	public override IEnumerator ShowHint()
	{
		base.ShowHint();
		
		// Nothing after this runs while the scene manager disallows operations.
		if (!sceneManager.IsAllowOperation())
			return null;
		
		string hintName = string.Empty;
		string[] hudPredms = hudManager.GetJacheikaPredmetNames();
		// A null or empty return selects the navigation branch.
		hintName = GetHintScene45(hudPredms);
		
		int hintIndex = -1;
		
		SceneWindow targetWindow = null;
		Vector2 targetPoint = Vector2.zero;
		
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			case "GetSkotch":
				// check if needed window is show (if not say to player you must see it, if yes set w)
				if (!sceneManager.windowPredaxranitel.isShow)
					hintName = "OpenWindowPredoxranitel";
				else
					targetWindow = sceneManager.windowPredaxranitel;
				
				break;
			// The battery steps use windowTainik, except PutElektrashokBatareikaRazriajena, which
			// uses windowElement.
			case "PutBatareikaNezariajennaya":
				if (!sceneManager.windowTainik.isShow)
					hintName = "OpenWindowTainik";
				else
				{
					targetWindow = sceneManager.windowTainik;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B45Batareyka");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B45Batareyka not found");
				}
				
				break;
			case "GetBatareikaNezariajen":
				if (!sceneManager.windowTainik.isShow)
					hintName = "OpenWindowTainik";
				else
					targetWindow = sceneManager.windowTainik;
				
				break;
			// Points at the held P_B45RuchagChit item once windowPredaxranitel is shown.
			case "PutRichag":
				if (!sceneManager.windowPredaxranitel.isShow)
					hintName = "OpenWindowPredoxranitel";
				else
				{
					targetWindow = sceneManager.windowPredaxranitel;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B45RuchagChit");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B45RuchagChit not found");
				}
				
				break;
			// These three case labels share one body: each checks windowPredaxranitel, targets it
			// with no item point, and keeps its own name for the lookup.
			case "ClickRichagKarotki":
			case "ClickOpenKrishka":
			case "ClickRichagSvetVkluchit":
				if (!sceneManager.windowPredaxranitel.isShow)
					hintName = "OpenWindowPredoxranitel";
				else
					targetWindow = sceneManager.windowPredaxranitel;
				
				break;
			// The held P_B45Snimok item is the target point for this step.
			case "PutRengen":
				if (!sceneManager.windowRengen.isShow)
					hintName = "OpenWindowRengen";
				else
				{
					targetWindow = sceneManager.windowRengen;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B45Snimok");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B45Snimok not found");
				}
				
				break;
			case "PutElektrashokBatareikaRazriajena":
				if (!sceneManager.windowElement.isShow)
					hintName = "OpenWindowElement";
				else
				{
					targetWindow = sceneManager.windowElement;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B45BatareykaRazryajena");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B45BatareykaRazryajena not found");
				}
				
				break;
			case "PutBatareiaZariad":
				if (!sceneManager.windowTainik.isShow)
					hintName = "OpenWindowTainik";
				else
				{
					targetWindow = sceneManager.windowTainik;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B45BatareykaZaryad");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B45BatareykaZaryad not found");
				}
				
				break;
			// The text is shown only when windowTainik is open, and the hint name stays
			// ShowCodeHint. When the window is closed, no text appears and the hint becomes
			// OpenWindowTainik.
			case "ShowCodeHint":
				if (!sceneManager.windowTainik.isShow)
					hintName = "OpenWindowTainik";
				else
				{
					targetWindow = sceneManager.windowTainik;
					sceneManager.ShowHint("I need a code to open it... I've seen it somewhere!");
				}
				
				break;
			// This step checks windowMoneta, and when that window is closed the hint name becomes
			// OpenWindowTainik.
			case "GetMoneta":
				if (!sceneManager.windowMoneta.isShow)
					hintName = "OpenWindowTainik";
				else
					targetWindow = sceneManager.windowMoneta;
				
				break;
			// GetShpric and GetJgut share windowShpric and the OpenWindowNoga fallback.
			case "GetShpric":
				if (!sceneManager.windowShpric.isShow)
					hintName = "OpenWindowNoga";
				else
					targetWindow = sceneManager.windowShpric;
				
				break;
			case "GetJgut":
				if (!sceneManager.windowShpric.isShow)
					hintName = "OpenWindowNoga";
				else
					targetWindow = sceneManager.windowShpric;
				
				break;
			// PutGlaz and GetProbnik both rely on windowProbnik; only PutGlaz adds an item
			// position.
			case "PutGlaz":
				if (!sceneManager.windowProbnik.isShow)
					hintName = "OpenWindowProbnik";
				else
				{
					targetWindow = sceneManager.windowProbnik;
					targetPoint = hudManager.PredmetScreenPosAndSetVizibleGet("P_B45Glaz");
					if (targetPoint == Vector2.zero)
						print("Predmet with name P_B45Glaz not found");
				}
				
				break;
			case "GetProbnik":
				if (!sceneManager.windowProbnik.isShow)
					hintName = "OpenWindowProbnik";
				else
					targetWindow = sceneManager.windowProbnik;
				
				break;
			// This case uses the same window and fallback as the three Click cases.
			case "MG17":
				if (!sceneManager.windowPredaxranitel.isShow)
					hintName = "OpenWindowPredoxranitel";
				else
					targetWindow = sceneManager.windowPredaxranitel;
				
				break;
			}
		}
		else
		{
			// Used only when no step name came back; a null scene leaves the name empty.
			string navigateScene = GetNavigatePairScene(hudPredms, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
			if (navigateScene != null)
				hintName = "ww" + navigateScene;
		}
		
		// The first point whose name matches wins, and -1 stays if none does.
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
