/*
 * Picks the next hint for scene 21 from the items in the HUD slots and starts showing it. ShowHint
 * gets a hint name from HintManager.GetHintScene21 using the slot item names. For names tied to a
 * close-up window on Scene21Manager, it either swaps in the name of the hint that opens that
 * window or, if the window is already shown, keeps the window and looks up the screen position of
 * the item to drag. An empty name falls back to a hint that points to another scene. The final
 * name is matched against sceneHintPoints, and the result is handed to CreateHints as a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene21 : HintManager
{
	/// <summary>
	/// Supplies the operation gate, the window references checked below, and the scene id used for
	/// the navigation fallback.
	/// </summary>
	public Scene21Manager sceneManager;
	public HUDManager hudManager;

	
	/// <summary>
	/// Returns the scene manager's answer unchanged; ShowHint repeats the same check before doing
	/// any work.
	/// </summary>
	public override bool IsAllowOperation()
	{
		if (!sceneManager.IsAllowOperation())
		{
			return false;
		}

		return true;
	}

	public override IEnumerator ShowHint()
	{
		base.ShowHint();

		// When the scene manager blocks operations, no hint coroutine is started and null is
		// returned.
		if (!sceneManager.IsAllowOperation())
		{
			return null;
		}

		string hName = string.Empty;

		// The slot item names drive both the scene hint choice and the navigation fallback below.
		string[] predmetNames = hudManager.GetJacheikaPredmetNames();
		hName = HintManager.GetHintScene21(predmetNames);

		// Defaults passed on when no case sets them: -1 stays if no hint point matches the name,
		// and the window and drag position stay null and zero for hints with no shown window or
		// item.
		int hintNumber = -1;
		SceneWindow sWindow = null;
		Vector2 dragObjPosSc = Vector2.zero;

		if (!string.IsNullOrEmpty(hName))
		{
			// A name with no case here goes to the lookup unchanged, with no window and no drag
			// position.
			switch (hName)
			{
				case "GetGiliotin":
					// Every window case follows one pattern. If the window is closed, the hint is
					// renamed to the one that opens it, leaving the window null and the position
					// zero. If it is open, the window is passed on, and Put hints also pass the
					// item's screen position.
					if (!sceneManager.windowListok.isShow)
					{
						hName = "OpenWindowListok";
					}
					else
					{
						sWindow = sceneManager.windowListok;
					}
				break;

				case "GetMoneti":
					if (!sceneManager.windowZerkalo.isShow)
					{
						hName = "OpenWindowZerkalo";
					}
					else
					{
						sWindow = sceneManager.windowZerkalo;
					}
				break;

				case "PutFlakon":
					if (!sceneManager.windowKolba.isShow)
					{
						hName = "OpenWindowFlakon";
					}
					else
					{
						sWindow = sceneManager.windowKolba;
						
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B21Kolba");
						// A zero position is treated as the item not being found in the HUD; it is
						// logged, and zero is still passed on.
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B21Kolba not found");
						}
					}
				break;

				// Uses the same OpenWindowFlakon redirect as PutFlakon, since both depend on
				// windowKolba.
				case "ClickVintil":
					if (!sceneManager.windowKolba.isShow)
					{
						hName = "OpenWindowFlakon";
					}
					else
					{
						sWindow = sceneManager.windowKolba;
					}
				break;

				case "PutKatelokSerebrom":
					if (!sceneManager.windowZerkalo.isShow)
					{
						hName = "OpenWindowZerkalo";
					}
					else
					{
						sWindow = sceneManager.windowZerkalo;
						
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B21KotelokSerebro");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B21KotelokSerebro not found");
						}
					}
				break;

				case "PutSteklo":
					if (!sceneManager.windowZerkalo.isShow)
					{
						hName = "OpenWindowZerkalo";
					}
					else
					{
						sWindow = sceneManager.windowZerkalo;
						
						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B22Steklo");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B22Steklo not found");
						}
					}
				break;

				case "GetZerkalo":
					if (!sceneManager.windowZerkalo.isShow)
					{
						hName = "OpenWindowZerkalo";
					}
					else
					{
						sWindow = sceneManager.windowZerkalo;
					}
				break;

				case "PutMolekul1":
					if (!sceneManager.windowSeif.isShow)
					{
						hName = "OpenWindowSeif";
					}
					else
					{
						// All four molecule hints collapse to one hint point name and differ only
						// in which item is dragged. For example, PutMolekul3 with windowSeif shown
						// gives hint name PutMolekul and the position of P_B21Molekula3.
						hName = "PutMolekul";
						sWindow = sceneManager.windowSeif;

						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B21Molekula1");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B21Molekula1 not found");
						}
					}
				break;

				case "PutMolekul2":
					if (!sceneManager.windowSeif.isShow)
					{
						hName = "OpenWindowSeif";
					}
					else
					{
						hName = "PutMolekul";
						sWindow = sceneManager.windowSeif;

						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B21Molekula2");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B21Molekula2 not found");
						}
					}
				break;

				case "PutMolekul3":
					if (!sceneManager.windowSeif.isShow)
					{
						hName = "OpenWindowSeif";
					}
					else
					{
						hName = "PutMolekul";
						sWindow = sceneManager.windowSeif;

						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B21Molekula3");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B21Molekula3 not found");
						}
					}
				break;

				case "PutMolekul4":
					if (!sceneManager.windowSeif.isShow)
					{
						hName = "OpenWindowSeif";
					}
					else
					{
						hName = "PutMolekul";
						sWindow = sceneManager.windowSeif;

						dragObjPosSc = hudManager.PredmetScreenPosAndSetVizibleGet("P_B21Molekula4");
						if (dragObjPosSc == Vector2.zero)
						{
							print("Predmet with name P_B21Molekula4 not found");
						}
					}
				break;

				case "GetRoze":
					if (!sceneManager.windowSeif.isShow)
					{
						hName = "OpenWindowSeif";
					}
					else
					{
						sWindow = sceneManager.windowSeif;
					}
				break;
			}
		}		
		else
		{
			// Reached only when the scene hint is null or empty. A non-null paired scene becomes a
			// name with the ww prefix, so a value of 22 becomes ww22. If it is null, hName stays
			// empty or null.
			string navigateScene = this.GetNavigatePairScene(predmetNames, sceneManager.id);
			print("navigateScene >>ww" + navigateScene);
			if (navigateScene != null)
			{
				hName = "ww" + navigateScene;
			}
		}

		// Linear search by name: the first match wins, so duplicate names resolve to the lowest
		// index, and no match leaves hintNumber at -1.
		for (int i = 0; i < this.sceneHintPoints.Length; i++)
		{
			if (sceneHintPoints[i].name == hName)
			{
				hintNumber = i;
				break;
			}
		}

		// The hint display runs as its own coroutine; ShowHint itself returns null rather than an
		// iterator.
		StartCoroutine(CreateHints(hintNumber, hName, dragObjPosSc, sceneManager, sWindow));
		return null;
	}
}
