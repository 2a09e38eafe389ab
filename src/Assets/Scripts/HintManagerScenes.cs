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

		if (!isDverOtkrita)
		{
			if (isKriljaNaKnige)
				return "Krilya";
			if (!isWingsNaDveri && Has(predmetNames, "P_B2Wings___"))
				return "PutKrilyaNaDver";
			if (!isStatujaNaDveri && Has(predmetNames, "P_B2Statija___"))
				return "PutStatuyaNaDver";
		}
		// the medallion box: the mini-game MG1 (its medallion taken ends it)
		if (!isMGProideno && GSManager.Instance.GetMG1MedalionPresent() && IsMG1Waiting(predmetNames))
			return "MG1";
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
		bool isStatuyaRazrushena = GSManager.Instance.GetScene38IsOpen();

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
		bool isDemonPresent = !GSManager.Instance.GetScene36IsDemonDie() && GSManager.Instance.GetScene36IsDemonVScene3_1();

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

		if (IsHOGActive(6))
			return "HOG6";
		if (isMechPresent)
			return "GetMech";
		if (isDoskiNaDvere && Has(predmetNames, "P_B4Lom"))
			return "PutLom";
		if (!isDoskiNaDvere && !isDverOtkrito)
			return "GetNajovka";
		if (!isPodvalVxodOtkrit && Has(predmetNames, "P_B4Pila"))
			return "PutPila";
		return string.Empty;
	}

	public static string GetHintScene4_1(string[] predmetNames)
	{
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
		if (isZapiskaPresent && isUdochkaPresent)
			return "GetUdochka";
		return string.Empty;
	}

	public static string GetHintScene5_1(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("5_1");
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
		StateList runaPut = GSManager.Instance.GetSceneState("6_1");
		StateList state = GSManager.Instance.GetSceneState("6");

		if (SceneBool(state, "isRunaPresent", true))
			return "GetRuna";
		// a rune put in 6_1 brings a thing into the scene (the last pair ends the chapter instead)
		for (int i = 0; i < 6; i++)
		{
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
		for (int runa = 1; runa <= 14; runa++)
		{
			string key = "isRuna" + places[(runa - 1) / 2] + (runa % 2 == 1 ? "InPresent" : "OutPresent");
			if (Has(predmetNames, "P_B6Runa" + runa) && !SceneBool(state, key, false))
				return "Put_P_B6Runa" + runa;
		}
		return string.Empty;
	}

	public static string GetHintScene7(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("7");
		bool isKnigaPresent = SceneBool(state, "_isKnigaPresent", true);
		bool isKulonPresent = SceneBool(state, "isKulonPresent", true);
		bool isPingvinPresent = SceneBool(state, "isPingvinPresent", true);
		bool isRogatkaNaMoste = SceneBool(state, "_isRogatkaNaMoste", true);
		bool isRogatkaNaPole = SceneBool(state, "_isRogatkaNaPole", false);
		bool isShitPresent = SceneBool(state, "_isShitPresent", false);
		int shitRotatedCount = SceneInt(state, "_shitRotatedCount", 0);

		if (IsHOGActive(4))
			return "HOG4";
		if (isKnigaPresent)
			return "TakeKniga";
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
		if (!isSeifOtkrit && IsMG14Waiting(predmetNames))
			return "MG14";
		if (isSeifOtkrit && isRunaPresent)
			return "GetRuna";
		return string.Empty;
	}

	public static string GetHintScene9(string[] predmetNames)
	{
		StateList state = GSManager.Instance.GetSceneState("9");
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
		if (!isGeneratorRunning)
		{
			if (!isBenzinVGeneratore)
			{
				if (!isLeikaPresent)
					return Has(predmetNames, "P_B9Leika") ? "PutLeika" : string.Empty;
				return Has(predmetNames, "P_B9Kanestra") ? "PutKanistr" : string.Empty;
			}
			return "StartGenerator";
		}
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
		bool isChasePravilnoStavleni = SceneBool(state, "isChasePravilnoStavleni", false) || GSManager.Instance.GetScene11DverSChasamiIsOpen();

		if (!isStrelkaPresent && Has(predmetNames, "P_B10Strelka"))
			return "PutStrelka";
		if (isStrelkaPresent && !isChasePravilnoStavleni)
			return "SobratChasi";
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
		bool isDverKnigamiOtkirto = SceneBool(state, "isDverKnigamiOtkirto", false) || GSManager.Instance.GetMG4Done();
		bool isShitNameste = SceneBool(state, "isShitNameste", true);
		bool isPincetNameste = SceneBool(state, "isPincetNameste", true);
		bool isMask1Nameste = SceneBool(state, "isMask1Nameste", false);
		bool isMask2Nameste = SceneBool(state, "isMask2Nameste", false);
		bool isMask3Nameste = SceneBool(state, "isMask3Nameste", false);
		bool isStrelkaNameste = SceneBool(state, "isStrelkaNameste", true);

		if (isStatoskopPresent)
			return "GetStatoskop";
		// the picture's mini-game MG3 opens the hiding place behind it
		if (!isTainikOtkrit && IsMG3Waiting(predmetNames))
			return "MG3";
		if (isTainikOtkrit && isStrelkaNameste)
			return "GetStrelka";
		if (!isKaveorRazrezan && Has(predmetNames, "P_B11Skalpel"))
			return "PutSkalka";
		if (isKaveorRazrezan)
		{
			if (isPincetNameste)
				return "GetPincet";
			if (!isDverPodvalaOtkrito)
			{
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
}
