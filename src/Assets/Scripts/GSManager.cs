/*
 * Saves and loads game progress as small XML files under Application.persistentDataPath/GameSaves,
 * with one subfolder per player and a shared Players.xml that lists the players and which one is
 * current. A lazily created singleton reads Players.xml once at construction to pick the current
 * player name, and every per-player path is later built from that name. Scene, minigame, HOG and
 * other states are StateList key/value maps that ReadContent and WriteContent turn into a flat
 * root State element with one text child per key. The typed getters read a whole file and look up
 * one key, falling back to a per-method default, often with a log line, when the file or key is
 * missing. The setters reload the file, change one key and rewrite the whole file, so the other
 * keys are kept.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;

public class GSManager
{
	/// <summary>
	/// Created on the first Instance access; every caller shares this one object and its current
	/// player name.
	/// </summary>
	private static GSManager _instance;

	/// <summary>
	/// Names the GameSaves subfolder that all per-player paths use. InitPlayerData overwrites this
	/// default during construction, and ChangeCurrentPlayerName, DeleteUser and
	/// AddPlayerFreeUserLocalizedAndSetCurrent replace it later.
	/// </summary>
	private string _currentPlayerName = "Player";

	private GSManager ()
	{
		// This runs before Instance creates the GameSaves folder. On a first run Players.xml is
		// absent, ReadContent returns null for it, and the name becomes empty.
		InitPlayerData();
	}

	public static GSManager Instance
	{
		get
		{
			if (_instance == null)
			{
				// The object is built first and the GameSaves folder is ensured afterwards. Player
				// subfolders are not created here, so a player's folder must be made elsewhere
				// before any per-player write, because opening a writer in a missing folder
				// throws.
				_instance = new GSManager();
				string path = GetPathForSave();
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}
			}
			return _instance;
		}
	}

	private static string GetPathForSave()
	{
		return UnityEngine.Application.persistentDataPath + "/GameSaves";
	}

	private static string GetPathForSaveWithSlesh()
	{
		return UnityEngine.Application.persistentDataPath + "/GameSaves/";
	}

	private static string GetPlayerDirPath(string playerName)
	{
		// For the default name "Player" this gives <persistentDataPath>/GameSaves/Player.
		return GetPathForSaveWithSlesh() + playerName;
	}

	private static string GetPlayerDirPathWithSlesh(string playerName)
	{
		return GetPathForSaveWithSlesh() + playerName + "//";
	}

	public void ClearPlayerAllStates()
	{
		// Only files directly inside the current player's folder are deleted, and subfolders are
		// left alone. Directory.GetFiles throws when that folder does not exist.
		string[] filePaths = Directory.GetFiles(GetPathForSaveWithSlesh() + CurrentPlayerName + "/");
		foreach (string filePath in filePaths)
		{
			DeleteFileIfExist(filePath);
		}
	}

	private void DeleteFileIfExist (string fileName)
	{
		// The existence check makes deleting an already missing file a no-op.
		if (File.Exists(fileName))
		{
			File.Delete(fileName);
		}
	}
    
	// mg0
	public void SetMG0ForScene1Done()
	{
		// Read-modify-write: load the whole Scene1 state, or start an empty one if there is no
		// file, set one flag, then rewrite the file with every other key kept. The scene setters
		// below follow the same pattern.
		StateList fsm =  GetSceneState("1");
		if (fsm == null) {
			fsm = new StateList ();
		}
		fsm.ChangeOrAdd("gameDone", "true");
		SetSceneState("1", fsm);
	}

	// scene 36
	public bool GetScene36IsDemonVScene3_1()
	{
		// With no Scene36 file the result is true, but a file that lacks the key gives false. The
		// default therefore depends on whether anything was saved for scene 36 yet.
		StateList fsm =  GetSceneState("36");
		if (fsm == null) {
			return true;
		}
		bool isDemonVScene3_1;
		if(!fsm.TryGetBoolValue("isDemonVScene3_1", out isDemonVScene3_1))
		{
			isDemonVScene3_1 = false;
			Debug.Log("isDemonVScene3_1 state missing");
		}
		return isDemonVScene3_1;
	}

	public bool GetScene36IsDemonDie()
	{
		// Same defaults as the getter above: true with no file, false when the key is missing.
		StateList fsm =  GetSceneState("36");
		if (fsm == null) {
			return true;
		}
		bool isDemonDie;
		if(!fsm.TryGetBoolValue("isDemonDie", out isDemonDie))
		{
			isDemonDie = false;
			Debug.Log("isDemonDie state missing");
		}
		return isDemonDie;
	}

	public void SetScene36DemonVScene3_1()
	{
		StateList fsm =  GetSceneState("36");
		if (fsm == null) {
			fsm = new StateList ();
		}
		fsm.ChangeOrAdd("isDemonVScene3_1", "true");
		SetSceneState("36", fsm);
	}

	public void SetScene36IDemonDie()
	{
		StateList fsm =  GetSceneState("36");
		if (fsm == null) {
			fsm = new StateList ();
		}
		fsm.ChangeOrAdd("isDemonDie", "true");
		SetSceneState("36", fsm);
	}

	// scene 2
	public bool GetDoorInww2IsOpen()
	{
		// Both isKriljaNaDveri and isStatujaNaDveri must be stored true. A missing file, or either
		// key missing or false, gives false. The second key is read only after the first one
		// passes.
		StateList fsm =  GetSceneState("2");
		if (fsm == null) {
			return false;
		}
		bool isDoorOpen = false;
		if(!fsm.TryGetBoolValue("isKriljaNaDveri", out isDoorOpen))
		{
			isDoorOpen = false;
			Debug.Log("isWingsNaDveri state missing");
		}
		if (!isDoorOpen) {
			return false;
		}
		bool state2 = false;
		if (!fsm.TryGetBoolValue ("isStatujaNaDveri", out state2)) {
			state2 = false;
			Debug.Log("isStatujaNaDveri state missing");
		}
		if (!state2) {
			return false;
		}
		return true;
	}

	// scene 4
	public bool GetScene4DerjavaIsPresent()
	{
		// Present by default: both a missing Scene4 file and a missing key return true, so only a
		// stored false makes it absent.
		StateList fsm =  GetSceneState("4");
		if (fsm == null) {
			return true;
		}
		bool derjavaIsPresent;
		if(!fsm.TryGetBoolValue("_isDerjavaPresent", out derjavaIsPresent))
		{
			derjavaIsPresent = true;
			Debug.Log("_isDerjavaPresent state missing");
		}
		return derjavaIsPresent;
	}

	public void SetScene4DerjavaVziat()
	{
		StateList fsm =  GetSceneState("4");
		if (fsm == null) {
			fsm = new StateList ();
		}
		// False is stored instead of the key being removed, because a missing key would read back
		// as present.
		fsm.ChangeOrAdd("_isDerjavaPresent", "false");
		SetSceneState("4", fsm);
	}

	// scene 5
	public bool GetScene5KaronaIsPresent()
	{
		// Same present-by-default rule as the scene 4 getter, applied to _isKaronaPresent.
		StateList fsm =  GetSceneState("5");
		if (fsm == null) {
			return true;
		}
		bool kaplIsPresent;
		if(!fsm.TryGetBoolValue("_isKaronaPresent", out kaplIsPresent))
		{
			kaplIsPresent = true;
			Debug.Log("_isKaronaPresent state missing");
		}
		return kaplIsPresent;
	}

	public void SetScene5KaronaVziat()
	{
		StateList fsm =  GetSceneState("5");
		if (fsm == null) {
			fsm = new StateList ();
		}
		fsm.ChangeOrAdd("_isKaronaPresent", "false");
		SetSceneState("5", fsm);
	}

	public void SetScene5DverOtkrito()
	{
		StateList fsm =  GetSceneState("5");
		if (fsm == null) {
			fsm = new StateList ();
		}
		fsm.ChangeOrAdd("isDverOtkrito", "true");
		SetSceneState("5", fsm);
	}

	public bool GetScene5DverOtkrito()
	{
		StateList fsm =  GetSceneState("5");
		if (fsm == null) {
			return false;
		}
		bool value;
		if(!fsm.TryGetBoolValue("isDverOtkrito", out value))
		{
			value = false;
			Debug.Log("isDverOtkrito state missing");
		}
		return value;
	}

	// scene 6
	public bool GetScene6Runa3InPresent()
	{
		// Reads the state saved under id "6_1", which is the file Scene6_1.xml, not Scene6.xml.
		StateList fsm =  GetSceneState("6_1");
		if (fsm == null) {
			return false;
		}
		bool state;
		if(!fsm.TryGetBoolValue("isRuna3InPresent", out state))
		{
			state = false;
			Debug.Log("isRuna3InPresent state missing");
		}
		return state;
	}

	// mg2
	public void SetMG2ForScene9Done()
	{
		StateList fsm =  GetSceneState("9");
		if (fsm == null) {
			fsm = new StateList ();
		}
		fsm.ChangeOrAdd("gameDone", "true");
		SetSceneState("9", fsm);
	}

	// scene 4
	public bool GetScene4IsSvet1EtajaVkluchon()
	{
		// Answers from the open map levels list instead of a scene file. Only the stored values
		// are searched and the keys are ignored. The result is true when any value equals "ww10".
		StateList currentlyOpened = Instance.GetOpenMapLevels();
		// to list
		List<string> currentStrList = new List<string>();
		foreach (KeyValuePair<string, string> strPair in currentlyOpened)
		{
			currentStrList.Add(strPair.Value);
		}
		return currentStrList.Exists(element => element == "ww10");
	}

	// scene 10
	public bool GetScene10IsSvet2EtajaVkluchon()
	{
		// Same value search as GetScene4IsSvet1EtajaVkluchon, looking for "ww23".
		StateList currentlyOpened = Instance.GetOpenMapLevels();
		// to list
		List<string> currentStrList = new List<string>();
		foreach (KeyValuePair<string, string> strPair in currentlyOpened)
		{
			currentStrList.Add(strPair.Value);
		}

		return currentStrList.Exists(element => element == "ww23");
	}

	// mg13
	public void SetMG13ForScene11Done()
	{
		// All scene 11 flags share Scene11.xml, so each scene 11 setter reloads the file to keep
		// the flags the others wrote.
		StateList fsm =  GetSceneState("11");
		if (fsm == null) {
			fsm = new StateList ();
		}
		fsm.ChangeOrAdd("isDverPodvalaOtkrito", "true");
		SetSceneState("11", fsm);
	}

	// mg3 scene 11
	public void SetMG3ForScene11KortinaNameste()
	{
		StateList fsm =  GetSceneState("11");
		if (fsm == null) {
			fsm = new StateList ();
		}
		fsm.ChangeOrAdd("isKartinaNameste", "true");
		SetSceneState("11", fsm);
	}

	// mg3 scene 11
	public bool GetMG3ForScene11KortinaNameste()
	{
		StateList fsm =  GetSceneState("11");
		if (fsm == null) {
			return false;
		}
		bool isMG3Done;
		if(!fsm.TryGetBoolValue("isKartinaNameste", out isMG3Done))
		{
			isMG3Done = false;
			Debug.Log("isKartinaNameste state missing");
		}
		return isMG3Done;
	}

	// mg3 scene 11
	public void SetMG3ForScene11KartinaMGZaDone()
	{
		StateList fsm =  GetSceneState("11");
		if (fsm == null) {
			fsm = new StateList ();
		}
		fsm.ChangeOrAdd("isTainikOtkrit", "true");
		SetSceneState("11", fsm);
	}

	// scene 11
	public bool GetScene11DverSChasamiIsOpen()
	{
		StateList fsm =  GetSceneState("11");
		if (fsm == null) {
			return false;
		}
		bool isOpen;
		if(!fsm.TryGetBoolValue("isGoTo15DverOtkrit", out isOpen))
		{
			isOpen = false;
			Debug.Log("isGoTo15DverOtkrit state missing");
		}
		return isOpen;
	}

	public void SetScene11DverSChasamiOpen()
	{
		StateList fsm =  GetSceneState("11");
		if (fsm == null) {
			fsm = new StateList ();
		}
		fsm.ChangeOrAdd("isGoTo15DverOtkrit", "true");
		SetSceneState("11", fsm);
	}

	// mg5
	public void SetMG5ForScene11Done()
	{
		// The flag is written to Scene13.xml, not Scene11.xml.
		StateList fsm =  GetSceneState("13");
		if (fsm == null) {
			fsm = new StateList ();
		}
		fsm.ChangeOrAdd("isMG5Done", "true");
		SetSceneState("13", fsm);
	}

	public bool GetScene16DverOpen()
	{
		// The key name isDverOtkrito is also used for scene 5. The two values stay separate only
		// because this one lives in Scene16.xml.
		StateList fsm =  GetSceneState("16");
		if (fsm == null) {
			return false;
		}
		bool isDverOtkrito = false;
		if(!fsm.TryGetBoolValue("isDverOtkrito", out isDverOtkrito))
		{
			isDverOtkrito = false;
			Debug.Log("isDverOtkrito state missing");
		}
		return isDverOtkrito;
	}

	// scene 17
	public bool GetScene17IsSvetVkluchonDlyaScene18()
	{
		// Same value search over the open map levels, looking for "ww18".
		StateList currentlyOpened = Instance.GetOpenMapLevels();
		// to list
		List<string> currentStrList = new List<string>();
		foreach (KeyValuePair<string, string> strPair in currentlyOpened)
		{
			currentStrList.Add(strPair.Value);
		}
		return currentStrList.Exists(element => element == "ww18");
	}

	// scene 29
	public bool GetScene29ReshotkaOtkrito()
	{
		StateList fsm =  GetSceneState("29");
		if (fsm == null) {
			return false;
		}
		bool hashka = false;
		if(!fsm.TryGetBoolValue("isReshotkaOtkrit", out hashka))
		{
			hashka = false;
			Debug.Log("isReshotkaOtkrit state missing");
		}
		return hashka;
	}

	public bool GetScene29DoskiNaReshotke()
	{
		// Defaults to true both when Scene29.xml is absent and when the key is missing, unlike
		// GetScene29ReshotkaOtkrito, which defaults to false.
		StateList fsm =  GetSceneState("29");
		if (fsm == null) {
			return true;
		}
		bool hashka = true;
		if(!fsm.TryGetBoolValue("isDoskiNaReshotke", out hashka))
		{
			hashka = true;
			Debug.Log("isDoskiNaReshotke state missing");
		}
		return hashka;
	}

	// scene 38
	public bool GetScene38IsOpen()
	{
		// Same value search over the open map levels, looking for "ww38".
		StateList currentlyOpened = Instance.GetOpenMapLevels();
		// to list
		List<string> currentStrList = new List<string>();
		foreach (KeyValuePair<string, string> strPair in currentlyOpened)
		{
			currentStrList.Add(strPair.Value);
		}
		return currentStrList.Exists(element => element == "ww38");
	}

	// scene 45
	public bool GetScene45ISRengenNameste()
	{
		StateList fsm =  GetSceneState("45");
		if (fsm == null) {
			return false;
		}
		bool isRengenNameste = false;
		if(!fsm.TryGetBoolValue("isRengenPresent", out isRengenNameste))
		{
			isRengenNameste = false;
			Debug.Log("isRengenPresent state missing");
		}
		return isRengenNameste;
	}

	// hog
	public bool GetHOGHaseActiveCase(int hogIndex)
	{
		// True only when the HOG file exists, holds an integer activeCaseIndex, and that index is
		// not -1, which is treated as no active case.
		StateList hogState = Instance.GetHOGState (hogIndex);
		if (hogState == null) {
			return false;
		}
		int activeCase = -1;
		if(!hogState.TryGetIntValue("activeCaseIndex", out activeCase))
		{
			return false;
		}
		if (activeCase == -1) {
			return false;
		}
		return true;
	}




	public int GetHogActiveCaseIndex(int hogIndex)
	{
		// Returns the stored zero-based index, or -1 when there is no file or no readable key. For
		// example, after SetHOGCaseActive(h, 3) this returns 2.
		StateList hogState = Instance.GetHOGState (hogIndex);
		if (hogState == null) {
			return -1;
		}
		int activeCase = -1;
		if(!hogState.TryGetIntValue("activeCaseIndex", out activeCase))
		{
			return -1;
		}
		if (activeCase == -1) {
			return -1;
		}
		return activeCase;

	}

	public bool SetHOGCaseActive(int hogIndex, int caseIndex)
	{
		// Callers pass a one-based case number, but it is stored zero-based. So 3 becomes 2, and
		// the done flag checked is case2_done.
		caseIndex =  caseIndex  - 1;

		StateList hogState = Instance.GetHOGState (hogIndex);
		if (hogState == null) {
			// First activation for this HOG: the new file holds only activeCaseIndex, with no done
			// flags or panel states, and no done check is made.
			hogState = new StateList ();
			hogState.Add ("activeCaseIndex", caseIndex);
			Instance.SetHOGState (hogIndex, hogState);
			return true;
		} else {
			bool caseDone = false;
			// A missing done flag is logged as an error and treated as not done, so activation
			// goes ahead.
			if(!hogState.TryGetBoolValue("case" + caseIndex + "_done", out caseDone))
			{
				Debug.LogError("very bad, case not present==>" + "case" + caseIndex + "_done");
				caseDone = false;
			}
			// A case that is already finished is refused: false is returned and the file is left
			// unchanged.
			if(caseDone)
			{
				return false;
			}
			hogState.ChangeOrAdd ("activeCaseIndex", caseIndex);
			// Sets panelState0 through panelState7 to -1, so the newly active case starts with
			// eight cleared panel slots.
			for(int i = 0; i < 8; i++)
			{
				hogState.ChangeOrAdd("panelState" + i, -1);

			}
			Instance.SetHOGState (hogIndex, hogState);
			return true;
		}

	}

	public void SaveMeAsCurrentScene(string name)
	{
		// Builds a fresh single-key state, so CurrentSceneName.xml is replaced as a whole.
		// GetCurrentSceneName reads it back.
		StateList toWrite = new StateList ();
		toWrite.Add ("currentSceneName", name);
		WriteContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "CurrentSceneName.xml", toWrite, "Lase scene, current scene.");
	}

	public string GetCurrentSceneName()
	{
		StateList settings = ReadContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "CurrentSceneName.xml");
		// Null means no scene has been saved yet, either because the file is missing or because it
		// lacks the key.
		if (settings == null) {
			return null;
		}
		string retScene = string.Empty;
		if(!settings.TryGetValue("currentSceneName", out retScene))
		{
			return null;
		}
		return retScene;
	}

// minigames
	public bool GetMG1MedalionPresent()
	{
		StateList mg1State = GetMGState (1);
		// Defaults to true both when there is no MG1 file and when the file lacks
		// isMedalionPresent.
		bool medalionPresence = true;
		if (mg1State != null) {
			if(!mg1State.TryGetBoolValue("isMedalionPresent", out medalionPresence))
			{
				medalionPresence = true;
				Debug.Log("isMedalionPresent is not present saves");
			}
		}
		return medalionPresence;
	}



	// MG4
	// books present
	public bool GetMG4IsKniga1Nameste()
	{
		// The minigame getters below share one shape: read MG<n>.xml through GetMGState, return
		// false when the file is absent, and fall back to a default with a log line when the key
		// is missing.
		StateList mg4State = GetMGState (4);
		if (mg4State == null) {
			return false;
		}
		bool isBook1 = false;
		if(!mg4State.TryGetBoolValue("_isMissingBook1Present", out isBook1))
		{
			isBook1 = false;
			Debug.Log("_isMissingBook1Present state missing");
		}
		return isBook1;
	}

	public bool GetMG4IsKniga2Nameste()
	{
		StateList mg4State = GetMGState (4);
		if (mg4State == null) {
			return false;
		}
		bool isBook2 = false;
		if(!mg4State.TryGetBoolValue("_isMissingBook2Present", out isBook2))
		{
			isBook2 = false;
			Debug.Log("_isMissingBook2Present state missing");
		}
		return isBook2;
	}

	public bool GetMG4Done()
	{
		StateList mg4State = GetMGState (4);
		if (mg4State == null) {
			return false;
		}
        bool mgDone = false;
		if(!mg4State.TryGetBoolValue("isMGDone", out mgDone))
		{
			mgDone = false;
			Debug.Log("isMGDone state missing");
		}
		return mgDone;
	}


	// mg 6
	public bool GetMG6Done()
	{
		StateList mg6State = GetMGState (6);
		if (mg6State == null) {
			return false;
		}
		bool mgDone = false;
		if(!mg6State.TryGetBoolValue("isMGDone", out mgDone))
		{
			mgDone = false;
			Debug.Log("isMGDone state missing");
		}
		return mgDone;
	}

	// mg 8
	public bool GetMG8Done()
	{
		StateList mg8State = GetMGState (8);
		if (mg8State == null) {
			return false;
		}
		bool mgDone = false;
		if(!mg8State.TryGetBoolValue("isMGDone", out mgDone))
		{
			mgDone = false;
			Debug.Log("isMGDone state missing");
		}
		return mgDone;
	}

	// mg 9
	public bool GetMG9DiskPresent()
	{
		StateList mg9sate = GetMGState (9);
		if (mg9sate == null) {
			return false;
		}
		bool present= false;
		if(!mg9sate.TryGetBoolValue("isDiskPresent", out present))
		{
			present = false;
			Debug.Log("isDiskPresent state missing");
		}
		return present;
	}

	public bool GetMG9Done()
	{
		StateList mg8State = GetMGState (9);
		if (mg8State == null) {
			return false;
		}
		bool mgDone = false;
		if(!mg8State.TryGetBoolValue("isMGDone", out mgDone))
		{
			mgDone = false;
			Debug.Log("isMGDone state missing");
		}
		return mgDone;
	}

	// mg 10
	public bool GetMG10Done()
	{
		StateList mg10State = GetMGState (10);
		if (mg10State == null) {
			return false;
		}
		bool mgDone = false;
		if(!mg10State.TryGetBoolValue("isMGDone", out mgDone))
		{
			mgDone = false;
			Debug.Log("isMGDone state missing");
		}
		return mgDone;
	}

	// mg 11
	public bool GetMG11Done()
	{
		StateList mg11State = GetMGState (11);
		if (mg11State == null) {
			return false;
		}
		bool mgDone = false;
		if(!mg11State.TryGetBoolValue("isMGDone", out mgDone))
		{
			mgDone = false;
			Debug.Log("isMGDone state missing");
		}
		return mgDone;
	}

	// mg 12
	// key present
	public bool GetMG12KluchPresent()
	{
		StateList mg12State = GetMGState (12);
		if (mg12State == null) {
			return false;
		}
		// Unlike the other minigame getters, a missing file gives false but a file without
		// isKeyPresent gives true.
		bool mg12KluchPresent = true;
		if(!mg12State.TryGetBoolValue("isKeyPresent", out mg12KluchPresent))
		{
			mg12KluchPresent = true;
			Debug.Log("isKeyPresent state missing");
		}
		return mg12KluchPresent;
	}

	// mg 14
	public bool GetMG14Done()
	{
		StateList mg14State = GetMGState (14);
		if (mg14State == null) {
			return false;
		}
		bool mgDone = false;
		if(!mg14State.TryGetBoolValue("isMGDone", out mgDone))
		{
			mgDone = false;
			Debug.Log("isMGDone state missing");
		}
		return mgDone;
	}

	// mg 15

	public bool GetMG15Done()
	{
		StateList mg15State = GetMGState (15);
		if (mg15State == null) {
			return false;
		}
		bool mgDone = false;
		if(!mg15State.TryGetBoolValue("isMGDone", out mgDone))
		{
			mgDone = false;
			Debug.Log("isMGDone state missing");
		}
		return mgDone;
	}

	// mg 16
	public bool GetMG16Done()
	{
		StateList mg16State = GetMGState (16);
		if (mg16State == null) {
			return false;
		}
		bool mgDone = false;
		if(!mg16State.TryGetBoolValue("isMGDone", out mgDone))
		{
			mgDone = false;
			Debug.Log("isMGDone state missing");
		}
		return mgDone;
	}

	public bool GetMG16PazlPresent()
	{
		StateList mg16State = GetMGState (16);
		if (mg16State == null) {
			return false;
		}
		bool pazlPresent = false;
		if(!mg16State.TryGetBoolValue("isPuzlPrezent", out pazlPresent))
		{
			pazlPresent = false;
			Debug.Log("isPuzlPrezent state missing");
		}
		return pazlPresent;
	}

	// mg17
	public bool GetMG17Done()
	{
		StateList mg17State = GetMGState (17);
		if (mg17State == null) {
			return false;
		}
		bool mgDone = false;
		if(!mg17State.TryGetBoolValue("isMGDone", out mgDone))
		{
			mgDone = false;
			Debug.Log("isMGDone state missing");
		}
		return mgDone;
	}

	// mg18
	public bool GetMG18UpBookPresent()
	{
		StateList mg18State = GetMGState (18);
		if (mg18State == null) {
			return false;
		}
		bool state = false;
		if(!mg18State.TryGetBoolValue("isUpBookPresent", out state))
		{
			state = false;
			Debug.Log("isUpBookPresent state missing");
		}
		return state;
	}
	public bool GetMG18DownBookPresent()
	{
		StateList mg18State = GetMGState (18);
		if (mg18State == null) {
			return false;
		}
		bool state = false;
		if(!mg18State.TryGetBoolValue("isDownBookPresent", out state))
		{
			state = false;
			Debug.Log("isDownBookPresent state missing");
		}
		return state;
	}

	public bool GetMG18Done()
	{
		StateList mg18State = GetMGState (18);
		if (mg18State == null) {
			return false;
		}
		bool mgDone = false;
		if(!mg18State.TryGetBoolValue("isMGDone", out mgDone))
		{
			mgDone = false;
			Debug.Log("isMGDone state missing");
		}
		return mgDone;
	}

	public void SetSceneState(string id, StateList sl)
	{
		// Scene ids are strings, so an id such as "6_1" maps directly to Scene6_1.xml. The comment
		// text becomes an XML comment at the top of the file.
		WriteContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "Scene" + id + ".xml", sl, "State for Scene " + id + " ");
	}

	public StateList GetSceneState(string id)
	{
		// Returns null when the file does not exist, which the getters above treat as nothing
		// saved yet.
		return ReadContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "Scene" + id + ".xml");
	}

	public void SetHOGState(int id, StateList sl)
	{
		// The HOG, HUD, journal, map level, jacheika and minigame accessors below each map to one
		// file in the current player's folder. The file is fully replaced on each set and returned
		// as null when absent.
		WriteContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "HOG" + id + ".xml", sl, "State for HOG " + id + " ");
	}

	public StateList GetHOGState(int id)
	{
		return ReadContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "HOG" + id + ".xml");
	}

	public void SetHUDState(StateList sl)
	{
		WriteContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "HUD.xml", sl, "State for HUD");
	}

	public StateList GetHUDState()
	{
		return ReadContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "HUD.xml");
	}


	public StateList GetJournalPages()
	{
		return ReadContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "JounalPages.xml");
	}

	public void SetJournalPages(StateList sl)
	{
		WriteContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "JounalPages.xml", sl, "Journal pages");
	}

	public StateList GetOpenMapLevels()
	{
		return ReadContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "OpenMapLevels.xml");
	}

	public void SetOpenMapLevels(StateList sl)
	{
		WriteContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "OpenMapLevels.xml", sl, "Open Levels");
	}

	public void SetJacheikaState(StateList sl)
	{
		WriteContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "jacheika.xml", sl, "State for HUD Jacheika");
	}

	public StateList GetJacheikaState()
	{
		return ReadContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "jacheika.xml");
	}

	public void SetMGState(int id, StateList sl)
	{
		WriteContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "MG" + id + ".xml", sl, "State for MiniGame " + id + " ");
	}

	public StateList GetMGState(int id)
	{
		return ReadContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "MG" + id + ".xml");
	}

	// player names
	public string CurrentPlayerName
	{
		get
		{
			return _currentPlayerName;
		}
	}

	public void ChangeCurrentPlayerName(string playerName)
	{
		// Only changes which folder later reads and writes use. Players.xml is not rewritten and
		// no folder is created.
		_currentPlayerName = playerName;
	}

	private void InitPlayerData()
	{
		 // The current player is the name at index currentPlayerId in Players.xml. A value of -1,
		 // from a missing file or a missing id, leaves the name empty.
		 Pair<List<string>, int> pair    = GetUserNamesList();
		List<string> userList   = pair.First;
		int currentPlayerId     = pair.Second;
		if (currentPlayerId == -1) {
			_currentPlayerName = string.Empty;
		} else {
			_currentPlayerName = userList[currentPlayerId];
		}
	}

	public Pair<List<string>, int>  GetUserNamesList()
	{
		List<string> userList = new List<string> ();
		int currentPlayerId = -1;
		StateList settings = ReadContent (GetPathForSaveWithSlesh()  + "Players.xml");
		if (settings != null) {
			int count = 0;
			// A missing count reads as zero players.
			if(!settings.TryGetIntValue("count", out count))
			{
				count = 0;
			}

			for(int i = 0; i < count; i++)
			{
				string name = null;
				// Entries are keyed _0, _1 and so on, because an XML element name cannot start
				// with a digit. Missing entries are skipped, so with count 3 and _1 absent the
				// list holds the names from _0 and _2, and later positions shift down by one.
				if(!settings.TryGetValue("_" + i.ToString(), out name))
				{

				}
				if(name != null)
				{
					userList.Add(name);
				}
			}
			// currentPlayerId is returned as stored and is not checked against the list length.
			if (!settings.TryGetIntValue ("currentPlayerId", out currentPlayerId)) {
				currentPlayerId = -1;
			}
		}
		return new Pair<List<string>, int> (userList, currentPlayerId);
	}

	public void SetUserNamesList(List<string> userList, int currentPlayerId)
	{
		// A fresh StateList replaces the whole Players.xml: count, then _0 through _{count-1},
		// then currentPlayerId.
		StateList settings = new StateList ();
		int count = userList.Count;

		settings.Add("count", count);

		for(int i = 0; i < count; i++)
		{
			settings.Add("_" + i.ToString(), userList[i]);
		}

		settings.Add ("currentPlayerId", currentPlayerId);

		WriteContent (GetPathForSaveWithSlesh()  + "Players.xml", settings, "Players list");
	}

	private void AddPlayerFreeUserLocalizedAndSetCurrent()
	{
		List<string> userList = new List<string> ();
		// Rebuilds the name list the same way GetUserNamesList does, but ignores currentPlayerId.
		StateList settings = ReadContent (GetPathForSaveWithSlesh()  + "Players.xml");
		if (settings != null) {
			int count = 0;
			if(!settings.TryGetIntValue("count", out count))
			{
				count = 0;
			}
			
			for(int i = 0; i < count; i++)
			{
				string name = null;
				if(!settings.TryGetValue("_" + i.ToString(), out name))
				{
					
				}
				if(name != null)
				{
					userList.Add(name);
				}
			}
		}
		// Keeps only the first player: every later entry is dropped from the list saved below. For
		// example, [A, B, C] becomes [A].
		while (userList.Count > 1) {
			userList.RemoveAt(1);
		}
		Debug.Log (userList.Count);
		if(userList.Count == 0)
		{
			// With no players, the localized default name becomes the only player. Its folder is
			// removed if present and then recreated, and index 0 is saved as current.
			userList.Add(LocalizationManager.Instance.GetPlayerLocalized());
			string dirPath = GetPlayerDirPath(userList[0]);
			if (Directory.Exists(dirPath)) {
				Directory.Delete(dirPath);
			}
			Directory.CreateDirectory (dirPath);

			SetUserNamesList(userList, userList.Count - 1);
		}
		else if(userList.Count == 1)
		{
			// With one player, that player's folder is created if needed and then moved to the
			// localized default name when the names differ, so the saved files follow the rename.
			string dirFrom = userList[0];
			string dirTo  = LocalizationManager.Instance.GetPlayerLocalized();
			string dirFromPath = GetPlayerDirPath(dirFrom);
			if(!Directory.Exists(dirFromPath))
			{
				Directory.CreateDirectory(dirFromPath);
			}

			Debug.Log (dirFrom);
			Debug.Log (dirTo);

			if(dirFrom != dirTo)
			{
				string dirToPath = GetPlayerDirPath(dirTo);
				Directory.Move(dirFromPath, dirToPath);
			}

			// The list entry takes the localized name too, and index 0 is saved as current.
			userList[0] = LocalizationManager.Instance.GetPlayerLocalized();
			SetUserNamesList(userList, userList.Count - 1);
		}
		// After the trimming above the list holds exactly one entry, so this always picks the
		// single remaining player.
		_currentPlayerName = userList[0];
	}

	// if true - added, if false - already exist
	public bool AddNewUserAndSetCurrent(string newPlayerName)
	{
		List<string> userList = new List<string> ();
		StateList settings = ReadContent (GetPathForSaveWithSlesh()  + "Players.xml");
		if (settings != null) {
			int count = 0;
			if(!settings.TryGetIntValue("count", out count))
			{
				count = 0;
			}
			
			for(int i = 0; i < count; i++)
			{
				string name = null;
				if(!settings.TryGetValue("_" + i.ToString(), out name))
				{
					
				}
				if(name != null)
				{
					userList.Add(name);
				}
			}
		}
		// find presence player
		int presencePlayerId = userList.FindIndex(element => element == newPlayerName);
		// An exact, case-sensitive match on an existing name returns false and changes nothing.
		if (presencePlayerId != -1) {
			return false;
		}
		// add new player and set it as current
		userList.Add (newPlayerName);
		string dirPath = GetPlayerDirPath (newPlayerName);
		// CreateDirectory does nothing when the folder already exists, so any files already in it
		// stay.
		Directory.CreateDirectory (dirPath);
		// The new player's index, the last position in the list, is saved as currentPlayerId in
		// Players.xml.
		SetUserNamesList (userList, userList.Count - 1);

		return true;
	}

	public void DeleteUser(int playerId)
	{
		List<string> userList = new List<string> ();
		StateList settings = ReadContent (GetPathForSaveWithSlesh()  + "Players.xml");
		// With no Players.xml there is nothing to delete.
		if (settings == null) {
			return;
		}
		int count = 0;
		if(!settings.TryGetIntValue("count", out count))
		{
			count = 0;
		}
		
		for(int i = 0; i < count; i++)
		{
			string name = null;
			if(!settings.TryGetValue("_" + i.ToString(), out name))
			{
				
			}
			if(name != null)
			{
				userList.Add(name);
			}
		}

		// no such player
		if (playerId < 0 || playerId >= userList.Count) {
			// playerId indexes the list rebuilt above, so skipped missing entries shift the ids.
			// An out-of-range id returns without writing anything.
			return;
		}
		string deletedName = userList [playerId];
		userList.RemoveAt (playerId);
		// The first remaining player becomes current, or none if the list is now empty. For
		// example, [A, B, C] with playerId 1 saves [A, C] with current 0 and makes A the current
		// player.
		int currentId = -1;
		if (userList.Count > 0) {
			currentId = 0;
		}
		SetUserNamesList (userList, currentId);
		if (currentId == -1) {
			_currentPlayerName = string.Empty;
		} else {
			_currentPlayerName = userList [currentId];
		}
		// The folder is deleted recursively only after Players.xml has been rewritten, so a
		// failure here leaves the list already updated.
		string dirPath = GetPlayerDirPath (deletedName);
		if (Directory.Exists (dirPath)) {
			Directory.Delete(dirPath, true);
		}
	}

	// cluster
	public void SetClusterState(StateList sl)
	{
		// Cluster and the state accessors that follow use the same pattern: one file in the
		// current player's folder.
		WriteContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "Cluster.xml", sl, "Cluster");
	}
	
	public StateList GetClusterState()
	{
		return ReadContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "Cluster.xml");
	}

	public void SetBeforeClusterScenename(StateList sl)
	{
		WriteContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "ClusterLastScene.xml", sl, "Cluster last scene");
	}
	
	public StateList GetBeforeClusterScenename()
	{
		return ReadContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "ClusterLastScene.xml");
	}

	public void SetFlurryLastTimeState(StateList sl)
	{
		WriteContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "FlurryLastTime.xml", sl, "FlurryLastTime");
	}

	public StateList GetFlurryLastTimeState()
	{
		return ReadContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "FlurryLastTime.xml");
	}

	public void SetRateControllerState(StateList sl)
	{
		WriteContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "RateController.xml", sl, "RateController");
	}
	
	public StateList GetRateControllerState()
	{
		return ReadContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "RateController.xml");
	}

	public void AddPredmetFromHOS(string predmetName, string predmetImage)
	{
		// A fresh state overwrites any pending entry, so only one name and image pair is held at a
		// time.
		StateList toWrite = new StateList ();
		toWrite.Add("PredmetName", predmetName);
		toWrite.Add("PredmetImage", predmetImage);
		WriteContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "AddPredmetFromHOS.xml", toWrite, "State for Predmet Adder from HOS");
	}

	public Pair<string, string> GetPredmetAdderState()
	{
		// Read once: when both keys are found the file is deleted before returning, so a second
		// call returns null. The pair holds the image first and the name second.
		StateList ret =  ReadContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "AddPredmetFromHOS.xml");
		if (ret == null) {
			return null;
		}
		string predmetName = string.Empty;
		if (!ret.TryGetValue ("PredmetName", out predmetName)) {
			return null;
		}
		string predmetImage = string.Empty;
		if (!ret.TryGetValue ("PredmetImage", out predmetImage)) {
			return null;
		}
		File.Delete (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "AddPredmetFromHOS.xml");
		return new Pair<string, string> (predmetImage, predmetName);

	}

	public void OfferPredmetSet(string predmetName, string predmetImage)
	{
		StateList toWrite = new StateList ();
		toWrite.Add("PredmetName", predmetName);
		toWrite.Add("PredmetImage", predmetImage);
		WriteContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "OfferPredmet.xml", toWrite, "State for Predmet Adder from HOS");
	}
	
	public Pair<string, string> OfferPredmetGet()
	{
		// Unlike GetPredmetAdderState, reading leaves OfferPredmet.xml in place until
		// OfferPredmetRemove deletes it. The pair again holds the image first and the name second.
		StateList ret =  ReadContent (GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "OfferPredmet.xml");
		if (ret == null) {
			return null;
		}
		string predmetName = string.Empty;
		if (!ret.TryGetValue ("PredmetName", out predmetName)) {
			return null;
		}
		string predmetImage = string.Empty;
		if (!ret.TryGetValue ("PredmetImage", out predmetImage)) {
			return null;
		}
		return new Pair<string, string> (predmetImage, predmetName);
		
	}

	public void OfferPredmetRemove()
	{
		string fileName = GetPathForSaveWithSlesh()  + CurrentPlayerName + "/" + "OfferPredmet.xml";
		if(File.Exists(fileName))
		{
			File.Delete (fileName);
		}
	}


	private StateList ReadContent(string fileName)
	{
		// read data
		if(!File.Exists(fileName))
		{
			// A missing file gives null. An existing file with an empty State element gives an
			// empty list instead.
			return null;
		}
		
		XmlTextReader reader;
		try
		{
			reader = new XmlTextReader(fileName);
		}
		catch (System.IO.FileNotFoundException)
		{
			// Handles the file disappearing between the existence check and opening it.
			return null;
		}
		// A null resolver stops the reader from fetching external resources such as DTDs while
		// parsing.
		reader.XmlResolver = null;
		StateList current = new StateList ();
		
		// Stays true until the first State element is read. Until then, text and end tags are
		// ignored, so nothing before the root is stored.
		bool stateNodeFound = true;
		
		bool tagFound = false;
		string currentTag = string.Empty;
		string currentValue = string.Empty;
		while (reader.Read()) 
		{
			if (reader.NodeType == System.Xml.XmlNodeType.Element) 
			{
				// Only the first State element is treated as the root. Any later element, even one
				// named State, is read as a key.
				if(stateNodeFound && reader.Name == "State")
				{
					stateNodeFound = false;
				}
				else
				{
					// Each child element's name becomes a key. Nesting is not tracked, so the
					// format is flat: <State><key>value</key>...</State>.
					currentTag = reader.Name;
					tagFound = true;
				}
				continue;
			}
			if (reader.NodeType == System.Xml.XmlNodeType.Text) 
			{
				if(stateNodeFound)
				{
					continue;
				}
				if(tagFound)
				{
					currentValue = reader.Value;
				}
				continue;
			}
			if (reader.NodeType == System.Xml.XmlNodeType.EndElement) 
			{
				if(stateNodeFound)
				{
					continue;
				}
				// A child's closing tag stores its pair and clears tagFound. The closing tag of
				// State therefore arrives with tagFound false and adds nothing.
				if(tagFound)
				{
					tagFound = false;
					current.Add(currentTag, currentValue);
				}
				continue;
			}
		}
		reader.Close ();
		return current;
	}
	
	private void WriteContent(string fileName, StateList stateList, string comment)
	{
		// Opening the writer creates or truncates the file. The player folder must already exist.
		XmlTextWriter xmlWriter = new XmlTextWriter (fileName, System.Text.Encoding.UTF8);
		xmlWriter.Formatting = Formatting.Indented;
		// Indented output with zero indentation puts each element on its own line with no leading
		// spaces.
		xmlWriter.Indentation = 0;
		xmlWriter.WriteStartDocument();
		//Write the Comment
		xmlWriter.WriteComment (comment);

		// State
		xmlWriter.WriteStartElement ("State");

		// Keys become element names, so each must be a valid XML name. Values are written as
		// escaped text, which ReadContent gets back unescaped.
		foreach(KeyValuePair<string, string> kv in stateList)
		{
			xmlWriter.WriteStartElement(kv.Key, String.Empty);
			xmlWriter.WriteString (kv.Value);
			xmlWriter.WriteEndElement ();
		}

		//End document
		xmlWriter.WriteEndDocument();
		xmlWriter.Close();
	}
}
