// The one table of what a level or prefab needs beyond the game's naming and the plain filling of references:
// a prefab's root class, an array's length, a value that a scene file would hold.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Levels
{
	/// <summary>Objects that every level holds and that the code reaches through their Instance.</summary>
	public static readonly Type[] Common = { typeof(SceneFaderBlack), typeof(RateController) };

	/// <summary>The level's root class by the game's naming: MainMenu, wwN, HOGn, MGn, Cluster.</summary>
	public static string RootClassName(string level)
	{
		Match ww = Regex.Match(level, @"^ww(\d+(_\d+)?)$");
		if (ww.Success) return "Scene" + ww.Groups[1].Value + "Manager";
		return level + "Manager";
	}

	/// <summary>Scene components that no field reaches, by level.</summary>
	static readonly Dictionary<string, string[]> extraRoots = new Dictionary<string, string[]>
	{
		["ww0"] = new[] { "Pauk1", "Pauk2", "Scene0Aptechka" },
	};

	/// <summary>The level's HUD and hint manager by the game's naming, then the table's scene components.</summary>
	public static IEnumerable<Type> ExtraRoots(string level)
	{
		var names = new List<string>();
		Match ww = Regex.Match(level, @"^ww(\d+(_\d+)?)$");
		if (ww.Success) names.AddRange(new[] { "HUDManager", "HintManagerScene" + ww.Groups[1].Value });
		if (level.StartsWith("HOG")) names.AddRange(new[] { "HUDManager", "HintManagerHOG" });
		if (level.StartsWith("MG")) names.AddRange(new[] { "HUDManager", "HintManager" + level });
		if (extraRoots.TryGetValue(level, out string[] extra)) names.AddRange(extra);
		foreach (string name in names)
			if (LevelBuilder.GameType(name) != null) yield return LevelBuilder.GameType(name);
	}

	/// <summary>The script that a field's object holds in the scene ('Class.field' → class).</summary>
	static readonly Dictionary<string, string> fieldClasses = new Dictionary<string, string>
	{
		["Scene0Manager.rychka"] = "RychkaAnimation",
		["HUDManager.strategyGuideBtn"] = "GUITexture",
		["Scene0WindowUnderDoor.posterDragHandler"] = "DragHandler",
		["Scene0WindowUnderDoor.posterKeyContainer"] = "LinerTransform",
		["Scene0WindowDoorKey.back"] = "DragHandler",
		// ww0's door-key window: the syringe that pushes the key out and the key that opens the door (issue 5's hint walk)
		["Scene0WindowDoorKey.syringeOriginal"] = "RotateMoveStepByStep",
		["Scene0WindowDoorKey.syringeShadow"] = "RotateMoveStepByStep",
		["Scene0WindowDoorKey.key"] = "FadeListImgs",
	};

	public static Type FieldClass(string key)
	{
		if (!fieldClasses.TryGetValue(key, out string name)) return null;
		return LevelBuilder.GameType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name);
	}

	static readonly Dictionary<string, string> prefabs = new Dictionary<string, string>
	{
		["JacheikaContainer.jacheikaPrefab"] = "Jacheika",
		["Prefabs/MorfWindow"] = "MorfWindow",
		["Prefabs/PauseWindow"] = "PauseWindow",
		["Prefabs/CreatePlayerWindow"] = "CreatePlayerWindow",
		["Prefabs/ChangePlayerWindow"] = "ChangePlayerWindow",
		["Prefabs/DeletePlayerWindow"] = "DeletePlayerWindow",
		["Prefabs/DublicatePlayerWindow"] = "DublicatePlayerWindow",
		["Prefabs/RateNow"] = "RateNow",
		["Prefabs/RateNowAndroidPhone"] = "RateNow",
		["Prefabs/OptionsWindow"] = "OptionsWindow",
		["Prefabs/OptionsWindowAndroidPhone"] = "OptionsWindow",
		["Prefabs/CreditsWindow"] = "CreditsWindow",
		["Prefabs/CreditsWindowAndroidPhone"] = "CreditsWindow",
		["Prefabs/AboutWindow"] = "AboutWindow",
		["Prefabs/UnlockNow"] = "UnlockNowWinodw",
		["Prefabs/UnlockNowAndroidPhone"] = "UnlockNowWinodw",
		["Prefabs/Extras"] = "Extras",
		["Prefabs/ConceptArt"] = "ConceptArt",
		["Prefabs/WallPapers"] = "Wallpapers",
	};

	public static Type PrefabClass(string path)
	{
		// hints (issue 5): the hint's sparkle of every hint manager is a particle prefab
		if (Regex.IsMatch(path, @"^HintManager\w*\.hintShower(Scene|Over)Prf$")) return typeof(ParticleSystem);
		if (!prefabs.TryGetValue(path, out string name)) return null;
		return LevelBuilder.GameType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name);
	}

	static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int>
	{
		["RotateMoveStepByStep.steps"] = 2,
		["ChangePlayerWindow.currentUserLines"] = 10,
		["ChangePlayerWindow.userNames"] = 10,
		["ConceptArt.imagesBigNames"] = 13,
		["Wallpapers.imagesBigNames"] = 9,
		["FadeListImgs.steps"] = 1,
	};

	public static int ArrayLength(string key) { return arrayLengths.TryGetValue(key, out int n) ? n : 0; }

	/// <summary>Values that the scene or prefab file holds, by the root class.</summary>
	static readonly Dictionary<string, Action<GameObject>> setups = new Dictionary<string, Action<GameObject>>
	{
		// scripts that show their own picture or text
		// an inventory cell is its own picture, with the item's picture inside it
		["Jacheika"] = go =>
		{
			Jacheika cell = go.GetComponent<Jacheika>();
			UnityEngine.Object.DestroyImmediate(cell.jacheikaGUITex.gameObject);
			cell.jacheikaGUITex = go.guiTexture ?? go.AddComponent<GUITexture>();
			cell.jacheikaGUITex.pixelInset = new Rect(0, 0, 90, 90);
			cell.predmetGUITex.pixelInset = new Rect(5, 5, 80, 80);
		},
		["HintFiller"] = go => go.AddComponent<GUITexture>(),
		["SkipFiller"] = go => go.AddComponent<GUITexture>(),
		["HUDBook"] = go => go.AddComponent<GUITexture>(),
		["FontChangerByScreen"] = go => go.AddComponent<GUIText>(),
		["SpriteSheet"] = go => go.AddComponent<MeshRenderer>(),
		["ParticleSystem"] = go => go.name = "hintShower",
		["Scene0WindowUnderDoor"] = go => Forward(go.GetComponent<Scene0WindowUnderDoor>().posterDragHandler, go.GetComponent<Scene0WindowUnderDoor>()),
		["Scene0WindowDoorKey"] = go => Forward(go.GetComponent<Scene0WindowDoorKey>().back, go.GetComponent<Scene0WindowDoorKey>()),
		// hints (issue 5): each hint manager's points of the level, named after the steps of its level (GetHint...), the
		// windows to open, the exits to the next scenes ('wwN') and the way back from a mini-game ('Back')
		["HintManagerScene0"] = go => HintPoints(go, "Shpric", "PutPosterUnderDoor", "PutShpric", "MoveKeyPoster",
			"TakeKey", "OpenDoor", "ShpricWindow", "OpenUnderDoorWindow", "OpenDoorKeyWindow", "TakePoster", "ClickDoor",
			"ww1"),
		["HintManagerScene1"] = go => HintPoints(go, "RazbitSteklo", "RazbitStekloWindow", "HOG1", "MG0",
			"TakeOgnetushitel", "ww0", "ww2", "ww8"),
		["HintManagerScene2"] = go => HintPoints(go, "Krilya", "PutKrilyaNaDver", "ZerkaloRazbit", "GetMolekul",
			"PutStatuyaNaDver", "KrilyaWindow", "OpenWindowDoor", "OpenWindowZerkaloRazbit", "MG1", "ww1", "ww3"),
		["HintManagerScene3"] = go => HintPoints(go, "PutPorox", "PutYadro", "PutSpichki", "OpenWindowPushka", "ww2",
			"ww3_1"),
		["HintManagerScene3_1"] = go => HintPoints(go, "PutRogatka", "GetPlaneta", "PutWings", "OpenWindowPlaneta", "ww3",
			"ww4", "ww5", "ww38"),
		["HintManagerScene4"] = go => HintPoints(go, "GetMech", "GetNajovka", "PutLom", "PutPila", "OpenWindowGetMech",
			"OpenWindowPutLom", "HOG6", "ww3_1", "ww4_1", "ww7", "ww9", "ww10"),
		["HintManagerScene4_1"] = go => HintPoints(go, "GetDerjava", "ww4"),
		["HintManagerScene5"] = go => HintPoints(go, "GetUdochka", "OpenWindowUdochka", "HOG5", "ww3_1", "ww5_1", "ww5_2",
			"ww6"),
		["HintManagerScene5_1"] = go => HintPoints(go, "PutDerjava", "PutMech", "PutKarona", "PutMedalion", "ww5"),
		["HintManagerScene5_2"] = go => HintPoints(go, "GetKarona", "ww5"),
		["HintManagerScene6"] = go => HintPoints(go, "GetRuna", "OpenWindowKniga", "GetRunaIn0", "GetRunaOut0",
			"GetRunaIn1", "GetRunaOut1", "GetRunaIn2", "GetRunaOut2", "GetRunaIn3", "GetRunaOut3", "GetRunaIn4", "GetRunaOut4",
			"GetRunaIn5", "GetRunaOut5", "ww5", "ww6_1"),
		["HintManagerScene6_1"] = go => HintPoints(go, "Put_P_B6Runa1", "Put_P_B6Runa2", "Put_P_B6Runa3", "Put_P_B6Runa4",
			"Put_P_B6Runa5", "Put_P_B6Runa6", "Put_P_B6Runa7", "Put_P_B6Runa8", "Put_P_B6Runa9", "Put_P_B6Runa10",
			"Put_P_B6Runa11", "Put_P_B6Runa12", "Put_P_B6Runa13", "Put_P_B6Runa14", "PutRuna", "ww6", "ww42"),
		["HintManagerScene7"] = go => HintPoints(go, "GetRogatka", "GetPingvin", "GetKulon", "PutShit", "OpenWindowGnezdo",
			"OpenWindowKulon", "HOG4", "TakeKniga", "TakeRogatka", "ClickShit", "ww4", "ww16_2"),
		["HintManagerScene8"] = go => HintPoints(go, "GetKolba", "GetRuna", "OpenWindowKolba", "OpenWindowGetRuna",
			"TakeLom", "MG14", "ww1"),
		["HintManagerScene9"] = go => HintPoints(go, "SobratGenerator", "PutLeika", "PutKanistr", "PutRichag2",
			"PutRichag3", "HOG3", "StartGenerator", "Richag1", "Richag2", "Richag3", "ww4"),
		["HintManagerScene10"] = go => HintPoints(go, "PutStrelka", "PutKey", "GetBook", "SobratChasi",
			"OpenWindowPutStrelka", "OpenWindowKniga", "ww4", "ww11", "ww23"),
		["HintManagerScene11"] = go => HintPoints(go, "GetStatoskop", "GetStrelka", "PutSkalka", "GetPincet", "PutMaska1",
			"PutMaska2", "PutMaska3", "GoMG13", "GetShit", "OpenWindowGetStatoskop", "OpenWindowGetStrelka",
			"OpenWindowPodval", "MG3", "MG4", "ww10", "ww13", "ww15"),
		["HintManagerScene12"] = go => HintPoints(go, "GetisXaladelnikRuchka", "GetisMaslo", "GetKorica", "GetPerec",
			"PutShpricZelie", "OpenWindowGetisXaladelnikRuchka", "OpenWindowGetisMaslo", "OpenWindowTort", "GetPetrushka",
			"MG7", "GetTort", "ww15"),
		["HintManagerScene13"] = go => HintPoints(go, "GetLegushka", "GetKrakadil", "GetSlon", "GetOrex", "PutOgnetushtel",
			"GetDrakon", "PutAmulet", "GetKenguru", "OpenWindowLegushka", "OpenWindowKrakadil", "OpenWindowSlon",
			"OpenWindowStatuetka", "OpenWindowKamen", "MG5", "ww11", "ww14"),
		["HintManagerScene14"] = go => HintPoints(go, "GetMaskaSChuchelom", "GetMaskaNaKartine", "PutSkalpel", "GetRuna",
			"PutKluch", "GetMaskaPodReshotkoi", "OpenWindowMakaSChuchelom", "OpenWindowKarina", "OpenWindowManiken",
			"OpenWindowReshotka", "GetMolekul", "ww13"),
		["HintManagerScene15"] = go => HintPoints(go, "PutXaladilnikRuchka", "GetChesnok", "GetKey", "PutCake",
			"OpenWindowXaladilnik", "GetSkalpel", "ww11", "ww12"),
		["HintManagerScene16"] = go => HintPoints(go, "MG6", "ww16_2", "ww39"),
		["HintManagerScene16_2"] = go => HintPoints(go, "PutVerevka", "HOG2", "ww7", "ww16", "ww17"),
		["HintManagerScene17"] = go => HintPoints(go, "PutLopata", "GetMoneti", "PutZont", "GetRichag", "OpenWindowDengi",
			"OpenWindowReshotka", "ww16_2", "ww18"),
		["HintManagerScene18"] = go => HintPoints(go, "GetSpichki", "PutKamen", "PutGilyatina", "ClickLezvie", "PutMoneta",
			"OpenWindowSpichki", "OpenWindowDoor3", "OpenWindowDoor2", "OpenWindowDoor1", "ww17", "ww19", "ww20", "ww21"),
		["HintManagerScene19"] = go => HintPoints(go, "GetMolekul", "PutDrova", "PutKateol", "PutSpichki", "PutKislota",
			"PutStatuetka", "PutRichag", "GetKrasniMolekul", "OpenWindowStul", "OpenWindowKamin", "OpenWindowBochka", "HOG7",
			"ClickRuchka", "ww18", "ww22"),
		["HintManagerScene20"] = go => HintPoints(go, "PutMoney", "PutVechnoePlamia", "GetSvechi", "GetRuna",
			"OpenWindowKletka", "OpenWindowTainik", "HOG8", "MG8", "ww18"),
		["HintManagerScene21"] = go => HintPoints(go, "GetGiliotin", "GetMoneti", "PutFlakon", "ClickVintil",
			"PutKatelokSerebrom", "PutSteklo", "GetZerkalo", "PutMolekul1", "PutMolekul2", "PutMolekul3", "PutMolekul4",
			"GetRoze", "OpenWindowListok", "OpenWindowZerkalo", "OpenWindowFlakon", "OpenWindowSeif", "PutMolekul", "ww18"),
		["HintManagerScene22"] = go => HintPoints(go, "PutSteklorez", "GetRedWine", "GetWhiteWine", "GetRuna", "PutZerkalo",
			"OpenWindowPolka", "OpenWindowBochka", "GetRichag", "ClickTriapka", "GetSteklo", "ww19"),
		["HintManagerScene23"] = go => HintPoints(go, "ww10", "ww25", "ww26"),
		["HintManagerScene24"] = go => HintPoints(go, "PutRuchka", "PutShlang", "PutKluch", "GetKaseta", "PutMagnitafon",
			"PutKaseta", "GetAtveorka", "OpenWindowOkno", "OpenWindowTumba", "OpenWindowMagnitafon", "OpenWindowTv", "HOG9",
			"ww26", "ww32"),
		["HintManagerScene25"] = go => HintPoints(go, "PutRemen", "HOG10", "ClickRichag", "ww23", "ww31"),
		["HintManagerScene26"] = go => HintPoints(go, "PutKluch", "PutMolotok", "PutNoj", "GetShlang", "OpenWindowDoor",
			"OpenWindowOgnetushitel", "MG11", "ww23", "ww24", "ww27", "ww28"),
		["HintManagerScene27"] = go => HintPoints(go, "GetKey", "PutSvechi", "PutShar", "PutMaslo", "PutSpichki",
			"PutObektiv", "PutKaseta", "OpenWindowKniga", "ww26"),
		["HintManagerScene28"] = go => HintPoints(go, "PutArfa", "GetSvechi", "OpenWindowAngel", "GetChasha", "ww26", "ww29"),
		["HintManagerScene29"] = go => HintPoints(go, "PutTopor", "PutArbolet", "GetKluch", "PutKluch", "OpenWindowStol",
			"ww28", "ww30"),
		["HintManagerScene30"] = go => HintPoints(go, "PutPredoxranitel", "OpenWindowList", "ww29", "ww37"),
		["HintManagerScene31"] = go => HintPoints(go, "PutLestica", "HOG11", "ClickZanaves", "ww25", "ww34", "ww36"),
		["HintManagerScene32"] = go => HintPoints(go, "PutKuvald", "OpenWindowStena", "GetKluch", "GetRemen", "ww24", "ww33"),
		["HintManagerScene33"] = go => HintPoints(go, "PutFonar", "GetKubok", "PutMeshochek", "PutMech", "GetYadro",
			"GetRuna1", "GetRuna2", "OpenWindowYashik", "OpenWindowDver", "HOG12", "MG9", "ww32"),
		["HintManagerScene34"] = go => HintPoints(go, "PutGrablin", "PutSekator", "GetLesnica", "PutVinoLeft", "PutChasha",
			"PutVinoRight", "PutSerdce", "PutAngel", "ClickButilka", "GetSerdce", "OpenWindowLesnica", "OpenWindowDoor",
			"OpenWindowButilka", "GetMeshok", "MG10", "ww31", "ww35"),
		["HintManagerScene35"] = go => HintPoints(go, "PutBalerina", "GetArga", "PutSvechi", "PutSpichki", "PutMaslo",
			"GetRuna", "OpenWindowBalerina", "OpenWindowSvechi", "GetZvezdochka", "ww34"),
		["HintManagerScene36"] = go => HintPoints(go, "PutPlaskakupci", "GetAngel", "PutAtveorka", "GetElement",
			"PutZvezda1", "PutZvezda2", "GetKartinaRuna", "GetKartinaBalerina", "ClickShkaf", "GetShkafRuna",
			"OpenWindowAngelochek", "OpenWindowPredoxranitel", "OpenWindowKartina", "OpenWindowShkaf", "GetMolotok", "ww31"),
		["HintManagerScene37"] = go => HintPoints(go, "PutKubok", "OpenWindowKubok", "GetDisk", "GetMech", "ww30"),
		["HintManagerScene38"] = go => HintPoints(go, "PutPlastinka", "PutRukoyatka", "GetRuna", "PutKamen1", "PutKamen2",
			"PutKrilya", "PutKuvshin", "GetWings", "OpenWindowRuna", "OpenWindowKrilya", "ww3_1"),
		["HintManagerScene39"] = go => HintPoints(go, "PutRoze", "PutChasha", "GetKluch", "PutKluch", "OpenWindowKluch",
			"OpenWindowDver", "GetRuna", "ww16", "ww40"),
		["HintManagerScene40"] = go => HintPoints(go, "GetRuna", "GetKrilya", "PutLampa", "OpenWindowRuna",
			"OpenWindowKrilya", "OpenWindowLamp", "ww39"),
		["HintManagerScene41"] = go => HintPoints(go, "GetRedButton", "GetGreenButton", "GetPincet", "PutAtveorka1",
			"PutAtveorka2", "PutAtveorka3", "PutAtveorka4", "GetButtonReshotka", "PutKluch", "GetMoneta", "GetPazl",
			"OpenWindowMedved", "OpenWindowPolka", "OpenWindowReshotka", "ww42"),
		["HintManagerScene42"] = go => HintPoints(go, "GetListok", "GetKarandash", "PutListok", "PutKarandash",
			"PutButton4", "PutButton3", "PutButton2", "OpenDoorButtons", "OpenWindowPol", "OpenWindowDoska", "OpenWindowDoor",
			"PutButton", "HOG42", "GetMoneta", "ww41", "ww43"),
		["HintManagerScene43"] = go => HintPoints(go, "GetMoneta", "PutNoj", "GetElement", "OpenWindowElement", "HOG43",
			"ClickShtorm", "ClickShkaf", "MG16", "MG12", "ww42", "ww44"),
		["HintManagerScene44"] = go => HintPoints(go, "GetMoneta", "PutNoj", "PutSkotch", "GetPalka", "PutShtik",
			"PutTruba", "OpenWindowMoneta", "OpenWindowNoj", "OpenWindowKaleso", "ww43", "ww45", "ww46", "ww47"),
		["HintManagerScene45"] = go => HintPoints(go, "GetSkotch", "PutBatareikaNezariajennaya", "GetBatareikaNezariajen",
			"PutRichag", "ClickRichagKarotki", "ClickOpenKrishka", "ClickRichagSvetVkluchit", "PutRengen",
			"PutElektrashokBatareikaRazriajena", "PutBatareiaZariad", "ShowCodeHint", "GetMoneta", "GetShpric", "GetJgut",
			"PutGlaz", "GetProbnik", "MG17", "OpenWindowPredoxranitel", "OpenWindowTainik", "OpenWindowRengen",
			"OpenWindowElement", "OpenWindowNoga", "OpenWindowProbnik", "ClickPakrival", "ww44"),
		["HintManagerScene46"] = go => HintPoints(go, "GetRengen", "MonetaButilki", "GetTruba", "Palci", "GetRichag",
			"GetTabletki", "GetKniga", "OpenWindowRengen", "OpenWindowMoneta", "OpenWindowTruba", "OpenWindowRichag", "HOG46",
			"GetAzot", "ClickShtoriDalnie", "ClickButilka", "MG15", "ww44"),
		["HintManagerScene47"] = go => HintPoints(go, "GetRichag", "GetKniga", "PutShpric", "GetMoneta", "OpenWindowRichag",
			"OpenWindowKniga", "OpenWindowShpric", "MG18", "ww44", "ww48"),
		["HintManagerScene48"] = go => HintPoints(go, "GetMoneta", "PutAzot", "PutMolotok", "PutMech", "GetSpichki",
			"PutRogatka", "PutJgut", "GetKatushka", "PutKatushka", "GetGlaz", "PutKamen", "OpenWindowMoneta", "OpenWindowDver",
			"OpenWindowKorablik", "OpenWindowRogatka", "OpenWindowKatushka", "ww47", "ww49"),
		["HintManagerScene49"] = go => HintPoints(go, "GetRogatka", "GetMech", "PutMaslenka", "ClickLuk", "OpenWindowStol",
			"OpenWindowLuk", "HOG49", "ww48", "ww50"),
		["HintManagerScene50"] = go => HintPoints(go, "GetChuchelMoneta", "PutRichag", "FinishingClickRichag",
			"OpenWindowMoneta", "OpenWindowRichag", "ClickRope", "ww49"),
		["HintManagerMG0"] = go => HintPoints(go, "PutPlaneta", "Back"),
		["HintManagerMG1"] = go => HintPoints(go, "PutMachalka", "Back", "GetStatuetka", "GetMedalion"),
		["HintManagerMG2"] = go => HintPoints(go, "PutMachalka", "Back"),
		["HintManagerMG3"] = go => HintPoints(go, "PutKartina", "Back"),
		["HintManagerMG4"] = go => HintPoints(go, "PutKniga1", "PutKniga2", "Back"),
		["HintManagerMG5"] = go => HintPoints(go, "PutKrakadil", "PutJaba", "PutSlon", "PutPingvin", "PutDrakon",
			"PutKenguru", "Put0", "Put1", "Put2", "Put3", "Put4", "Put5", "Back"),
		["HintManagerMG6"] = go => HintPoints(go, "PutBlackKamni", "PutWhiteKamni", "Back"),
		["HintManagerMG7"] = go => HintPoints(go, "PutShtopor", "PutKuvshin", "Noj", "PutPerec", "PutChesnokNaStol",
			"PutPolinNaStol", "PialaVKastruliu", "PutGolovaZmei", "PutKorica", "RezatKorica", "PutOrexVrot", "LojkaVsup",
			"PutSpric", "Kastrulia", "Doska", "Back", "Kofemolka", "Orex"),
		["HintManagerMG8"] = go => HintPoints(go, "PutMoneti", "Back"),
		["HintManagerMG9"] = go => HintPoints(go, "PutDisk", "Back"),
		["HintManagerMG10"] = go => HintPoints(go, "Back"),
		["HintManagerMG11"] = go => HintPoints(go, "PutZvezda", "Back"),
		["HintManagerMG12"] = go => HintPoints(go, "PutSuxoiSpirt", "PutSpichki", "PutSpiral", "PutJidkost", "PutShpric",
			"Back", "GetKey"),
		["HintManagerMG13"] = go => HintPoints(go, "Back"),
		["HintManagerMG14"] = go => HintPoints(go, "PutStatoskop", "Back"),
		["HintManagerMG15"] = go => HintPoints(go, "Put_Moneta2", "Put_Moneta3", "Put_Moneta4", "Put_Moneta5",
			"Put_Moneta6", "Put_Moneta7", "Put_Moneta8", "Put_Moneta9", "Put_Moneta10", "Put_Moneta12", "PutMoneta", "Back"),
		["HintManagerMG16"] = go => HintPoints(go, "PutPazzle", "Back"),
		["HintManagerMG17"] = go => HintPoints(go, "Back"),
		["HintManagerMG18"] = go => HintPoints(go, "PutBookUp", "PutBookDown", "Back"),
		["CreatePlayerWindow"] = go => go.GetComponent<CreatePlayerWindow>().textBack.pixelInset = new Rect(312, 360, 400, 48),
		["OptionsWindow"] = go =>
		{
			OptionsWindow options = go.GetComponent<OptionsWindow>();
			options.slider1Btn.pixelInset = new Rect(365, 420, 40, 40);
			options.slider2Btn.pixelInset = new Rect(365, 350, 40, 40);
			options.supportBtn.pixelInset = new Rect(300, 220, 200, 60);
			options.tellAFriendBtn.pixelInset = new Rect(524, 220, 200, 60);
		},
		["ConceptArt"] = go =>
		{
			ConceptArt art = go.GetComponent<ConceptArt>();
			for (int i = 0; i < art.imagesBigNames.Length; i++) art.imagesBigNames[i] = "conceptArt" + (i + 1);
			Button(art.big, art, "ClickBig");
		},
		["Wallpapers"] = go =>
		{
			Wallpapers wallpapers = go.GetComponent<Wallpapers>();
			for (int i = 0; i < wallpapers.imagesBigNames.Length; i++) wallpapers.imagesBigNames[i] = "wallpaper" + (i + 1);
			Button(wallpapers.big, wallpapers, "ClickBig");
		},
		// the strategy guide's pages 3-90 hold one picture each (pages 1-2 are the chapter menu)
		["Extras"] = go =>
		{
			StrategyGuide guide = go.GetComponent<Extras>().strategyGuide;
			for (int page = 3; page < guide.imgNames.Length; page++) guide.imgNames[page].imgs[0] = "page" + page;
		},
	};

	/// <summary>A drop target that hands the dragged item to the window or scene.</summary>
	static void Forward(GameObject target, MonoBehaviour to)
	{
		target.GetComponent<DragHandler>().forwardGO = to;
	}

	/// <summary>The hint manager's points of the level, named, one place apart.</summary>
	static void HintPoints(GameObject go, params string[] names)
	{
		HintManager hintManager = go.GetComponent<HintManager>();
		hintManager.sceneHintPoints = new Transform[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			var point = new GameObject(names[i]);
			point.transform.parent = go.transform;
			point.transform.position = new Vector3(i - names.Length / 2, 0f, 0f);
			hintManager.sceneHintPoints[i] = point.transform;
		}
	}

	/// <summary>A picture that is its own button: a touch on it calls the method (the game's ClickOnGUI).</summary>
	static void Button(GUITexture picture, MonoBehaviour target, string method)
	{
		ClickOnGUI button = picture.gameObject.AddComponent<ClickOnGUI>();
		button.target = target;
		button.methodName = method;
		button.calculateAlpha = false;
	}

	public static void Setup(string rootClass, GameObject go)
	{
		if (setups.TryGetValue(rootClass, out Action<GameObject> setup)) setup(go);
	}
}
