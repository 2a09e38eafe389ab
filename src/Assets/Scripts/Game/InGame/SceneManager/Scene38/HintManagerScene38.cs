/*
 * Chooses and starts a hint for scene 38. GetHintScene38 maps the inventory item names to a hint
 * name. Hints that act in windowRuna or windowKrilya become OpenWindowRuna or OpenWindowKrilya
 * while that window is closed, and placing hints also fetch the screen position of the item that
 * flies in. An empty name is replaced by a navigation hint, and the resulting name selects the
 * sceneHintPoints index passed to CreateHints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene38 : HintManager
{

	/// <summary>
	/// Both references are set outside this class; a null sceneManager throws in IsAllowOperation
	/// and ShowHint.
	/// </summary>
	public Scene38Manager sceneManager;
	public HUDManager hudManager;
	
	public HintManagerScene38()
	{
		
	}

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
		if (!sceneManager.IsAllowOperation())
		{
			return null;
		}
		
		string hintName = string.Empty;

			
			// The same names feed both GetHintScene38 and GetNavigatePairScene.
			string[] predmets = hudManager.GetJacheikaPredmetNames();
			hintName = GetHintScene38(predmets);

		int sceneHintIndex = -1;
		SceneWindow sceneWindow = null;
		Vector2 addedPredmetFlyToPosition = Vector2.zero;
		
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			case "PutPlastinka":
				// The redirect keeps the hint on the window itself; sceneWindow and the position
				// stay at null and zero.
				if (!sceneManager.windowRuna.isShow)
				{
					hintName = "OpenWindowRuna";
					break;
				}
				sceneWindow = sceneManager.windowRuna;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B38Plastinka");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B38Plastinka not found");	
				break;
			case "PutRukoyatka":
				if (!sceneManager.windowRuna.isShow)
				{
					hintName = "OpenWindowRuna";
					break;
				}
				sceneWindow = sceneManager.windowRuna;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B38Rukoyatka");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B38Rukoyatka not found");	
				break;
			case "GetRuna":
				if (!sceneManager.windowRuna.isShow)
				{
					hintName = "OpenWindowRuna";
					break;
				}
				sceneWindow = sceneManager.windowRuna;			
				break;
			case "PutKamen1":
				if (!sceneManager.windowKrilya.isShow)
				{
					hintName = "OpenWindowKrilya";
					break;
				}
				sceneWindow = sceneManager.windowKrilya;			
				// The hint name and the item name are separate strings: PutKamen1 flies
				// P_B38Kristal1 and PutKamen2 flies P_B38Kristal2.
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B38Kristal1");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B38Kristal1 not found");	
				break;
			case "PutKamen2":
				if (!sceneManager.windowKrilya.isShow)
				{
					hintName = "OpenWindowKrilya";
					break;
				}
				sceneWindow = sceneManager.windowKrilya;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B38Kristal2");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B38Kristal2 not found");	
				break;
			case "PutKrilya":
				if (!sceneManager.windowKrilya.isShow)
				{
					hintName = "OpenWindowKrilya";
					break;
				}
				sceneWindow = sceneManager.windowKrilya;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B38Krylya");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B38Krylya not found");	
				break;
			case "PutKuvshin":
				if (!sceneManager.windowKrilya.isShow)
				{
					hintName = "OpenWindowKrilya";
					break;
				}
				sceneWindow = sceneManager.windowKrilya;			
				// PutKuvshin flies the item P_B38ZvezdnayaPyl.
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B38ZvezdnayaPyl");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B38ZvezdnayaPyl not found");	
				break;
			// GetWings and GetRuna set only the window; no item position is fetched.
			case "GetWings":
				if (!sceneManager.windowKrilya.isShow)
				{
					hintName = "OpenWindowKrilya";
					break;
				}
				sceneWindow = sceneManager.windowKrilya;			
				break;
			}
		}
		else
		{
			string hintNameFromNavigateScene = GetNavigatePairScene(predmets, sceneManager.id);
			print ("navigateScene >>ww"+hintNameFromNavigateScene);
			if (hintNameFromNavigateScene!=null) hintName = "ww"+hintNameFromNavigateScene;
		}
		// With several points of the same name, only the first is used; without one, the index is
		// -1.
		for (int i = 0; i<sceneHintPoints.Length; i++)
		{
			if (sceneHintPoints[i].name == hintName)
			{
				sceneHintIndex = i;
				break;
			}
		}
		
		// Starts the hint on this component; ShowHint itself returns null right after.
		StartCoroutine(CreateHints(sceneHintIndex, hintName, addedPredmetFlyToPosition, sceneManager, sceneWindow));
		return null;
	}

}
