/*
 * Picks and starts the hint for scene 9 from the item names the HUD reports. ShowHint asks
 * GetHintScene9 for a hint point name. For the "Put…" points it also looks up that item's screen
 * position through the HUD; with no name it falls back to a navigation target prefixed with "ww".
 * It then matches the name against sceneHintPoints and passes the index, name and position to
 * CreateHints.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene9 : HintManager {
	public Scene9Manager sceneManager;
	public HUDManager hudManager;

	override public bool IsAllowOperation() {
		if (!sceneManager.IsAllowOperation()) return false;

		return true;
	}
	override public IEnumerator ShowHint() {
		base.ShowHint();
		if (!sceneManager.IsAllowOperation()) {
			return null;
		}

		String pointname = String.Empty;
		string[] predmetNames = hudManager.GetJacheikaPredmetNames();

		pointname = GetHintScene9(predmetNames);

		int hintIndex = -1;
		SceneWindow w = null;
		Vector2 targetPos = Vector2.zero;

		if(!String.IsNullOrEmpty(pointname)) {
			switch(pointname) {
			// No target position is looked up for this point, so it stays Vector2.zero.
			case "SobratGenerator":
				break;
			case "PutLeika":
				targetPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B9Leika");
				// A zero position counts as the item not being found, but the hint still starts
				// with that position.
				if(targetPos == Vector2.zero) {
					print("Predmet with name P_B9Leika not found");
				}
			break;
			case "PutKanistr":
				targetPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B9Kanestra");
				if(targetPos == Vector2.zero) {
					print("Predmet with name P_B9Kanestra not found");
				}
			break;
			case "PutRichag2":
				targetPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B9Richag2");
				if(targetPos == Vector2.zero) {
					print("Predmet with name P_B9Richag2 not found");
				}
			break;
			case "PutRichag3":
				targetPos = hudManager.PredmetScreenPosAndSetVizibleGet("P_B9Richag3");
				if(targetPos == Vector2.zero) {
					print("Predmet with name P_B9Richag3 not found");
				}
			break;
			}
		} else {
			string nav = GetNavigatePairScene(predmetNames, sceneManager.id);
			print("navigateScene >>ww" + nav);
			if(nav != null) {
				pointname = "ww" + nav;
			}
		}

		// If no point has this name, hintIndex stays -1 and that value goes to CreateHints.
		for(int i = 0; i < sceneHintPoints.Length; i++) {
			if(sceneHintPoints[i].name == pointname) {
				hintIndex = i;
				break;
			}
		}

		StartCoroutine(CreateHints(hintIndex, pointname, targetPos, sceneManager, w));
		return null;
	}
}
