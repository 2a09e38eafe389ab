/// <summary>
/// The next step of each mini-game MGn for the hint, from the mini-game's saved state (the keys of its MGnManager)
/// and the inventory: the item to put into the game, which its HintManagerMGn knows; empty when nothing is
/// missing (the hint then points back to the scene).
/// </summary>
public partial class HintManager
{
	/// <summary>
	/// Hints "PutPlaneta" only while the saved state does not mark the planet present and the
	/// inventory holds P_B2Planeta; anything else gives empty.
	/// </summary>
	public static string GetHintMG0(string[] predmetNames)
	{
		// With no saved state yet, GetMGState may give null; SceneBool then falls back to each
		// key's start value, so a fresh game reads as the planet missing.
		StateList state = GSManager.Instance.GetMGState(0);
		if (!SceneBool(state, "isMissingPlanetPresent", false) && Has(predmetNames, "P_B2Planeta"))
			return "PutPlaneta";
		return string.Empty;
	}

	public static string GetHintMG1(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(1);
		// The statuette's start value is true: in a fresh game it is still in place. Because this
		// check comes first, no other step of MG1 is hinted until the statuette is taken.
		if (SceneBool(state, "isStatuetkaPresent", true))
			return "GetStatuetka";
		if (!SceneBool(state, "isDoskaChistaya", false) && Has(predmetNames, "P_B2-2Mochalka"))
			return "PutMachalka";
		// Once the box is open, the medallion (present by default) is the step to hint, even with
		// an empty inventory.
		if (SceneBool(state, "isShkatulkaOtkrita", false) && SceneBool(state, "isMedalionPresent", true))
			return "GetMedalion";
		return string.Empty;
	}

	// the board is clean and the box not yet opened: the game waits to be played
	protected static bool IsMG1Waiting(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(1);
		// Waiting when a step is hinted, or when the board is clean but the box is still closed.
		// Example: board clean, box closed, no items gives true even though GetHintMG1 returns
		// empty.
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
		// IsMGWaiting gets the done flag, whether the item is already in place, and the current
		// hint step of the game.
		return IsMGWaiting(SceneBool(state, "isMGDone", false), SceneBool(state, "isStatoskopNameste", false), GetHintMG14(predmetNames));
	}

	// the generator's parts are all in the game: nothing to put
	public static string GetHintMG2(string[] predmetNames)
	{
		return string.Empty;
	}

	public static string GetHintMG3(string[] predmetNames)
	{
		// MG3 reads its picture flag through its own GSManager getter, not through a key of the MG
		// state list.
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
		// The two books are checked in order. When both are missing and both are held, "PutKniga1"
		// comes first, and "PutKniga2" only on a later ask, after the first book is placed.
		if (!GSManager.Instance.GetMG4IsKniga1Nameste() && Has(predmetNames, "P_B11Kniga1"))
			return "PutKniga1";
		if (!GSManager.Instance.GetMG4IsKniga2Nameste() && Has(predmetNames, "P_B11Kniga2"))
			return "PutKniga2";
		return string.Empty;
	}

	protected static bool IsMG4Waiting(string[] predmetNames)
	{
		// The books count as placed only when both are in place.
		bool isBooksNameste = GSManager.Instance.GetMG4IsKniga1Nameste() && GSManager.Instance.GetMG4IsKniga2Nameste();
		return IsMGWaiting(GSManager.Instance.GetMG4Done(), isBooksNameste, GetHintMG4(predmetNames));
	}

	// the lock's symbols are all in the game: nothing to put
	public static string GetHintMG13(string[] predmetNames)
	{
		return string.Empty;
	}

	public static string GetHintMG5(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(5);
		// A slot counts as free when its saved "_state_i" is -1. A missing key also gives -1, so
		// in a fresh game all six slots are free.
		bool isPlaceFree = false;
		for (int i = 0; i < 6; i++)
			isPlaceFree = isPlaceFree || SceneInt(state, "_state_" + i, -1) == -1;
		// When all six slots hold a value other than -1, no animal can go in and no step is
		// hinted.
		if (!isPlaceFree)
			return string.Empty;
		// The animals are tried in a fixed order, and the first one held is hinted. Example: a
		// player holding both the elephant and the frog gets "PutJaba".
		if (Has(predmetNames, "P_B13Krokodil"))
			return "PutKrakadil";
		if (Has(predmetNames, "P_B13Jaba"))
			return "PutJaba";
		if (Has(predmetNames, "P_B13Slon"))
			return "PutSlon";
		if (Has(predmetNames, "P_B13Pingvin"))
			return "PutPingvin";
		if (Has(predmetNames, "P_B13Drakon"))
			return "PutDrakon";
		if (Has(predmetNames, "P_B13Kenguru"))
			return "PutKenguru";
		return string.Empty;
	}

	// all six animals in their places: the game waits to be played
	protected static bool IsMG5Waiting(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(5);
		bool isAllPlaced = true;
		for (int i = 0; i < 6; i++)
			isAllPlaced = isAllPlaced && SceneInt(state, "_state_" + i, -1) != -1;
		// Example: with no saved state every slot reads -1, so isAllPlaced is false, and the game
		// waits only if an animal is held.
		return isAllPlaced || !string.IsNullOrEmpty(GetHintMG5(predmetNames));
	}

	public static string GetHintMG6(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(6);
		if (!SceneBool(state, "isBlackKamniPresent", false) && Has(predmetNames, "P_B16KamniChernie"))
			return "PutBlackKamni";
		if (!SceneBool(state, "isWhiteKamniPresent", false) && Has(predmetNames, "P_B16KamniBelie"))
			return "PutWhiteKamni";
		return string.Empty;
	}

	protected static bool IsMG6Waiting(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(6);
		// Both the black and the white stones must be present for the stones to count as in place.
		bool isKamniPresent = SceneBool(state, "isBlackKamniPresent", false) && SceneBool(state, "isWhiteKamniPresent", false);
		return IsMGWaiting(GSManager.Instance.GetMG6Done(), isKamniPresent, GetHintMG6(predmetNames));
	}

	/// <summary>
	/// The soup of the kitchen: the bowl is emptied into the pot first; the garlic and the wormwood are cut on the
	/// board one after the other, the pepper ground, the cinnamon crushed, the nut cracked; then the spoon stirs and
	/// the syringe takes the potion.
	/// </summary>
	public static string GetHintMG7(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(7);
		bool isKuvshinPresent = SceneBool(state, "isKuvshinPresent", true);
		bool isKuvshinProbkaNaStole = SceneBool(state, "isKuvshinProbkaNaStole", false);
		bool isZmeiaVSupe = SceneBool(state, "isZmeiaVSupe", false);
		bool isOrexVstavlenVortu = SceneBool(state, "isOrexVstavlenVortu", false);
		bool isOrexRazbit = SceneBool(state, "isOrexRazbit", false);
		bool isKoricaVTarelke = SceneBool(state, "isKoricaVTarelke", false);
		bool isKoricaRazrushen = SceneBool(state, "isKoricaRazrushen", false);
		bool isChesnokNaDoske = SceneBool(state, "isChesnokNaDoske", false);
		bool isChesnokRezan = SceneBool(state, "isChesnokRezan", false);
		bool isPolinNaDoske = SceneBool(state, "isPolinNaDoske", false);
		bool isPolinRezan = SceneBool(state, "isPolinRezan", false);
		bool isPerecVKofemolke = SceneBool(state, "isPerecVKofemolke", false);
		bool isPerecSdelanMelkim = SceneBool(state, "isPerecSdelanMelkim", false);
		bool isSupGotov = SceneBool(state, "isSupGotov", false);
		// The bowl counts as full if any one ingredient lies in it. Emptying it into the pot is
		// hinted before every other step except those for the finished soup.
		bool isPialaFull = SceneBool(state, "isOrexVPiale", false) || SceneBool(state, "isChesnokVPiale", false)
			|| SceneBool(state, "isPolinVPiale", false) || SceneBool(state, "isKoricVPiale", false) || SceneBool(state, "isPerecVPiale", false);
		// All seven ingredients, the snake's head included, must be in the soup before the spoon
		// is hinted.
		bool isVseVSupe = SceneBool(state, "isJitkostVSupe", false) && SceneBool(state, "isPerecVSupe", false)
			&& SceneBool(state, "isKoricaVSupe", false) && SceneBool(state, "isChesnokVSupe", false)
			&& SceneBool(state, "isOrexVSupe", false) && SceneBool(state, "isPolinVSupe", false) && isZmeiaVSupe;

		// A finished soup ends the recipe. After that, only the syringe is hinted, and only if it
		// is held.
		if (isSupGotov)
			return Has(predmetNames, "P_B01Shpric") ? "PutSpric" : string.Empty;
		if (isPialaFull)
			return "PialaVKastruliu";
		// The corkscrew comes while the cork is still in the jug. After the cork is on the table,
		// the jug is hinted while it is still present, which is its start value.
		if (!isKuvshinProbkaNaStole && Has(predmetNames, "P_B12Shtopor"))
			return "PutShtopor";
		if (isKuvshinProbkaNaStole && isKuvshinPresent)
			return "PutKuvshin";
		// Anything lying on the board is cut first, so no new item is hinted while garlic or
		// wormwood waits for the knife.
		if (isChesnokNaDoske || isPolinNaDoske)
			return "Noj";
		// Garlic is hinted before wormwood. Since the board check comes first, these are hinted
		// one at a time.
		if (!isChesnokRezan && Has(predmetNames, "P_B12Chesnok"))
			return "PutChesnokNaStol";
		if (!isPolinRezan && Has(predmetNames, "P_B12Polyn"))
			return "PutPolinNaStol";
		if (!isPerecVKofemolke && Has(predmetNames, "P_B12Peretc"))
			return "PutPerec";
		if (isPerecVKofemolke && !isPerecSdelanMelkim)
			return "Kofemolka";
		if (!isKoricaVTarelke && Has(predmetNames, "P_B12Korica"))
			return "PutKorica";
		if (isKoricaVTarelke && !isKoricaRazrushen)
			return "RezatKorica";
		if (!isOrexVstavlenVortu && Has(predmetNames, "P_B12Orehi"))
			return "PutOrexVrot";
		if (isOrexVstavlenVortu && !isOrexRazbit)
			return "Orex";
		if (!isZmeiaVSupe && Has(predmetNames, "P_B12GolovaZmei"))
			return "PutGolovaZmei";
		// If no rule matches and not all ingredients are in the soup, the hint is empty.
		if (isVseVSupe)
			return "LojkaVsup";
		return string.Empty;
	}

	public static string GetHintMG8(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(8);
		if (!SceneBool(state, "isMonetiVstavleni", false) && Has(predmetNames, "P_B20Monety"))
			return "PutMoneti";
		return string.Empty;
	}

	protected static bool IsMG8Waiting(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(8);
		return IsMGWaiting(GSManager.Instance.GetMG8Done(), SceneBool(state, "isMonetiVstavleni", false), GetHintMG8(predmetNames));
	}

	public static string GetHintMG9(string[] predmetNames)
	{
		if (!GSManager.Instance.GetMG9DiskPresent() && Has(predmetNames, "P_B33Disc"))
			return "PutDisk";
		return string.Empty;
	}

	protected static bool IsMG9Waiting(string[] predmetNames)
	{
		return IsMGWaiting(GSManager.Instance.GetMG9Done(), GSManager.Instance.GetMG9DiskPresent(), GetHintMG9(predmetNames));
	}

	// the door's lock is all in the game: nothing to put
	public static string GetHintMG10(string[] predmetNames)
	{
		return string.Empty;
	}

	public static string GetHintMG11(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(11);
		if (!SceneBool(state, "isZvezdaPresent", false) && Has(predmetNames, "P_B26Zvezda"))
			return "PutZvezda";
		return string.Empty;
	}

	protected static bool IsMG11Waiting(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(11);
		return IsMGWaiting(GSManager.Instance.GetMG11Done(), SceneBool(state, "isZvezdaPresent", false), GetHintMG11(predmetNames));
	}

	/// <summary>
	/// The laboratory: the key is taken; the dry spirit lit with the matches, the spiral and the reagent in place,
	/// the syringe takes the acid.
	/// </summary>
	public static string GetHintMG12(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(12);
		bool isSuxoiSpirtPresent = SceneBool(state, "isSuxoiSpirtPresent", false);
		bool isOgonPresent = SceneBool(state, "isOgonPresent", false);
		bool isSpiralPresent = SceneBool(state, "isSpiralPresent", false);
		bool isJitkostPresent = SceneBool(state, "isJitkostPresent", false);

		// The key starts present, so taking it is the first step. Once the acid has been taken,
		// nothing more is hinted.
		if (SceneBool(state, "isKeyPresent", true))
			return "GetKey";
		if (SceneBool(state, "isJitkostVziat", false))
			return string.Empty;
		if (!isSuxoiSpirtPresent && Has(predmetNames, "P_B43Spirt"))
			return "PutSuxoiSpirt";
		// The matches are hinted only after the dry spirit is in place and while there is no fire.
		if (isSuxoiSpirtPresent && !isOgonPresent && Has(predmetNames, "P_B43Spichki"))
			return "PutSpichki";
		if (!isSpiralPresent && Has(predmetNames, "P_B43Spiral"))
			return "PutSpiral";
		if (!isJitkostPresent && Has(predmetNames, "P_B43ProbirkaReagent"))
			return "PutJidkost";
		// The syringe needs the fire, the spiral and the reagent all in place.
		if (isOgonPresent && isSpiralPresent && isJitkostPresent && Has(predmetNames, "P_B43Shpric"))
			return "PutShpric";
		return string.Empty;
	}

	public static string GetHintMG15(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(15);
		// Coins are numbered 2 to 10 and 12, and coin n is saved under the key "moneta" + (n - 1).
		// Example: coin 12 uses key moneta11, so keys moneta0 and moneta10 belong to no coin to
		// put.
		int[] monety = { 2, 3, 4, 5, 6, 7, 8, 9, 10, 12 };
		foreach (int moneta in monety)
		{
			// The first missing coin in the list that is also held is hinted.
			if (!SceneBool(state, "moneta" + (moneta - 1), false) && Has(predmetNames, "P_B46Moneta" + moneta))
				return "Put_Moneta" + moneta;
		}
		return string.Empty;
	}

	// all the coins in the board: the game waits to be played
	protected static bool IsMG15Waiting(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetMGState(15);
		bool isVseMonetiNameste = true;
		for (int i = 0; i < 12; i++)
			isVseMonetiNameste = isVseMonetiNameste && (i == 0 || i == 10 || SceneBool(state, "moneta" + i, false));
		return IsMGWaiting(GSManager.Instance.GetMG15Done(), isVseMonetiNameste, GetHintMG15(predmetNames));
	}

	public static string GetHintMG16(string[] predmetNames)
	{
		// The puzzle piece is hinted only while the game lacks it and the inventory holds
		// P_B43Pazl.
		if (!GSManager.Instance.GetMG16PazlPresent() && Has(predmetNames, "P_B43Pazl"))
			return "PutPazzle";
		return string.Empty;
	}

	protected static bool IsMG16Waiting(string[] predmetNames)
	{
		return IsMGWaiting(GSManager.Instance.GetMG16Done(), GSManager.Instance.GetMG16PazlPresent(), GetHintMG16(predmetNames));
	}

	// the fuse's pieces are all in the game: nothing to put
	public static string GetHintMG17(string[] predmetNames)
	{
		return string.Empty;
	}

	public static string GetHintMG18(string[] predmetNames)
	{
		// The upper book, P_B47KnigaLev, is checked before the lower one, so it is hinted first
		// when both are held.
		if (!GSManager.Instance.GetMG18UpBookPresent() && Has(predmetNames, "P_B47KnigaLev"))
			return "PutBookUp";
		if (!GSManager.Instance.GetMG18DownBookPresent() && Has(predmetNames, "P_B47KnigaScorp"))
			return "PutBookDown";
		return string.Empty;
	}

	protected static bool IsMG18Waiting(string[] predmetNames)
	{
		// The books count as present only when both the upper and the lower book are in place.
		bool isBooksPresent = GSManager.Instance.GetMG18UpBookPresent() && GSManager.Instance.GetMG18DownBookPresent();
		return IsMGWaiting(GSManager.Instance.GetMG18Done(), isBooksPresent, GetHintMG18(predmetNames));
	}
}
