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
		// The result is true only when isDone is false and either the item is already placed or
		// mgHint is non-empty. For example, isDone false, isItemPlaced false and mgHint "" gives
		// false, so the scene's hint moves on to its next test. isDone true gives false whatever
		// the other two arguments are.
		return !isDone && (isItemPlaced || !string.IsNullOrEmpty(mgHint));
	}

	/// <summary>
	/// Each GetHintSceneN reads its scene's flags first, then tests the steps in a fixed order and
	/// returns the first one that applies. The order of the if statements is therefore the priority
	/// of the hints: moving a test changes which step is shown when several apply at once.
	/// predmetNames is only consulted through Has.
	/// </summary>
	public static string GetHintScene0(string[] predmetNames)
	{
		// The flags are read up front under the same names as the keys of scene "0". The last
		// argument of SceneBool and SceneInt is the fallback passed for each key, which is true
		// for some keys such as isWallPosterPresent.
		StateList state = GSManager.Instance.GetSceneState("0");
		bool isWallPosterPresent = SceneBool(state, "isWallPosterPresent", true);
		int underDoorPoster = SceneInt(state, "underDoorPoster", 0);
		bool isOnPosterPresentKey = SceneBool(state, "isOnPosterPresentKey", false);
		bool isOtherSideKeyPresent = SceneBool(state, "isOtherSideKeyPresent", true);
		bool isSyringeOnBear = SceneBool(state, "isSyringeOnBear", true);
		bool isDoorOpenedOrClosed = SceneBool(state, "isDoorOpenedOrClosed", false);
		bool isDoorClickedFirstTime = SceneBool(state, "isDoorClickedFirstTime", false);

		// Once the door is opened or closed, this scene has no steps left, so every later test is
		// skipped and the hint is empty.
		if (isDoorOpenedOrClosed)
			return string.Empty;
		// Holding P_B01Kluch outranks every scene flag below it, so the hint is OpenDoor even
		// while the posters or the syringe are still in the scene.
		if (Has(predmetNames, "P_B01Kluch"))
			return "OpenDoor";
		// While the key lies on the poster, underDoorPoster picks the step: 2 gives MoveKeyPoster,
		// and any other value, such as 1, gives TakeKey.
		if (isOnPosterPresentKey)
			return underDoorPoster == 2 ? "MoveKeyPoster" : "TakeKey";
		if (isWallPosterPresent)
			return "TakePoster";
		// the first touch of the door shows the key on its other side and opens the way under it
		if (!isDoorClickedFirstTime)
			return "ClickDoor";
		// This branch returns in both cases. When underDoorPoster is 0 and P_B01Plakat is not in
		// the inventory, the hint is empty and the syringe tests are never reached.
		if (underDoorPoster == 0)
			return Has(predmetNames, "P_B01Plakat") ? "PutPosterUnderDoor" : string.Empty;
		// Both syringe steps are offered only while isOtherSideKeyPresent holds. PutShpric is
		// tested first, so holding P_B01Shpric hides Shpric.
		if (isOtherSideKeyPresent)
		{
			if (Has(predmetNames, "P_B01Shpric"))
				return "PutShpric";
			if (isSyringeOnBear)
				return "Shpric";
		}
		// This is reached when no step applies, including the case where the key on the other side
		// is already gone.
		return string.Empty;
	}

	public static string GetHintScene1(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("1");
		bool isOgnetushitelOnWall = SceneBool(state, "isOgnetushitelOnWall", true);
		bool isStekloRazbita = SceneBool(state, "isStekloRazbita", false);
		bool isMiniGameDone = SceneBool(state, "gameDone", false);

		// An active hidden-object level outranks everything else in the scene. IsHOGActive takes
		// the level's number, and the returned name is HOG followed by that same number.
		if (IsHOGActive(1))
			return "HOG1";
		// The stone is suggested only while isStekloRazbita is false. Once that flag is set, the
		// test fails even if P_B02Kamen is still held.
		if (!isStekloRazbita && Has(predmetNames, "P_B02Kamen"))
			return "RazbitSteklo";
		// MG0 waits when scene 1's gameDone is false and either the MG0 state's
		// isMissingPlanetPresent is set or GetHintMG0 gives a non-empty step for the current
		// inventory. For example, an empty MG0 hint with isMissingPlanetPresent false skips MG0.
		if (IsMGWaiting(isMiniGameDone, SceneBool(GSManager.Instance.GetMGState(0), "isMissingPlanetPresent", false), GetHintMG0(predmetNames)))
			return "MG0";
		// The wall item is tested only after the mini-game, so it is named last.
		if (isOgnetushitelOnWall)
			return "TakeOgnetushitel";
		return string.Empty;
	}

	public static string GetHintScene2(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("2");
		bool isKriljaNaKnige = SceneBool(state, "isKriljaNaKnige", true);
		bool isWingsNaDveri = SceneBool(state, "isKriljaNaDveri", false);
		bool isStatujaNaDveri = SceneBool(state, "isStatujaNaDveri", false);
		bool isDverOtkrita = SceneBool(state, "_isDverOtkrita", false);
		bool isMGProideno = SceneBool(state, "_isMGProideno", false);
		bool isZerkaloRazbita = SceneBool(state, "isZerkaloRazbita", false);
		bool isMalekulaPresent = SceneBool(state, "isMalekulaPresent", true);

		// The wings and statue steps apply only while _isDverOtkrita is false. Once it is set,
		// these three tests are skipped and control goes straight to the MG1 test.
		if (!isDverOtkrita)
		{
			// Krilya is returned for as long as isKriljaNaKnige holds, ahead of any placing step,
			// so PutKrilyaNaDver is offered only after that flag is cleared.
			if (isKriljaNaKnige)
				return "Krilya";
			// The value held in isWingsNaDveri is read from the key isKriljaNaDveri. The step
			// needs that flag false and P_B2Wings___ held.
			if (!isWingsNaDveri && Has(predmetNames, "P_B2Wings___"))
				return "PutKrilyaNaDver";
			if (!isStatujaNaDveri && Has(predmetNames, "P_B2Statija___"))
				return "PutStatuyaNaDver";
		}
		// the medallion box: the mini-game MG1 (its medallion taken ends it)
		if (!isMGProideno && GSManager.Instance.GetMG1MedalionPresent() && IsMG1Waiting(predmetNames))
			return "MG1";
		// Once no earlier step applies, ZerkaloRazbit is offered without any inventory test,
		// followed by GetMolekul while isMalekulaPresent holds.
		if (!isZerkaloRazbita)
			return "ZerkaloRazbit";
		if (isMalekulaPresent)
			return "GetMolekul";
		return string.Empty;
	}

	public static string GetHintScene3(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("3");
		bool isPoroxPresent = SceneBool(state, "isPoroxPresent", false);
		bool isYadroPresent = SceneBool(state, "isYadroPresent", false);
		// isStatuyaRazrushena is not read from scene 3's state but from GSManager's scene 38
		// getter, so PutSpichki here depends on progress in another scene.
		bool isStatuyaRazrushena = GSManager.Instance.GetScene38IsOpen();

		// Scene 3 has only placing steps, and each needs its slot empty and its item held.
		// PutSpichki also needs isYadroPresent: with the core in place and P_B27Spichki held, the
		// hint stays PutSpichki until GetScene38IsOpen reports true.
		if (!isPoroxPresent && Has(predmetNames, "P_B3MeshochekSporohom"))
			return "PutPorox";
		if (!isYadroPresent && Has(predmetNames, "P_B3Yadro"))
			return "PutYadro";
		if (isYadroPresent && !isStatuyaRazrushena && Has(predmetNames, "P_B27Spichki"))
			return "PutSpichki";
		return string.Empty;
	}

	public static string GetHintScene3_1(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("3_1");
		bool isPlanetaNaListe = SceneBool(state, "isPlanetaNaListe", false);
		bool voronaNaDereve = SceneBool(state, "_voronaNaDereve", true);
		// isDemonPresent is true only when GetScene36IsDemonDie is false and
		// GetScene36IsDemonVScene3_1 is true. Both values come from GSManager, not from this
		// scene's state.
		bool isDemonPresent = !GSManager.Instance.GetScene36IsDemonDie() && GSManager.Instance.GetScene36IsDemonVScene3_1();

		// The slingshot step needs _voronaNaDereve, read with true as fallback, and P_B3-1Rogatka
		// held. It outranks taking the planet.
		if (voronaNaDereve && Has(predmetNames, "P_B3-1Rogatka"))
			return "PutRogatka";
		if (isPlanetaNaListe)
			return "GetPlaneta";
		if (isDemonPresent && Has(predmetNames, "P_B3-1KrylyaJivie"))
			return "PutWings";
		return string.Empty;
	}

	public static string GetHintScene4(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("4");
		bool isMechPresent = SceneBool(state, "isMechPresent", true);
		bool isPodvalVxodOtkrit = SceneBool(state, "isPodvalVxodOtkrit", false);
		bool isDoskiNaDvere = SceneBool(state, "isDoskiNaDvere", true);
		bool isDverOtkrito = SceneBool(state, "isDverOtkrito", false);

		// HOG6 outranks every other step in the scene.
		if (IsHOGActive(6))
			return "HOG6";
		if (isMechPresent)
			return "GetMech";
		if (isDoskiNaDvere && Has(predmetNames, "P_B4Lom"))
			return "PutLom";
		// GetNajovka needs no item. It is offered once isDoskiNaDvere is false and isDverOtkrito
		// is still false.
		if (!isDoskiNaDvere && !isDverOtkrito)
			return "GetNajovka";
		// The saw step comes last, so with both P_B4Lom and P_B4Pila held and the boards still on
		// the door, PutLom is shown first.
		if (!isPodvalVxodOtkrit && Has(predmetNames, "P_B4Pila"))
			return "PutPila";
		return string.Empty;
	}

	public static string GetHintScene4_1(string[] predmetNames)
	{
		// Scenes 4_1 and 5_2 read no StateList and ignore predmetNames: a single GSManager getter
		// chooses between one step and the empty string.
		if (GSManager.Instance.GetScene4DerjavaIsPresent())
			return "GetDerjava";
		return string.Empty;
	}

	public static string GetHintScene5(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("5");
		bool isZapiskaPresent = SceneBool(state, "isZapiskaPresent", false);
		bool isUdochkaPresent = SceneBool(state, "isUdochkaPresent", true);

		if (IsHOGActive(5))
			return "HOG5";
		// GetUdochka needs both flags. isZapiskaPresent is read with false as fallback, so without
		// that key the step is not offered.
		if (isZapiskaPresent && isUdochkaPresent)
			return "GetUdochka";
		return string.Empty;
	}

	public static string GetHintScene5_1(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("5_1");
		// The four slots are independent. Each slot flag, read with false as fallback, is paired
		// with its item, and the first empty slot whose item is held wins, in the order Derjava,
		// Mech, Karona, Medalion. For example, with P_B5-1ChastStat2 and P_B5-1ChastStat4 held and
		// no slot filled, the hint is PutMech.
		if (!SceneBool(state, "isDerjavaPresent", false) && Has(predmetNames, "P_B5-1ChastStat3"))
			return "PutDerjava";
		if (!SceneBool(state, "isMechPresent", false) && Has(predmetNames, "P_B5-1ChastStat2"))
			return "PutMech";
		if (!SceneBool(state, "isKaronaPresent", false) && Has(predmetNames, "P_B5-1ChastStat1"))
			return "PutKarona";
		if (!SceneBool(state, "isKulonPresent", false) && Has(predmetNames, "P_B5-1ChastStat4"))
			return "PutMedalion";
		return string.Empty;
	}

	public static string GetHintScene5_2(string[] predmetNames)
	{
		if (GSManager.Instance.GetScene5KaronaIsPresent())
			return "GetKarona";
		return string.Empty;
	}

	public static string GetHintScene6(string[] predmetNames)
	{
		// Scene 6 reads two states: scene 6_1's state for the runes that have been put, and its
		// own for what has been caught.
		StateList runaPut = GSManager.Instance.GetSceneState("6_1");
		StateList state = GSManager.Instance.GetSceneState("6");

		// The rune of scene 6 itself comes before any catch.
		if (SceneBool(state, "isRunaPresent", true))
			return "GetRuna";
		// a rune put in 6_1 brings a thing into the scene (the last pair ends the chapter instead)
		for (int i = 0; i < 6; i++)
		{
			// For each place i from 0 to 5, the In key is checked before the Out key, and i runs
			// upward. So with isRuna0OutPresent and isRuna2InPresent both set and neither caught,
			// the hint is GetRunaOut0. Place 6 is not visited by this loop.
			if (SceneBool(runaPut, "isRuna" + i + "InPresent", false) && !SceneBool(state, "isRunaInCatched" + i, false))
				return "GetRunaIn" + i;
			if (SceneBool(runaPut, "isRuna" + i + "OutPresent", false) && !SceneBool(state, "isRunaOutCatched" + i, false))
				return "GetRunaOut" + i;
		}
		return string.Empty;
	}

	public static string GetHintScene6_1(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("6_1");
		// the runes P_B6Runa1..14 in pairs (in, out) for the places 3, 0, 4, 2, 1, 5, 6
		int[] places = { 3, 0, 4, 2, 1, 5, 6 };
		// runa runs from 1 to 14. (runa - 1) / 2 picks the entry in places, and an odd runa gives
		// the In key while an even one gives the Out key.
		for (int runa = 1; runa <= 14; runa++)
		{
			// Worked example: runa 5 gives index 2, which is place 4, and is odd, so the key is
			// isRuna4InPresent. runa 14 gives index 6, which is place 6, and is even, so the key
			// is isRuna6OutPresent. Since runa never exceeds 14, the index stays within the seven
			// places.
			string key = "isRuna" + places[(runa - 1) / 2] + (runa % 2 == 1 ? "InPresent" : "OutPresent");
			// The first held rune whose slot is empty wins, in rune-number order, and the returned
			// step carries the rune's number.
			if (Has(predmetNames, "P_B6Runa" + runa) && !SceneBool(state, key, false))
				return "Put_P_B6Runa" + runa;
		}
		return string.Empty;
	}

	public static string GetHintScene7(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("7");
		// _isKnigaPresent, isKulonPresent, isPingvinPresent and _isRogatkaNaMoste are read with
		// true as fallback; the other flags are read with false.
		bool isKnigaPresent = SceneBool(state, "_isKnigaPresent", true);
		bool isKulonPresent = SceneBool(state, "isKulonPresent", true);
		bool isPingvinPresent = SceneBool(state, "isPingvinPresent", true);
		bool isRogatkaNaMoste = SceneBool(state, "_isRogatkaNaMoste", true);
		bool isRogatkaNaPole = SceneBool(state, "_isRogatkaNaPole", false);
		bool isShitPresent = SceneBool(state, "_isShitPresent", false);
		int shitRotatedCount = SceneInt(state, "_shitRotatedCount", 0);

		// HOG4 outranks every other step in the scene.
		if (IsHOGActive(4))
			return "HOG4";
		if (isKnigaPresent)
			return "TakeKniga";
		// GetRogatka needs _isRogatkaNaMoste and P_B7Udochka held. TakeRogatka then follows while
		// _isRogatkaNaPole holds, with no item needed.
		if (isRogatkaNaMoste && Has(predmetNames, "P_B7Udochka"))
			return "GetRogatka";
		if (isRogatkaNaPole)
			return "TakeRogatka";
		if (isPingvinPresent && Has(predmetNames, "P_B7Pincet"))
			return "GetPingvin";
		if (isKulonPresent && Has(predmetNames, "P_B7Kusachka"))
			return "GetKulon";
		if (!isShitPresent && Has(predmetNames, "P_B7Shit"))
			return "PutShit";
		// ClickShit repeats while _shitRotatedCount is below 6. For example, a count of 5 still
		// returns ClickShit, while 6 or more falls through to the empty string.
		if (isShitPresent && shitRotatedCount < 6)
			return "ClickShit";
		return string.Empty;
	}

	public static string GetHintScene8(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("8");
		bool isLomPresent = SceneBool(state, "_isLomPresent", true);
		bool isKolbaPresent = SceneBool(state, "isKolbaPresent", true);
		bool isRunaPresent = SceneBool(state, "isRunaPresent", true);
		// the safe opens when the scene is entered after its mini-game MG14
		bool isSeifOtkrit = SceneBool(state, "isSeifOtkrit", false) || GSManager.Instance.GetMG14Done();

		if (isLomPresent)
			return "TakeLom";
		if (isKolbaPresent)
			return "GetKolba";
		// MG14 is offered only while the safe counts as closed and IsMG14Waiting agrees. Because
		// GetMG14Done also makes isSeifOtkrit true, a finished MG14 moves the hint on to GetRuna.
		if (!isSeifOtkrit && IsMG14Waiting(predmetNames))
			return "MG14";
		if (isSeifOtkrit && isRunaPresent)
			return "GetRuna";
		return string.Empty;
	}

	public static string GetHintScene9(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("9");
		// In scene 9's state, the gameDone key is what isGeneratorSobran holds, and the
		// SobratGenerator step below depends on it.
		bool isGeneratorSobran = SceneBool(state, "gameDone", false);
		bool isLeikaPresent = SceneBool(state, "_isLeikaPresent", false);
		bool isBenzinVGeneratore = SceneBool(state, "_isBenzinVGeneratore", false);
		bool isGeneratorRunning = SceneBool(state, "_isGeneratorRunning", false);
		bool isRichag2Present = SceneBool(state, "_isRichag2Present", false);
		bool isRichag3Present = SceneBool(state, "_isRichag3Present", false);
		bool isRichag1Vkluchon = SceneBool(state, "_isRichag1Vkluchon", false);
		bool isRichag2Vkluchon = SceneBool(state, "_isRichag2Vkluchon", false);
		bool isRichag3Vkluchon = SceneBool(state, "_isRichag3Vkluchon", false);

		if (IsHOGActive(3))
			return "HOG3";
		// the generator is put together in the mini-game MG2
		if (!isGeneratorSobran)
			return "SobratGenerator";
		// While the generator is not running, every branch in this block returns, so the levers
		// are never hinted before _isGeneratorRunning is set.
		if (!isGeneratorRunning)
		{
			if (!isBenzinVGeneratore)
			{
				// The two fuel items are handled in sequence. Without _isLeikaPresent only
				// P_B9Leika matters, and once it is present only P_B9Kanestra does. Without the
				// needed item the hint is empty rather than moving on.
				if (!isLeikaPresent)
					return Has(predmetNames, "P_B9Leika") ? "PutLeika" : string.Empty;
				return Has(predmetNames, "P_B9Kanestra") ? "PutKanistr" : string.Empty;
			}
			// With fuel in but _isGeneratorRunning still false, StartGenerator needs no item.
			return "StartGenerator";
		}
		// Lever 1 needs no item. Levers 2 and 3 each go through a put step and then a switch step,
		// with lever 2 before lever 3.
		if (!isRichag1Vkluchon)
			return "Richag1";
		if (!isRichag2Present && Has(predmetNames, "P_B9Richag2"))
			return "PutRichag2";
		if (isRichag2Present && !isRichag2Vkluchon)
			return "Richag2";
		if (!isRichag3Present && Has(predmetNames, "P_B9Richag3"))
			return "PutRichag3";
		if (isRichag3Present && !isRichag3Vkluchon)
			return "Richag3";
		return string.Empty;
	}

	public static string GetHintScene10(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("10");
		bool isKnigaPresent = SceneBool(state, "isKnigaPresent", true);
		bool isCepPresent = SceneBool(state, "isCepPresent", true);
		bool isStrelkaPresent = SceneBool(state, "isStrelkaPresent", false);
		// Either the scene flag or GSManager's scene 11 door getter counts as
		// isChasePravilnoStavleni, so progress in scene 11 also ends SobratChasi.
		bool isChasePravilnoStavleni = SceneBool(state, "isChasePravilnoStavleni", false) || GSManager.Instance.GetScene11DverSChasamiIsOpen();

		// PutStrelka needs the slot empty and P_B10Strelka held. SobratChasi then follows with no
		// item needed.
		if (!isStrelkaPresent && Has(predmetNames, "P_B10Strelka"))
			return "PutStrelka";
		if (isStrelkaPresent && !isChasePravilnoStavleni)
			return "SobratChasi";
		// PutKey needs isCepPresent, read with true as fallback, and P_B10SiniyKluch held. GetBook
		// follows only once isCepPresent is false.
		if (isCepPresent && Has(predmetNames, "P_B10SiniyKluch"))
			return "PutKey";
		if (!isCepPresent && isKnigaPresent)
			return "GetBook";
		return string.Empty;
	}

	public static string GetHintScene11(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("11");
		bool isStatoskopPresent = SceneBool(state, "isStatoskopPresent", true);
		bool isTainikOtkrit = SceneBool(state, "isTainikOtkrit", false);
		bool isKaveorRazrezan = SceneBool(state, "isKaveorRazrezan", false);
		bool isDverPodvalaOtkrito = SceneBool(state, "isDverPodvalaOtkrito", false);
		// Either the scene flag or GetMG4Done counts as isDverKnigamiOtkirto, so a finished MG4
		// stops the MG4 hint.
		bool isDverKnigamiOtkirto = SceneBool(state, "isDverKnigamiOtkirto", false) || GSManager.Instance.GetMG4Done();
		bool isShitNameste = SceneBool(state, "isShitNameste", true);
		bool isPincetNameste = SceneBool(state, "isPincetNameste", true);
		bool isMask1Nameste = SceneBool(state, "isMask1Nameste", false);
		bool isMask2Nameste = SceneBool(state, "isMask2Nameste", false);
		bool isMask3Nameste = SceneBool(state, "isMask3Nameste", false);
		bool isStrelkaNameste = SceneBool(state, "isStrelkaNameste", true);

		// GetStatoskop needs no item and outranks every other step in the scene.
		if (isStatoskopPresent)
			return "GetStatoskop";
		// the picture's mini-game MG3 opens the hiding place behind it
		if (!isTainikOtkrit && IsMG3Waiting(predmetNames))
			return "MG3";
		// GetStrelka needs the hiding place open and isStrelkaNameste, which is read with true as
		// fallback.
		if (isTainikOtkrit && isStrelkaNameste)
			return "GetStrelka";
		if (!isKaveorRazrezan && Has(predmetNames, "P_B11Skalpel"))
			return "PutSkalka";
		// After the cut, the tweezers come first. Then, while the cellar door is closed, the three
		// mask steps follow; with the door open, only GetShit is left. When none of these apply,
		// control falls through to the MG4 test.
		if (isKaveorRazrezan)
		{
			if (isPincetNameste)
				return "GetPincet";
			if (!isDverPodvalaOtkrito)
			{
				// The three mask slots are checked in order 1, 2, 3, each against its own item
				// name. GoMG13 needs all three slots set and no item.
				if (!isMask1Nameste && Has(predmetNames, "P_B11Kamushek1"))
					return "PutMaska1";
				if (!isMask2Nameste && Has(predmetNames, "P_B11Kameshek2"))
					return "PutMaska2";
				if (!isMask3Nameste && Has(predmetNames, "P_B11Kameshek3"))
					return "PutMaska3";
				// the three masks in place open the mini-game MG13 of the cellar door
				if (isMask1Nameste && isMask2Nameste && isMask3Nameste)
					return "GoMG13";
			}
			else if (isShitNameste)
				return "GetShit";
		}
		// the books' mini-game MG4 opens the door to ww13
		if (!isDverKnigamiOtkirto && IsMG4Waiting(predmetNames))
			return "MG4";
		return string.Empty;
	}

	public static string GetHintScene12(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("12");
		bool isPetrushkaNameste = SceneBool(state, "isPetrushkaNameste", true);
		bool isMasloNameste = SceneBool(state, "isMasloNameste", true);
		bool isPerecNameste = SceneBool(state, "isPerecNameste", true);
		bool isTortNameste = SceneBool(state, "isTortNameste", true);
		bool isJitkostVTorte = SceneBool(state, "isJitkostVTorte", false);
		bool isXaladelnikRuchkaNameste = SceneBool(state, "isXaladelnikRuchkaNameste", true);
		bool isKoricaNameste = SceneBool(state, "isKoricaNameste", true);

		// Scene 12 offers five takes in a fixed order, each flag read with true as fallback,
		// before any placing step.
		if (isXaladelnikRuchkaNameste)
			return "GetisXaladelnikRuchka";
		if (isMasloNameste)
			return "GetisMaslo";
		if (isKoricaNameste)
			return "GetKorica";
		if (isPetrushkaNameste)
			return "GetPetrushka";
		if (isPerecNameste)
			return "GetPerec";
		// the potion of the kitchen's mini-game MG7 goes into the cake
		if (!isJitkostVTorte && Has(predmetNames, "P_B12ShpricZelye"))
			return "PutShpricZelie";
		// While the potion is not yet in the cake and P_B12ShpricZelye is not held, a non-empty
		// GetHintMG7 result sends the player to MG7. Putting a held potion in the cake outranks
		// the mini-game.
		if (!isJitkostVTorte && !string.IsNullOrEmpty(GetHintMG7(predmetNames)))
			return "MG7";
		// GetTort is offered only after isJitkostVTorte is set.
		if (isJitkostVTorte && isTortNameste)
			return "GetTort";
		return string.Empty;
	}

	public static string GetHintScene13(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("13");
		bool isOgonGarit = SceneBool(state, "isOgonGarit", true);
		bool isAmuletNameste = SceneBool(state, "isAmuletNameste", false);
		bool isMG5Done = SceneBool(state, "isMG5Done", false);

		// The animal keys are read inline with true as fallback. The four that come before the
		// fire are taken in the order Legushka, Krakodil, Slon, Orex.
		if (SceneBool(state, "isLegushkaNameste", true))
			return "GetLegushka";
		if (SceneBool(state, "isKrakodilNameste", true))
			return "GetKrakadil";
		if (SceneBool(state, "isSlonNameste", true))
			return "GetSlon";
		if (SceneBool(state, "isOrexNameste", true))
			return "GetOrex";
		// PutOgnetushtel needs isOgonGarit, read with true as fallback, and P_B13Ognetushitel
		// held. GetDrakon is offered only once isOgonGarit is false.
		if (isOgonGarit && Has(predmetNames, "P_B13Ognetushitel"))
			return "PutOgnetushtel";
		if (!isOgonGarit && SceneBool(state, "isDrakonNameste", true))
			return "GetDrakon";
		// PutAmulet needs the slot empty and P_B13Medalyon held. GetKenguru then needs
		// isAmuletNameste.
		if (!isAmuletNameste && Has(predmetNames, "P_B13Medalyon"))
			return "PutAmulet";
		if (isAmuletNameste && SceneBool(state, "isKenguruNameste", true))
			return "GetKenguru";
		// the animals' mini-game MG5 opens the door to ww14
		if (!isMG5Done && IsMG5Waiting(predmetNames))
			return "MG5";
		return string.Empty;
	}

	public static string GetHintScene14(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("14");
		bool isVerevkaRazrezani = SceneBool(state, "isVerevkaRazrezani", false);
		bool isReshotkaPresent = SceneBool(state, "isReshotkaPresent", true);

		// The first three takes need no item and come in a fixed order, each flag read with true
		// as fallback.
		if (SceneBool(state, "isMolekulPresent", true))
			return "GetMolekul";
		if (SceneBool(state, "isMaskaSChuchelom", true))
			return "GetMaskaSChuchelom";
		if (SceneBool(state, "isMaskaNaKartine", true))
			return "GetMaskaNaKartine";
		// P_B11Skalpel is the same item name tested in scene 11's PutSkalka step, so one held item
		// can satisfy both scenes' hints.
		if (!isVerevkaRazrezani && Has(predmetNames, "P_B11Skalpel"))
			return "PutSkalpel";
		if (isVerevkaRazrezani && SceneBool(state, "isRunaPresent", true))
			return "GetRuna";
		// PutKluch needs isReshotkaPresent, read with true as fallback, and P_B14GaechKluch held.
		// GetMaskaPodReshotkoi follows once the grating flag is false.
		if (isReshotkaPresent && Has(predmetNames, "P_B14GaechKluch"))
			return "PutKluch";
		if (!isReshotkaPresent && SceneBool(state, "isMaskaPodReshotke", true))
			return "GetMaskaPodReshotkoi";
		return string.Empty;
	}

	public static string GetHintScene15(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("15");
		bool isXaladilnikOtkrit = SceneBool(state, "isXaladilnikOtkrit", false);
		bool isDemonPresent = SceneBool(state, "isDemonPresent", true);

		// PutXaladilnikRuchka comes first. GetChesnok and then GetKey both need isXaladilnikOtkrit
		// set.
		if (!isXaladilnikOtkrit && Has(predmetNames, "P_B15RuchkaHolodilnika"))
			return "PutXaladilnikRuchka";
		if (isXaladilnikOtkrit && SceneBool(state, "isChesnikPresent", true))
			return "GetChesnok";
		if (isXaladilnikOtkrit && SceneBool(state, "isKeyPresent", true))
			return "GetKey";
		// PutCake outranks GetSkalpel, which is offered only once isDemonPresent is false.
		if (isDemonPresent && Has(predmetNames, "P_B15Tort"))
			return "PutCake";
		if (!isDemonPresent && SceneBool(state, "isSkalpelPresent", true))
			return "GetSkalpel";
		return string.Empty;
	}

	public static string GetHintScene16(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("16");
		// the stones' mini-game MG6 opens the door to ww39
		if (!SceneBool(state, "isDverOtkrito", false) && IsMG6Waiting(predmetNames))
			return "MG6";
		// Scene 16 has no other step: when isDverOtkrito is set or IsMG6Waiting is false, the hint
		// is empty.
		return string.Empty;
	}

	public static string GetHintScene16_2(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("16_2");
		// HOG2 outranks the rope step.
		if (IsHOGActive(2))
			return "HOG2";
		if (!SceneBool(state, "isVerevkaNameste", false) && Has(predmetNames, "P_B16-2Verevka"))
			return "PutVerevka";
		return string.Empty;
	}

	public static string GetHintScene17(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("17");
		bool isRichagNameste = SceneBool(state, "isRichagNameste", true);
		bool isRichagDaleko = SceneBool(state, "isRichagDaleko", true);
		bool isPesokOtkrit = SceneBool(state, "isPesokOtkrit", false);

		// Each pair here is a put followed by a take: PutLopata before GetMoneti, and PutZont
		// before GetRichag.
		if (!isPesokOtkrit && Has(predmetNames, "P_B17Lopata"))
			return "PutLopata";
		if (isPesokOtkrit && SceneBool(state, "isMoneyPresent", true))
			return "GetMoneti";
		if (isRichagDaleko && Has(predmetNames, "P_B17Zont"))
			return "PutZont";
		// GetRichag needs isRichagDaleko false and isRichagNameste true, both read with true as
		// fallback.
		if (!isRichagDaleko && isRichagNameste)
			return "GetRichag";
		return string.Empty;
	}

	public static string GetHintScene18(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("18");
		bool isLezviePresent = SceneBool(state, "isLezviePresent", false);

		// GetSpichki needs no item and outranks the three door steps.
		if (SceneBool(state, "isSpichkiPresent", true))
			return "GetSpichki";
		// Door 1 needs P_B18Moneta. Door 2 needs the blade put first, followed by ClickLezvie.
		// Door 3 needs P_B18DragKamen. The doors are tested in that order.
		if (!SceneBool(state, "isDver1Open", false) && Has(predmetNames, "P_B18Moneta"))
			return "PutMoneta";
		if (!isLezviePresent && Has(predmetNames, "P_B18Gilyotina"))
			return "PutGilyatina";
		if (isLezviePresent && !SceneBool(state, "isDver2Open", false))
			return "ClickLezvie";
		if (!SceneBool(state, "isDver3Open", false) && Has(predmetNames, "P_B18DragKamen"))
			return "PutKamen";
		return string.Empty;
	}

	public static string GetHintScene19(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("19");
		bool isDveriBochkiOtkriti = SceneBool(state, "_isDveriBochkiOtkriti", false);
		bool isRuchkaNameste = SceneBool(state, "_isRuchkaNameste", false);
		bool isDrovaPresent = SceneBool(state, "isDrovaPresent", false);
		bool isDrovaGarit = SceneBool(state, "isDrovaGarit", false);
		bool isKastruliaPresent = SceneBool(state, "isKastruliaPresent", false);
		bool isKislotaPresent = SceneBool(state, "isKislotaPresent", false);
		bool isBlydaSdelano = SceneBool(state, "isBlydaSdelano", false);

		// HOG7 outranks every other step in the scene.
		if (IsHOGActive(7))
			return "HOG7";
		if (SceneBool(state, "isMolekulNaStulePresent", true))
			return "GetMolekul";
		// PutRichag needs P_B19Richag held. ClickRuchka follows with no item while the barrel
		// doors are closed, and GetKrasniMolekul follows once they are open.
		if (!isRuchkaNameste && Has(predmetNames, "P_B19Richag"))
			return "PutRichag";
		if (isRuchkaNameste && !isDveriBochkiOtkriti)
			return "ClickRuchka";
		if (isDveriBochkiOtkriti && SceneBool(state, "isKrasniMolekulPresent", true))
			return "GetKrasniMolekul";
		// the fireplace: wood, then the match; the kettle, then the acid; the statuettes melt on the fire
		if (!isBlydaSdelano)
		{
			// Inside the !isBlydaSdelano block, the tests run wood, pot, match, acid, statuettes.
			// The match needs isDrovaPresent, and the statuettes need both the acid and the
			// burning wood, so a player holding every item is shown PutDrova first.
			if (!isDrovaPresent && Has(predmetNames, "P_B19Drova"))
				return "PutDrova";
			if (!isKastruliaPresent && Has(predmetNames, "P_B19Kotelok"))
				return "PutKateol";
			if (isDrovaPresent && !isDrovaGarit && Has(predmetNames, "P_B27Spichki"))
				return "PutSpichki";
			if (isKastruliaPresent && !isKislotaPresent && Has(predmetNames, "P_B19Kislota"))
				return "PutKislota";
			if (isKislotaPresent && isDrovaGarit && Has(predmetNames, "P_B19Statuetki"))
				return "PutStatuetka";
		}
		return string.Empty;
	}

	public static string GetHintScene20(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("20");
		bool isMoneyPresent = SceneBool(state, "isMoneyPresent", false);
		bool isKletkaOtkrito = SceneBool(state, "isKletkaOtkrito", true);
		// Either _isMGDone or GetMG8Done counts as isMGDone. It gates MG8 as well as the two takes
		// after it.
		bool isMGDone = SceneBool(state, "_isMGDone", false) || GSManager.Instance.GetMG8Done();

		if (IsHOGActive(8))
			return "HOG8";
		// isKletkaOtkrito is read with true as fallback, and both placing steps need it. PutMoney
		// also needs isMoneyPresent false, while PutVechnoePlamia has no slot flag.
		if (isKletkaOtkrito && !isMoneyPresent && Has(predmetNames, "P_B20MeshokDeneg"))
			return "PutMoney";
		if (isKletkaOtkrito && Has(predmetNames, "P_B20VechnoePlamya"))
			return "PutVechnoePlamia";
		// the hiding place opens with the coins' mini-game MG8
		if (!isMGDone && IsMG8Waiting(predmetNames))
			return "MG8";
		// GetSvechi and GetRuna both need the mini-game done, with the candles first.
		if (isMGDone && SceneBool(state, "isSvechiNameste", true))
			return "GetSvechi";
		if (isMGDone && SceneBool(state, "isRunaNameste", true))
			return "GetRuna";
		return string.Empty;
	}

	public static string GetHintScene21(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("21");
		bool isFlakonPresent = SceneBool(state, "isFlakonPresent", false);
		bool isKislotaVzyata = SceneBool(state, "isKislotaVzyata", false);
		bool isZerkaloJitkostPresent = SceneBool(state, "isZerkaloJitkostPresent", false);
		bool isZerkaloSozdano = SceneBool(state, "isZerkaloSozdano", false);
		// isAllMolekul starts true and is cleared by any molecule slot found empty in the loop
		// below.
		bool isAllMolekul = true;

		if (SceneBool(state, "isGiliotinPresent", true))
			return "GetGiliotin";
		if (SceneBool(state, "isMonetiPresent", true))
			return "GetMoneti";
		// PutFlakon needs the flask absent and the acid not yet taken. ClickVintil follows while
		// the acid is still not taken.
		if (!isFlakonPresent && !isKislotaVzyata && Has(predmetNames, "P_B21Kolba"))
			return "PutFlakon";
		if (isFlakonPresent && !isKislotaVzyata)
			return "ClickVintil";
		if (!isZerkaloJitkostPresent && Has(predmetNames, "P_B21KotelokSerebro"))
			return "PutKatelokSerebrom";
		// PutSteklo needs isZerkaloJitkostPresent, isZerkaloSozdano false and P_B22Steklo held.
		if (isZerkaloJitkostPresent && !isZerkaloSozdano && Has(predmetNames, "P_B22Steklo"))
			return "PutSteklo";
		if (SceneBool(state, "isZerkaloPresent", false))
			return "GetZerkalo";
		// i runs from 1 to 4, and the first empty slot whose item is held returns at once, so
		// isAllMolekul matters only when the loop finishes. For example, with slots 1 and 2 filled
		// and slot 3 empty but P_B21Molekula3 not held, the loop ends with isAllMolekul false and
		// GetRoze is not offered.
		for (int i = 1; i <= 4; i++)
		{
			bool isMolekulPresent = SceneBool(state, "isMolekul" + i + "Present", false);
			if (!isMolekulPresent && Has(predmetNames, "P_B21Molekula" + i))
				return "PutMolekul" + i;
			isAllMolekul = isAllMolekul && isMolekulPresent;
		}
		// GetRoze needs all four molecule flags set and isKamennayaRozaPresent, which is read with
		// true as fallback.
		if (isAllMolekul && SceneBool(state, "isKamennayaRozaPresent", true))
			return "GetRoze";
		return string.Empty;
	}

	public static string GetHintScene22(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("22");
		bool isDemonPresent = SceneBool(state, "isDemonPresent", true);
		bool isTriapkaVnizy = SceneBool(state, "_isTriapkaVnizy", false);
		bool isStekloNameste = SceneBool(state, "isStekloNameste", true);

		// PutZerkalo needs isDemonPresent, read with true as fallback, and P_B22Zerkalo held.
		// GetRichag follows once isDemonPresent is false.
		if (isDemonPresent && Has(predmetNames, "P_B22Zerkalo"))
			return "PutZerkalo";
		if (!isDemonPresent && SceneBool(state, "_isRichagPresent", true))
			return "GetRichag";
		// ClickTriapka needs no item and outranks GetRuna, so the rune is named only once
		// _isTriapkaVnizy is set.
		if (!isTriapkaVnizy)
			return "ClickTriapka";
		if (SceneBool(state, "isRunaPresent", true))
			return "GetRuna";
		if (isStekloNameste && Has(predmetNames, "P_B22Steklorez"))
			return "PutSteklorez";
		// GetSteklo needs isStekloNameste false and isStekloVzial still false.
		if (!isStekloNameste && !SceneBool(state, "isStekloVzial", false))
			return "GetSteklo";
		// The two wines come last, red before white.
		if (SceneBool(state, "isRedWineNameste", true))
			return "GetRedWine";
		if (SceneBool(state, "_isWhiteWineNameste", true))
			return "GetWhiteWine";
		return string.Empty;
	}

	// the hall ww23 has nothing to take or to use: only its ways on
	public static string GetHintScene23(string[] predmetNames)
	{
		return string.Empty;
	}

	public static string GetHintScene24(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("24");
		bool isTumbaOpen = SceneBool(state, "isTumbaOpen", false);
		bool isOknoOtkrito = SceneBool(state, "isOknoOtkrito", false);
		bool isMagnitafonPresent = SceneBool(state, "isMagnitafonPresent", false);
		bool isTVRazbit = SceneBool(state, "isTVRazbit", false);

		// HOG9 outranks every other step in the scene.
		if (IsHOGActive(9))
			return "HOG9";
		if (!isOknoOtkrito && Has(predmetNames, "P_B24Ruchka"))
			return "PutRuchka";
		// PutShlang needs the window open, isShlangOknaPresent false and P_B24Shlang held.
		if (isOknoOtkrito && !SceneBool(state, "isShlangOknaPresent", false) && Has(predmetNames, "P_B24Shlang"))
			return "PutShlang";
		if (!isTumbaOpen && Has(predmetNames, "P_B24Kluch"))
			return "PutKluch";
		if (isTumbaOpen && SceneBool(state, "isKasetaVTumbePresent", true))
			return "GetKaseta";
		if (!isMagnitafonPresent && Has(predmetNames, "P_B24Videomagnitofon"))
			return "PutMagnitafon";
		// PutKaseta needs the recorder in place, the TV not yet broken and P_B24Videozapis held.
		// GetAtveorka follows once isTVRazbit is set.
		if (isMagnitafonPresent && !isTVRazbit && Has(predmetNames, "P_B24Videozapis"))
			return "PutKaseta";
		if (isTVRazbit && SceneBool(state, "isAtveorkaPresent", true))
			return "GetAtveorka";
		return string.Empty;
	}

	public static string GetHintScene25(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("25");
		bool isRemenNameste = SceneBool(state, "_isRemenNameste", false);

		// HOG10 outranks every other step in the scene.
		if (IsHOGActive(10))
			return "HOG10";
		if (!isRemenNameste && Has(predmetNames, "P_B25Remen"))
			return "PutRemen";
		// ClickRichag follows once the belt is in place and _isMostOtkriti is false.
		if (isRemenNameste && !SceneBool(state, "_isMostOtkriti", false))
			return "ClickRichag";
		return string.Empty;
	}

	public static string GetHintScene26(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("26");
		bool isStekloRazbit = SceneBool(state, "isStekloRazbit", false);
		bool isShlangPresent = SceneBool(state, "isShlangPresent", true);
		bool isShlandRazrezon = SceneBool(state, "isShlandRazrezon", false);
		// Either _isMGDone or GetMG11Done counts as isMGDone.
		bool isMGDone = SceneBool(state, "_isMGDone", false) || GSManager.Instance.GetMG11Done();

		if (!SceneBool(state, "isDverSkluchomOtkrit", false) && Has(predmetNames, "P_B26Kluch"))
			return "PutKluch";
		if (!isStekloRazbit && Has(predmetNames, "P_B26Molotochek"))
			return "PutMolotok";
		// PutNoj needs the glass broken, the hose present and not yet cut, and P_B26Noj held.
		// GetShlang follows once it is cut while isShlangPresent still holds.
		if (isStekloRazbit && isShlangPresent && !isShlandRazrezon && Has(predmetNames, "P_B26Noj"))
			return "PutNoj";
		if (isShlandRazrezon && isShlangPresent)
			return "GetShlang";
		// the way to ww28 opens with the star's mini-game MG11
		if (!isMGDone && IsMG11Waiting(predmetNames))
			return "MG11";
		return string.Empty;
	}

	public static string GetHintScene27(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("27");
		bool isSvechiPresent = SceneBool(state, "isSvechiPresent", false);
		bool isMasloPresent = SceneBool(state, "isMasloPresent", false);

		// GetKey needs no item and outranks the whole spell block.
		if (SceneBool(state, "isKluchPresent", true))
			return "GetKey";
		// the spell: candles with oil lit, the crystal ball, the lens and the cassette
		if (!SceneBool(state, "isKasetaSMagieiVzeta", false))
		{
			// The block runs only while isKasetaSMagieiVzeta is false. In order it tests the
			// candles, the ball, the oil (after the candles), the matches (after the oil), then
			// the lens and the cassette. With none of these items held, the hint is empty.
			if (!isSvechiPresent && Has(predmetNames, "P_B27SvechiMaslyanie"))
				return "PutSvechi";
			if (!SceneBool(state, "isSharNameste", false) && Has(predmetNames, "P_B27HrustalniyShar"))
				return "PutShar";
			if (isSvechiPresent && !isMasloPresent && Has(predmetNames, "P_B27OlivMaslo"))
				return "PutMaslo";
			// PutSpichki needs isMasloPresent, which is itself put only after isSvechiPresent, and
			// isSvechiZajeni still false.
			if (isMasloPresent && !SceneBool(state, "isSvechiZajeni", false) && Has(predmetNames, "P_B27Spichki"))
				return "PutSpichki";
			if (!SceneBool(state, "isObektivPresent", false) && Has(predmetNames, "P_B27Obiektiv"))
				return "PutObektiv";
			if (!SceneBool(state, "isKasetaPresent", false) && Has(predmetNames, "P_B27Videokfsseta"))
				return "PutKaseta";
		}
		return string.Empty;
	}

	public static string GetHintScene28(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("28");
		bool isArfaPresent = SceneBool(state, "isArfaPresent", false);

		// GetChasha needs no item and outranks the harp.
		if (SceneBool(state, "isChashaPresent", true))
			return "GetChasha";
		if (!isArfaPresent && Has(predmetNames, "P_B28Arfa"))
			return "PutArfa";
		// GetSvechi needs the harp placed. With isArfaPresent false and P_B28Arfa not held, the
		// hint is empty even while the candles remain.
		if (isArfaPresent && SceneBool(state, "isSvechiPresent", true))
			return "GetSvechi";
		return string.Empty;
	}

	public static string GetHintScene29(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("29");
		bool isStolBlizko = SceneBool(state, "isStolBlizko", false);
		bool isKeyNaStole = SceneBool(state, "isKeyNaStole", true);

		// While isDoskiNaReshotke, read with true as fallback, holds, this returns in both cases:
		// PutTopor when P_B29Topor is held, otherwise empty. Nothing below is reached until the
		// flag is false.
		if (SceneBool(state, "isDoskiNaReshotke", true))
			return Has(predmetNames, "P_B29Topor") ? "PutTopor" : string.Empty;
		// the boards cut away, the table behind the grating can be reached
		if (!isStolBlizko && Has(predmetNames, "P_B29Arbalet"))
			return "PutArbolet";
		if (isStolBlizko && isKeyNaStole)
			return "GetKluch";
		// PutKluch needs the table key taken (isKeyNaStole false), isReshotkaOtkrit false and
		// P_B29KluchOtBashni held.
		if (!isKeyNaStole && !SceneBool(state, "isReshotkaOtkrit", false) && Has(predmetNames, "P_B29KluchOtBashni"))
			return "PutKluch";
		return string.Empty;
	}

	public static string GetHintScene30(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("30");
		// Scene 30 has one step, which needs isBatareaNameste false and P_B30Predohranitel held.
		if (!SceneBool(state, "isBatareaNameste", false) && Has(predmetNames, "P_B30Predohranitel"))
			return "PutPredoxranitel";
		return string.Empty;
	}

	public static string GetHintScene31(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("31");
		// HOG11 outranks every other step in the scene.
		if (IsHOGActive(11))
			return "HOG11";
		if (!SceneBool(state, "isLesnicaPresent", false) && Has(predmetNames, "P_B31Stremyanka"))
			return "PutLestica";
		// ClickZanaves needs no item but comes after the ladder step, so with P_B31Stremyanka held
		// and isLesnicaPresent false, the hint is PutLestica.
		if (!SceneBool(state, "isZanavesSobran", false))
			return "ClickZanaves";
		return string.Empty;
	}

	public static string GetHintScene32(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("32");
		// The two takes, key before belt, both outrank PutKuvald.
		if (SceneBool(state, "isKluchPresent", true))
			return "GetKluch";
		if (SceneBool(state, "isRemenPresent", true))
			return "GetRemen";
		if (!SceneBool(state, "isStenaRazbita", false) && Has(predmetNames, "P_B32Kuvalda"))
			return "PutKuvald";
		return string.Empty;
	}

	public static string GetHintScene33(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("33");
		bool isDverOpen = SceneBool(state, "isDverOpen", false);
		// Either isYashikOtkrit or GetMG9Done counts as the box being open, for MG9 and for the
		// two steps after it.
		bool isYashikOtkrit = SceneBool(state, "isYashikOtkrit", false) || GSManager.Instance.GetMG9Done();

		if (IsHOGActive(12))
			return "HOG12";
		if (!SceneBool(state, "isLampaPresent", false) && Has(predmetNames, "P_B33Fonar"))
			return "PutFonar";
		if (!isDverOpen && Has(predmetNames, "P_B33Mech"))
			return "PutMech";
		// Inside the open-door block, the three takes are tried in order. If none is present,
		// control falls through to the MG9 test instead of returning.
		if (isDverOpen)
		{
			if (SceneBool(state, "isYeadroPresent", true))
				return "GetYadro";
			if (SceneBool(state, "isRuna1Present", true))
				return "GetRuna1";
			if (SceneBool(state, "isRuna2Present", true))
				return "GetRuna2";
		}
		// the box opens with the disc's mini-game MG9
		if (!isYashikOtkrit && IsMG9Waiting(predmetNames))
			return "MG9";
		if (isYashikOtkrit && SceneBool(state, "isKubokPresent", true))
			return "GetKubok";
		// PutMeshochek needs the box open, isPoroxPresent (read with true as fallback) and
		// P_B33Meshochek held.
		if (isYashikOtkrit && SceneBool(state, "isPoroxPresent", true) && Has(predmetNames, "P_B33Meshochek"))
			return "PutMeshochek";
		return string.Empty;
	}

	public static string GetHintScene34(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("34");
		bool isListiaNaMeshokPresent = SceneBool(state, "isListiaNaMeshokPresent", true);
		bool isListiaNaLesnice = SceneBool(state, "isListiaNaLesnice", true);
		bool isButilkaCelaya = SceneBool(state, "isButilkaCelaya", true);
		// Either isDverOtkrit or GetMG10Done counts as the door being open, which skips the whole
		// door block.
		bool isDverOtkrit = SceneBool(state, "isDverOtkrit", false) || GSManager.Instance.GetMG10Done();
		bool isRightChashaPresent = SceneBool(state, "isRightChashaPresent", false);
		bool isSerdceNaDverePresent = SceneBool(state, "isSerdceNaDverePresent", false);
		bool isAngelNaDverePresent = SceneBool(state, "isAngelNaDverePresent", false);

		// The rake comes before the bag and the pruner before the ladder. Each clearing step needs
		// its item, and the take after it needs the clearing flag to be false.
		if (isListiaNaMeshokPresent && Has(predmetNames, "P_B34Grabli"))
			return "PutGrablin";
		if (!isListiaNaMeshokPresent && SceneBool(state, "isMeshokPresent", true))
			return "GetMeshok";
		if (isListiaNaLesnice && Has(predmetNames, "P_B34Sekator"))
			return "PutSekator";
		if (!isListiaNaLesnice && SceneBool(state, "isLesnicaPresent", true))
			return "GetLesnica";
		// ClickButilka needs no item and outranks everything below it, including the door.
		if (isButilkaCelaya)
			return "ClickButilka";
		if (SceneBool(state, "isSerdceNaPoly", true))
			return "GetSerdce";
		if (!isDverOtkrit)
		{
			// the door: the cups filled with the wines open its lock, then the heart and the angel open its mini-game MG10
			if (SceneBool(state, "isAllChashiPresent", true))
			{
				// While isAllChashiPresent, read with true as fallback, holds, this block returns
				// in every case: the left wine, then the cup, then the right wine, otherwise
				// empty. The heart and angel steps wait until that flag is false.
				if (!SceneBool(state, "isVino1Present", false) && Has(predmetNames, "P_B35VinoBeloe"))
					return "PutVinoLeft";
				if (!isRightChashaPresent && Has(predmetNames, "P_B34Chasha"))
					return "PutChasha";
				// PutVinoRight needs isRightChashaPresent, so the cup goes in before the right
				// wine.
				if (isRightChashaPresent && !SceneBool(state, "isVino2Present", false) && Has(predmetNames, "P_B35VinoKrasnoe"))
					return "PutVinoRight";
				return string.Empty;
			}
			if (!isSerdceNaDverePresent && Has(predmetNames, "P_B34Serdechko"))
				return "PutSerdce";
			if (!isAngelNaDverePresent && Has(predmetNames, "P_B34Angelochek"))
				return "PutAngel";
			// MG10 is returned straight from the two door flags, without the waiting test the
			// other mini-games in this file use.
			if (isSerdceNaDverePresent && isAngelNaDverePresent)
				return "MG10";
		}
		return string.Empty;
	}

	public static string GetHintScene35(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("35");
		bool isShakatulkaOtkrito = SceneBool(state, "isShakatulkaOtkrito", false);
		bool isSvechiNameste = SceneBool(state, "isSvechiNameste", false);
		bool isSvechiZajeni = SceneBool(state, "isSvechiZajeni", false);
		bool isDemonPresent = SceneBool(state, "isDemonPresent", true);

		// GetZvezdochka needs no item and outranks the box and candle steps.
		if (SceneBool(state, "isZvezdochkaPresent", true))
			return "GetZvezdochka";
		if (!isShakatulkaOtkrito && Has(predmetNames, "P_B35Balerina"))
			return "PutBalerina";
		if (isShakatulkaOtkrito && SceneBool(state, "isArfaPresent", true))
			return "GetArga";
		if (!isSvechiNameste && Has(predmetNames, "P_B35Svechi"))
			return "PutSvechi";
		// The candles are put first and then lit with P_B27Spichki, the match name also tested in
		// scenes 3, 19 and 27. PutMaslo then needs them lit and the demon present.
		if (isSvechiNameste && !isSvechiZajeni && Has(predmetNames, "P_B27Spichki"))
			return "PutSpichki";
		if (isSvechiZajeni && isDemonPresent && Has(predmetNames, "P_B35Maslo"))
			return "PutMaslo";
		// GetRuna follows once isDemonPresent is false.
		if (!isDemonPresent && SceneBool(state, "isRunaPresent", true))
			return "GetRuna";
		return string.Empty;
	}

	public static string GetHintScene36(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("36");
		bool isGvozdPresent = SceneBool(state, "isGvozdPresent", true);
		bool isDvercaPresent = SceneBool(state, "isDvercaPresent", true);
		bool isElementPresent = SceneBool(state, "isElementPresent", true);
		bool isShkafDverOtkrit = SceneBool(state, "isShkafDverOtkrit", false);
		bool isKusokKartinaPresent = SceneBool(state, "isKusokKartinaPresent", true);

		if (SceneBool(state, "isMolotokPresent", true))
			return "GetMolotok";
		// Each pair here is a put followed by a take: the pliers before GetAngel, and the
		// screwdriver before GetElement.
		if (isGvozdPresent && Has(predmetNames, "P_B36Ploskogubci"))
			return "PutPlaskakupci";
		if (!isGvozdPresent && SceneBool(state, "isAnglePresent", true))
			return "GetAngel";
		if (isDvercaPresent && Has(predmetNames, "P_B36Otvertka"))
			return "PutAtveorka";
		if (!isDvercaPresent && isElementPresent)
			return "GetElement";
		// The two star slots are independent, and star 1 is checked first.
		if (!SceneBool(state, "isZvezda1Present", false) && Has(predmetNames, "P_B36Zvezda1"))
			return "PutZvezda1";
		if (!SceneBool(state, "isZvezda2Present", false) && Has(predmetNames, "P_B36Zvezda2"))
			return "PutZvezda2";
		// Both picture steps need isKusokKartinaPresent false, which is read with true as
		// fallback, and the ballerina comes before the rune.
		if (!isKusokKartinaPresent && SceneBool(state, "isBalerinaPresent", true))
			return "GetKartinaBalerina";
		if (!isKusokKartinaPresent && SceneBool(state, "isRunaPresent", true))
			return "GetKartinaRuna";
		// the cupboard's current is off once the fuse is taken
		if (!isElementPresent && !isShkafDverOtkrit)
			return "ClickShkaf";
		// GetShkafRuna follows once isShkafDverOtkrit is set.
		if (isShkafDverOtkrit && SceneBool(state, "isShkafRunaPresent", true))
			return "GetShkafRuna";
		return string.Empty;
	}

	public static string GetHintScene37(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("37");
		// The two takes, disc before sword, both outrank PutKubok.
		if (SceneBool(state, "isDiskPresent", true))
			return "GetDisk";
		if (SceneBool(state, "isMechPresent", true))
			return "GetMech";
		if (!SceneBool(state, "isKubokPresent", false) && Has(predmetNames, "P_B37Kubok"))
			return "PutKubok";
		return string.Empty;
	}

	public static string GetHintScene38(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("38");
		bool isLeftKamenPresent = SceneBool(state, "isLeftKamenPresent", false);
		bool isRightKamenPresent = SceneBool(state, "isRightKamenPresent", false);
		bool isKriklyaPresent = SceneBool(state, "isKriklyaPresent", false);
		bool isMagiaKuvshinDone = SceneBool(state, "isMagiaKuvshinDone", false);

		if (!SceneBool(state, "isPlastinkaPresent", false) && Has(predmetNames, "P_B38Plastinka"))
			return "PutPlastinka";
		if (!SceneBool(state, "isRykoyatkaPresent", false) && Has(predmetNames, "P_B38Rukoyatka"))
			return "PutRukoyatka";
		// GetRuna needs isYashikOtkrit, read with false as fallback, and the rune still present.
		// It outranks the wings block.
		if (SceneBool(state, "isYashikOtkrit", false) && SceneBool(state, "isRunaPresent", true))
			return "GetRuna";
		// the wings: two crystals and the wings laid out, the star dust of the jug makes them alive
		if (!isMagiaKuvshinDone)
		{
			// Each crystal is offered while either stone slot is empty, and both tests use the
			// same pair condition. So with P_B38Kristal1 held and only the left slot filled, the
			// hint is still PutKamen1.
			if (!(isLeftKamenPresent && isRightKamenPresent) && Has(predmetNames, "P_B38Kristal1"))
				return "PutKamen1";
			if (!(isLeftKamenPresent && isRightKamenPresent) && Has(predmetNames, "P_B38Kristal2"))
				return "PutKamen2";
			if (!isKriklyaPresent && Has(predmetNames, "P_B38Krylya"))
				return "PutKrilya";
			// PutKuvshin needs both stones, the wings laid out and P_B38ZvezdnayaPyl held. Once
			// isMagiaKuvshinDone is set, the block is skipped and GetWings depends on
			// isWingsPresent alone.
			if (isLeftKamenPresent && isRightKamenPresent && isKriklyaPresent && Has(predmetNames, "P_B38ZvezdnayaPyl"))
				return "PutKuvshin";
		}
		if (SceneBool(state, "isWingsPresent", false))
			return "GetWings";
		return string.Empty;
	}

	public static string GetHintScene39(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("39");
		bool isRozePresent = SceneBool(state, "isRozePresent", false);
		bool isChashaPresent = SceneBool(state, "isChashaPresent", false);

		// GetRuna needs no item and outranks the rose and cup steps.
		if (SceneBool(state, "isRunaPresent", true))
			return "GetRuna";
		if (!isRozePresent && Has(predmetNames, "P_B39Roza"))
			return "PutRoze";
		if (!isChashaPresent && Has(predmetNames, "P_B39ChashaSlez"))
			return "PutChasha";
		// the rose and the cup of tears open the hiding place with the key
		if (isRozePresent && isChashaPresent && SceneBool(state, "isKluchPresent", true))
			return "GetKluch";
		// PutKluch needs isDverOtkrit false and P_B39KluchSklep held. It is tested after the
		// hiding-place steps.
		if (!SceneBool(state, "isDverOtkrit", false) && Has(predmetNames, "P_B39KluchSklep"))
			return "PutKluch";
		return string.Empty;
	}

	public static string GetHintScene40(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("40");
		if (SceneBool(state, "isRunaPresent", true))
			return "GetRuna";
		if (SceneBool(state, "isKrilyaPresent", true))
			return "GetKrilya";
		// PutLampa needs isPlamiaVzeta false and P_B40Lampada held, after both takes.
		if (!SceneBool(state, "isPlamiaVzeta", false) && Has(predmetNames, "P_B40Lampada"))
			return "PutLampa";
		return string.Empty;
	}

	public static string GetHintScene41(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("41");
		bool isPolkaOtkrito = SceneBool(state, "isPolkaOtkrito", false);
		bool isReshotkaPresent = SceneBool(state, "isReshotkaPresent", true);

		// The three takes come in the order red button, green button, tweezers, each read with
		// true as fallback.
		if (SceneBool(state, "isButtonRedPresent", true))
			return "GetRedButton";
		if (SceneBool(state, "isButtonGreenPresent", true))
			return "GetGreenButton";
		if (SceneBool(state, "isPincetPresent", true))
			return "GetPincet";
		if (!isPolkaOtkrito && Has(predmetNames, "P_B41Kluch"))
			return "PutKluch";
		if (isPolkaOtkrito && SceneBool(state, "isMonetaPresent", true))
			return "GetMoneta";
		if (isPolkaOtkrito && SceneBool(state, "isPazlPresent", true))
			return "GetPazl";
		// With the grating present and P_B41Otvertka held, the first bolt whose flag is set gives
		// PutAtveorka with its number; for example, bolt 1 gone and bolt 2 present gives
		// PutAtveorka2. If all four flags are false, the loop ends, the next test fails because
		// the grating is still present, and the hint is empty.
		if (isReshotkaPresent && Has(predmetNames, "P_B41Otvertka"))
		{
			for (int i = 1; i <= 4; i++)
			{
				if (SceneBool(state, "isBolt" + i + "Present", true))
					return "PutAtveorka" + i;
			}
		}
		if (!isReshotkaPresent && SceneBool(state, "isButtonReshotka", true))
			return "GetButtonReshotka";
		return string.Empty;
	}

	public static string GetHintScene42(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("42");
		bool isListokNaDoske = SceneBool(state, "isListokNaDoske", false);
		bool isButton1Present = SceneBool(state, "isButton1Present", false);
		bool isButton2Present = SceneBool(state, "isButton2Present", false);
		bool isButton3Present = SceneBool(state, "isButton3Present", false);

		// HOG42 outranks every other step, and its number matches the scene's.
		if (IsHOGActive(42))
			return "HOG42";
		if (SceneBool(state, "isMonetaPresent", true))
			return "GetMoneta";
		if (SceneBool(state, "isListokNaPoly", true))
			return "GetListok";
		// GetKarandash needs P_B42Pincet held. PutKarandash then needs the sheet on the board and
		// isRisunokNaListok false.
		if (SceneBool(state, "isKarandashNaPoly", true) && Has(predmetNames, "P_B42Pincet"))
			return "GetKarandash";
		if (!isListokNaDoske && Has(predmetNames, "P_B42Bumaga"))
			return "PutListok";
		if (isListokNaDoske && !SceneBool(state, "isRisunokNaListok", false) && Has(predmetNames, "P_B42Karandash"))
			return "PutKarandash";
		if (!SceneBool(state, "isDverOpen", false))
		{
			// the door's buttons: Knopka4 is the first, Knopka2 the second, Knopka3 the third
			if (!isButton1Present && Has(predmetNames, "P_B42Knopka4"))
				return "PutButton4";
			// The buttons are tested Knopka4, then Knopka3, then Knopka2, so with all three held
			// the hint is PutButton4 first, then PutButton3.
			if (!isButton3Present && Has(predmetNames, "P_B42Knopka3"))
				return "PutButton3";
			if (!isButton2Present && Has(predmetNames, "P_B42Knopka2"))
				return "PutButton2";
			// OpenDoorButtons needs all three slots filled and no item. The whole block is skipped
			// once isDverOpen is set.
			if (isButton1Present && isButton2Present && isButton3Present)
				return "OpenDoorButtons";
		}
		return string.Empty;
	}

	public static string GetHintScene43(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("43");
		bool isKrishkaOpen = SceneBool(state, "isKrishkaOpen", false);
		// Either isTainikOpen or GetMG16Done counts as the hiding place being open.
		bool isTainikOpen = SceneBool(state, "isTainikOpen", false) || GSManager.Instance.GetMG16Done();

		// HOG43 outranks every other step in the scene.
		if (IsHOGActive(43))
			return "HOG43";
		if (SceneBool(state, "isMonetaPresent", true))
			return "GetMoneta";
		if (!isKrishkaOpen && Has(predmetNames, "P_B43Noj"))
			return "PutNoj";
		if (isKrishkaOpen && SceneBool(state, "isElementPresent", true))
			return "GetElement";
		// ClickShtorm needs no item and outranks the cupboard.
		if (!SceneBool(state, "isShtormOpen", false))
			return "ClickShtorm";
		// the cupboard: its door, its hanger, then the puzzle's mini-game MG16 opens the hiding place
		if (!SceneBool(state, "isShkafOpen", false) || !SceneBool(state, "isVishelkaOpen", false))
			return "ClickShkaf";
		// MG16 is tested before MG12. MG12 depends only on its own hint being non-empty, not on
		// any scene 43 flag.
		if (!isTainikOpen && IsMG16Waiting(predmetNames))
			return "MG16";
		// the key's mini-game MG12
		if (!string.IsNullOrEmpty(GetHintMG12(predmetNames)))
			return "MG12";
		return string.Empty;
	}

	public static string GetHintScene44(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("44");
		bool isPalkaPresent = SceneBool(state, "isPalkaPresent", true);
		bool isNojPresent = SceneBool(state, "isNojPresent", false);
		bool isSkochPresent = SceneBool(state, "isSkochPresent", false);
		bool isKabelRazrezan = SceneBool(state, "isKabelRazrezan", false);

		// GetMoneta needs no item and outranks the stick block.
		if (SceneBool(state, "isMonetaPresent", true))
			return "GetMoneta";
		// the stick: the knife taped to it cuts the cable
		if (isPalkaPresent)
		{
			// Inside the isPalkaPresent block, the knife goes before the tape, and GetPalka needs
			// isSkochPresent. If the stick is present but nothing applies, control falls through
			// to the cable tests.
			if (!isNojPresent && Has(predmetNames, "P_B44Noj"))
				return "PutNoj";
			if (isNojPresent && !isSkochPresent && Has(predmetNames, "P_B44Skotch"))
				return "PutSkotch";
			if (isSkochPresent)
				return "GetPalka";
		}
		if (!isKabelRazrezan && Has(predmetNames, "P_B44Shtik"))
			return "PutShtik";
		// PutTruba needs the cable cut, isKaleosaCelaya (read with true as fallback) and
		// P_B44Truba held.
		if (isKabelRazrezan && SceneBool(state, "isKaleosaCelaya", true) && Has(predmetNames, "P_B44Truba"))
			return "PutTruba";
		return string.Empty;
	}

	public static string GetHintScene45(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("45");
		bool isSvetVkluchion = SceneBool(state, "isSvetVkluchion", false);
		bool isPakrivalPresent = SceneBool(state, "isPakrivalPresent", true);
		bool isGlazPrezent = SceneBool(state, "isGlazPrezent", false);
		bool isBattereyaNezariajenVstavlen = SceneBool(state, "isBattereyaNezariajenVstavlen", false);
		bool isBattareyaNezariajenPresent = SceneBool(state, "isBattareyaNezariajenPresent", false);
		bool isBatteryZaryajenVstavlen = SceneBool(state, "isBatteryZaryajenVstavlen", false);
		bool isTainikOtkrit = SceneBool(state, "isTainikOtkrit", false);

		// GetSkotch needs no item and outranks the fuse box.
		if (SceneBool(state, "isSkotchPresent", true))
			return "GetSkotch";
		// the fuse box: the lever, the short circuit, the lid, the fuse's mini-game MG17, then the light
		if (!isSvetVkluchion)
		{
			// While the light is off, every branch in this block returns, so nothing below is
			// hinted before isSvetVkluchion is set. Without the lever, the hint is PutRichag if
			// P_B45RuchagChit is held, otherwise empty.
			if (!SceneBool(state, "isRichagSvetPresent", false))
				return Has(predmetNames, "P_B45RuchagChit") ? "PutRichag" : string.Empty;
			if (!SceneBool(state, "isKarotkiPresent", false))
				return "ClickRichagKarotki";
			if (!SceneBool(state, "isKrishkaOpen", false))
				return "ClickOpenKrishka";
			// MG17 counts as finished when either the scene flag or GetMG17Done says so, and the
			// block then ends with ClickRichagSvetVkluchit.
			if (!SceneBool(state, "isMG17PredoxranitelProiden", false) && !GSManager.Instance.GetMG17Done())
				return "MG17";
			return "ClickRichagSvetVkluchit";
		}
		// ClickPakrival needs no item and outranks every step that follows the light.
		if (isPakrivalPresent)
			return "ClickPakrival";
		if (SceneBool(state, "isShpricPresent", true))
			return "GetShpric";
		if (SceneBool(state, "isJgutPresent", true))
			return "GetJgut";
		if (!isGlazPrezent && Has(predmetNames, "P_B45Glaz"))
			return "PutGlaz";
		if (isGlazPrezent && SceneBool(state, "isProbnikPresent", true))
			return "GetProbnik";
		if (!SceneBool(state, "isRengenPresent", false) && Has(predmetNames, "P_B45Snimok"))
			return "PutRengen";
		// the hiding place's battery is charged with the electroshock
		if (!isBattereyaNezariajenVstavlen && Has(predmetNames, "P_B45Batareyka"))
			return "PutBatareikaNezariajennaya";
		// GetBatareikaNezariajen needs no item and is offered while isBattareyaNezariajenPresent
		// holds.
		if (isBattareyaNezariajenPresent)
			return "GetBatareikaNezariajen";
		// This step needs isElektrashokIspolzovat, read with true as fallback, and
		// P_B45BatareykaRazryajena held.
		if (SceneBool(state, "isElektrashokIspolzovat", true) && Has(predmetNames, "P_B45BatareykaRazryajena"))
			return "PutElektrashokBatareikaRazriajena";
		if (isBattereyaNezariajenVstavlen && !isBatteryZaryajenVstavlen && Has(predmetNames, "P_B45BatareykaZaryad"))
			return "PutBatareiaZariad";
		// ShowCodeHint is returned once the charged battery is in and isTainikOtkrit is still
		// false.
		if (isBatteryZaryajenVstavlen && !isTainikOtkrit)
			return "ShowCodeHint";
		if (isTainikOtkrit && SceneBool(state, "isMonetaPresent", true))
			return "GetMoneta";
		return string.Empty;
	}

	public static string GetHintScene46(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("46");
		bool isPalciKrishkaOpen = SceneBool(state, "isPalciKrishkaOpen", false);
		// Either isMG15Proiden or GetMG15Done counts as MG15 being finished.
		bool isMG15Proiden = SceneBool(state, "isMG15Proiden", false) || GSManager.Instance.GetMG15Done();

		// HOG46 outranks every other step in the scene.
		if (IsHOGActive(46))
			return "HOG46";
		if (SceneBool(state, "isAzotPresent", true))
			return "GetAzot";
		// ClickShtoriDalnie needs no item, and the takes after it wait until isShtoriOpen is set.
		if (!SceneBool(state, "isShtoriOpen", false))
			return "ClickShtoriDalnie";
		if (SceneBool(state, "isRengenPresent", true))
			return "GetRengen";
		if (SceneBool(state, "isButulkaCeli", true))
			return "ClickButilka";
		// MonetaButilki is returned while isMonetaButulkePresent holds, after ClickButilka.
		if (SceneBool(state, "isMonetaButulkePresent", true))
			return "MonetaButilki";
		if (SceneBool(state, "isTrubaPresent", true))
			return "GetTruba";
		// the fingers' lock opens the book's shelf
		if (!isPalciKrishkaOpen)
			return "Palci";
		// The tablets and the book are offered only once isPalciKrishkaOpen is set, tablets first.
		if (SceneBool(state, "isTablekaPresent", true))
			return "GetTabletki";
		if (SceneBool(state, "isBookPresent", true))
			return "GetKniga";
		// the coins' mini-game MG15 opens the lever's box
		if (!isMG15Proiden && IsMG15Waiting(predmetNames))
			return "MG15";
		// GetRichag needs MG15 finished and isRichagPresent, which is read with true as fallback.
		if (isMG15Proiden && SceneBool(state, "isRichagPresent", true))
			return "GetRichag";
		return string.Empty;
	}

	public static string GetHintScene47(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("47");
		bool isKamenRazbit = SceneBool(state, "isKamenRazbit", false);
		// Either isStenaOpen or GetMG18Done counts as the wall being open.
		bool isStenaOpen = SceneBool(state, "isStenaOpen", false) || GSManager.Instance.GetMG18Done();

		if (SceneBool(state, "isRichagPresent", true))
			return "GetRichag";
		if (SceneBool(state, "isKnigaPresent", true))
			return "GetKniga";
		// PutShpric needs isKamenRazbit false and P_B43KislotaShpric held. GetMoneta follows once
		// the stone is broken.
		if (!isKamenRazbit && Has(predmetNames, "P_B43KislotaShpric"))
			return "PutShpric";
		if (isKamenRazbit && SceneBool(state, "isMonetaPresent", true))
			return "GetMoneta";
		// the wall opens with the books' mini-game MG18
		if (!isStenaOpen && IsMG18Waiting(predmetNames))
			return "MG18";
		return string.Empty;
	}

	public static string GetHintScene48(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("48");
		bool isZamokZamarojen = SceneBool(state, "isZamokZamarojen", false);
		bool isZamokOtkrit = SceneBool(state, "isZamokOtkrit", false);
		bool isNitPorvan = SceneBool(state, "isNitPorvan", false);
		bool isKatushkaNaUdochke = SceneBool(state, "isKatushkaNaUdochke", false);
		bool isRagatkaPresent = SceneBool(state, "isRagatkaPresent", false);
		bool isJgutPresent = SceneBool(state, "isJgutPresent", false);

		// GetMoneta needs no item and outranks every other step in the scene.
		if (SceneBool(state, "isMonetaPresent", true))
			return "GetMoneta";
		// the boot: the blade cuts the thread, the reel goes on the rod that fishes the eye
		if (!isNitPorvan && Has(predmetNames, "P_B48Lezvie"))
			return "PutMech";
		// GetSpichki follows once isNitPorvan is set.
		if (isNitPorvan && SceneBool(state, "isSpichkiPresent", true))
			return "GetSpichki";
		// PutKatushka needs the reel off the rod and P_B48Katushka held. GetGlaz then needs
		// isKatushkaNaUdochke.
		if (!isKatushkaNaUdochke && Has(predmetNames, "P_B48Katushka"))
			return "PutKatushka";
		if (isKatushkaNaUdochke && SceneBool(state, "isGlazPresent", true))
			return "GetGlaz";
		// the slingshot shoots the reel down from the picture
		if (!isRagatkaPresent && Has(predmetNames, "P_B48Rogatka"))
			return "PutRogatka";
		// The slingshot steps run in sequence: PutRogatka, then PutJgut, then PutKamen with no
		// item test, each needing the one before it.
		if (isRagatkaPresent && !isJgutPresent && Has(predmetNames, "P_B48Jgyt"))
			return "PutJgut";
		if (isRagatkaPresent && isJgutPresent && SceneBool(state, "isKamenPresent", true))
			return "PutKamen";
		// GetKatushka depends only on isKatushkaVnizu, which is read with false as fallback.
		if (SceneBool(state, "isKatushkaVnizu", false))
			return "GetKatushka";
		// the lock: frozen with nitrogen, broken with the hammer
		if (!isZamokZamarojen && Has(predmetNames, "P_B48Azot"))
			return "PutAzot";
		// PutMolotok needs the lock frozen and not yet open. OpenWindowDver follows once it is
		// open and isDverOtkrit is false.
		if (isZamokZamarojen && !isZamokOtkrit && Has(predmetNames, "P_B48Molotok"))
			return "PutMolotok";
		if (isZamokOtkrit && !SceneBool(state, "isDverOtkrit", false))
			return "OpenWindowDver";
		return string.Empty;
	}

	public static string GetHintScene49(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("49");
		bool isMasloPresent = SceneBool(state, "isMasloPresent", false);

		// HOG49 outranks every other step in the scene.
		if (IsHOGActive(49))
			return "HOG49";
		if (SceneBool(state, "isRogatkaPresent", true))
			return "GetRogatka";
		if (SceneBool(state, "isMechPresent", true))
			return "GetMech";
		if (!isMasloPresent && Has(predmetNames, "P_B49Maslenka"))
			return "PutMaslenka";
		// ClickLuk needs no item and is offered after the oil is in and while isLukOpen is false.
		if (isMasloPresent && !SceneBool(state, "isLukOpen", false))
			return "ClickLuk";
		return string.Empty;
	}

	public static string GetHintScene50(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("50");
		bool isRichagPresent = SceneBool(state, "isRichagPresent", false);

		// While isMonetaPresent, read with true as fallback, holds, the step returned is ClickRope
		// rather than a Get name.
		if (SceneBool(state, "isMonetaPresent", true))
			return "ClickRope";
		if (SceneBool(state, "isMonetaChuchelaPresent", true))
			return "GetChuchelMoneta";
		if (!isRichagPresent && Has(predmetNames, "P_B50RichagKrest"))
			return "PutRichag";
		// FinishingClickRichag is returned for as long as isRichagPresent holds, and nothing later
		// in this method is tested once it does.
		if (isRichagPresent)
			return "FinishingClickRichag";
		return string.Empty;
	}
}
