/// <summary>
/// The next step of each mini-game MGn for the hint, from the mini-game's saved state (the keys of its MGnManager)
/// and the inventory: the item to put into the game, which its HintManagerMGn knows; empty when nothing is
/// missing (the hint then points back to the scene).
/// </summary>
public partial class HintManager
{
	public static string GetHintMG0(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(0);
		if (!SceneBool(state, "isMissingPlanetPresent", false) && Has(predmetNames, "P_B2Planeta"))
			return "PutPlaneta";
		return string.Empty;
	}

	public static string GetHintMG1(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(1);
		if (SceneBool(state, "isStatuetkaPresent", true))
			return "GetStatuetka";
		if (!SceneBool(state, "isDoskaChistaya", false) && Has(predmetNames, "P_B2-2Mochalka"))
			return "PutMachalka";
		if (SceneBool(state, "isShkatulkaOtkrita", false) && SceneBool(state, "isMedalionPresent", true))
			return "GetMedalion";
		return string.Empty;
	}

	// the board is clean and the box not yet opened: the game waits to be played
	protected static bool IsMG1Waiting(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(1);
		return !string.IsNullOrEmpty(GetHintMG1(predmetNames))
			|| (SceneBool(state, "isDoskaChistaya", false) && !SceneBool(state, "isShkatulkaOtkrita", false));
	}

	public static string GetHintMG14(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(14);
		if (!SceneBool(state, "isStatoskopNameste", false) && Has(predmetNames, "P_B08Statoskop"))
			return "PutStatoskop";
		return string.Empty;
	}

	protected static bool IsMG14Waiting(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(14);
		return IsMGWaiting(SceneBool(state, "isMGDone", false), SceneBool(state, "isStatoskopNameste", false), GetHintMG14(predmetNames));
	}

	// the generator's parts are all in the game: nothing to put
	public static string GetHintMG2(string[] predmetNames)
	{
		return string.Empty;
	}

	public static string GetHintMG3(string[] predmetNames)
	{
		if (!GSManager.Instance.GetMG3ForScene11KortinaNameste() && Has(predmetNames, "P_B11Kartina"))
			return "PutKartina";
		return string.Empty;
	}

	protected static bool IsMG3Waiting(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(3);
		return IsMGWaiting(SceneBool(state, "isMGDone", false), GSManager.Instance.GetMG3ForScene11KortinaNameste(), GetHintMG3(predmetNames));
	}

	public static string GetHintMG4(string[] predmetNames)
	{
		if (!GSManager.Instance.GetMG4IsKniga1Nameste() && Has(predmetNames, "P_B11Kniga1"))
			return "PutKniga1";
		if (!GSManager.Instance.GetMG4IsKniga2Nameste() && Has(predmetNames, "P_B11Kniga2"))
			return "PutKniga2";
		return string.Empty;
	}

	protected static bool IsMG4Waiting(string[] predmetNames)
	{
		bool isBooksNameste = GSManager.Instance.GetMG4IsKniga1Nameste() && GSManager.Instance.GetMG4IsKniga2Nameste();
		return IsMGWaiting(GSManager.Instance.GetMG4Done(), isBooksNameste, GetHintMG4(predmetNames));
	}

	// the lock's symbols are all in the game: nothing to put
	public static string GetHintMG13(string[] predmetNames)
	{
		return string.Empty;
	}
}
