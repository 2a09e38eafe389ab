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
}
