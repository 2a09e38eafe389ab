/*
 * Chooses and starts a hint for scene 36. GetHintScene36 names a hint from the inventory items.
 * Hints that act in windowAngelochek, windowPredaxranitel, windowKartina or windowShkaf are
 * swapped for the matching open-window hint until that window is shown, and placing hints add the
 * item's screen position. A missing scene hint falls back to the navigation hint, and the name
 * picks the sceneHintPoints entry handed to CreateHints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintManagerScene36 : HintManager
{

	public Scene36Manager sceneManager;
	/// <summary>
	/// Supplies the inventory item names and the item screen positions used below.
	/// </summary>
	public HUDManager hudManager;
	
	public HintManagerScene36()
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
			// Returning here, before any lookup, means no hint is started while the scene blocks
			// operation.
			return null;
		}
		
		string hintName = string.Empty;

			
			string[] predmets = hudManager.GetJacheikaPredmetNames();
			hintName = GetHintScene36(predmets);

		int sceneHintIndex = -1;
		SceneWindow sceneWindow = null;
		Vector2 addedPredmetFlyToPosition = Vector2.zero;
		
		if (!string.IsNullOrEmpty(hintName))
		{
			switch (hintName)
			{
			case "PutPlaskakupci":
				// Until the window is shown, the hint targets opening it, and sceneWindow stays
				// null.
				if (!sceneManager.windowAngelochek.isShow)
				{
					hintName = "OpenWindowAngelochek";
					break;
				}
				sceneWindow = sceneManager.windowAngelochek;			
				// PutPlaskakupci flies the item P_B36Ploskogubci; case labels must equal the exact
				// strings GetHintScene36 returns.
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B36Ploskogubci");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B36Ploskogubci not found");	
				break;
			case "GetAngel":
				if (!sceneManager.windowAngelochek.isShow)
				{
					hintName = "OpenWindowAngelochek";
					break;
				}
				sceneWindow = sceneManager.windowAngelochek;			
				break;
			case "PutAtveorka":
				if (!sceneManager.windowPredaxranitel.isShow)
				{
					// windowPredaxranitel redirects to the point named OpenWindowPredoxranitel,
					// which is spelled differently from the field.
					hintName = "OpenWindowPredoxranitel";
					break;
				}
				sceneWindow = sceneManager.windowPredaxranitel;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B36Otvertka");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B36Otvertka not found");	
				break;
			case "GetElement":
				if (!sceneManager.windowPredaxranitel.isShow)
				{
					hintName = "OpenWindowPredoxranitel";
					break;
				}
				sceneWindow = sceneManager.windowPredaxranitel;			
				break;
			case "PutZvezda1":
				if (!sceneManager.windowKartina.isShow)
				{
					hintName = "OpenWindowKartina";
					break;
				}
				sceneWindow = sceneManager.windowKartina;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B36Zvezda1");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B36Zvezda1 not found");	
				break;
			case "PutZvezda2":
				if (!sceneManager.windowKartina.isShow)
				{
					hintName = "OpenWindowKartina";
					break;
				}
				sceneWindow = sceneManager.windowKartina;			
				addedPredmetFlyToPosition = hudManager.PredmetScreenPosAndSetVizibleGet("P_B36Zvezda2");
				if (addedPredmetFlyToPosition==Vector2.zero) print("Predmet with name P_B36Zvezda2 not found");	
				break;
			case "GetKartinaRuna":
				if (!sceneManager.windowKartina.isShow)
				{
					hintName = "OpenWindowKartina";
					break;
				}
				sceneWindow = sceneManager.windowKartina;			
				break;
			// Both Get hints for windowKartina set only the window.
			case "GetKartinaBalerina":
				if (!sceneManager.windowKartina.isShow)
				{
					hintName = "OpenWindowKartina";
					break;
				}
				sceneWindow = sceneManager.windowKartina;			
				break;
			// ClickShkaf and GetShkafRuna redirect to OpenWindowShkaf while windowShkaf is closed,
			// and otherwise set only the window.
			case "ClickShkaf":
				if (!sceneManager.windowShkaf.isShow)
				{
					hintName = "OpenWindowShkaf";
					break;
				}
				sceneWindow = sceneManager.windowShkaf;			
				break;
			case "GetShkafRuna":
				if (!sceneManager.windowShkaf.isShow)
				{
					hintName = "OpenWindowShkaf";
					break;
				}
				sceneWindow = sceneManager.windowShkaf;			
				break;
			}
		}
		else
		{
			string hintNameFromNavigateScene = GetNavigatePairScene(predmets, sceneManager.id);
			print ("navigateScene >>ww"+hintNameFromNavigateScene);
			// A non-null navigation name N becomes wwN; otherwise hintName stays null or empty.
			if (hintNameFromNavigateScene!=null) hintName = "ww"+hintNameFromNavigateScene;
		}
		for (int i = 0; i<sceneHintPoints.Length; i++)
		{
			if (sceneHintPoints[i].name == hintName)
			{
				sceneHintIndex = i;
				break;
			}
		}
		
		// The index may be -1 and the window null; both are passed to CreateHints unchanged.
		StartCoroutine(CreateHints(sceneHintIndex, hintName, addedPredmetFlyToPosition, sceneManager, sceneWindow));
		return null;
	}

}
