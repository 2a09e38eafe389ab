/// <summary>
/// The next step of each scene wwN for the hint, from the scene's saved state (the keys of its SceneNManager) and
/// the inventory: the name that its HintManagerSceneN knows (a step of its switch, or the point of the scene
/// named after it: an item to take, a hidden-object level 'HOGn' or a mini-game 'MGn' to enter); empty when the
/// scene has nothing left to do.
/// </summary>
public partial class HintManager
{
	// a mini-game that waits: not done, and its item to put is in the inventory or already in place
	protected static bool IsMGWaiting(bool isDone, bool isItemPlaced, string mgHint)
	{
		return !isDone && (isItemPlaced || !string.IsNullOrEmpty(mgHint));
	}

	public static string GetHintScene0(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("0");
		bool isWallPosterPresent = SceneBool(state, "isWallPosterPresent", true);
		int underDoorPoster = SceneInt(state, "underDoorPoster", 0);
		bool isOnPosterPresentKey = SceneBool(state, "isOnPosterPresentKey", false);
		bool isOtherSideKeyPresent = SceneBool(state, "isOtherSideKeyPresent", true);
		bool isSyringeOnBear = SceneBool(state, "isSyringeOnBear", true);
		bool isDoorOpenedOrClosed = SceneBool(state, "isDoorOpenedOrClosed", false);
		bool isDoorClickedFirstTime = SceneBool(state, "isDoorClickedFirstTime", false);

		if (isDoorOpenedOrClosed)
			return string.Empty;
		if (Has(predmetNames, "P_B01Kluch"))
			return "OpenDoor";
		if (isOnPosterPresentKey)
			return underDoorPoster == 2 ? "MoveKeyPoster" : "TakeKey";
		if (isWallPosterPresent)
			return "TakePoster";
		// the first touch of the door shows the key on its other side and opens the way under it
		if (!isDoorClickedFirstTime)
			return "ClickDoor";
		if (underDoorPoster == 0)
			return Has(predmetNames, "P_B01Plakat") ? "PutPosterUnderDoor" : string.Empty;
		if (isOtherSideKeyPresent)
		{
			if (Has(predmetNames, "P_B01Shpric"))
				return "PutShpric";
			if (isSyringeOnBear)
				return "Shpric";
		}
		return string.Empty;
	}

	public static string GetHintScene1(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("1");
		bool isOgnetushitelOnWall = SceneBool(state, "isOgnetushitelOnWall", true);
		bool isStekloRazbita = SceneBool(state, "isStekloRazbita", false);
		bool isMiniGameDone = SceneBool(state, "gameDone", false);

		if (IsHOGActive(1))
			return "HOG1";
		if (!isStekloRazbita && Has(predmetNames, "P_B02Kamen"))
			return "RazbitSteklo";
		if (IsMGWaiting(isMiniGameDone, SceneBool(GSManager.Instance.GetMGState(0), "isMissingPlanetPresent", false), GetHintMG0(predmetNames)))
			return "MG0";
		if (isOgnetushitelOnWall)
			return "TakeOgnetushitel";
		return string.Empty;
	}
}
