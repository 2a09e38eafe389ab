// The one table of what a level or prefab needs beyond the game's naming and the plain filling of references:
// a prefab's root class, an array's length, a value that a scene file would hold.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Answers the builder's questions about a level or prefab and sets, on freshly built objects, the
/// values a scene or prefab file would hold. LevelBuilder.Build calls RootClassName and ExtraRoots
/// to choose the root objects. While filling references, Make calls ArrayLength, PrefabClass and
/// FieldClass, and calls Field after each new field object. AddScript and Build call Setup with a
/// script's class name once that script's fields are filled, so a setup can read and rewire what
/// the builder made. The static constructor adds a case-array length and a setup for each
/// hidden-object level in hogLevels; HOGLevel then lays out the level's picture, cases and actions.
/// </summary>
public static class Levels
{
	/// <summary>Objects that every level holds and that the code reaches through their Instance.</summary>
	public static readonly Type[] Common = { typeof(SceneFaderBlack), typeof(RateController) };

	/// <summary>The level's root class by the game's naming: MainMenu, wwN, HOGn, MGn, Cluster.</summary>
	public static string RootClassName(string level)
	{
		// Matches "ww" followed by digits, with an optional underscore part. "ww5_1" gives group 1
		// = "5_1". "ww5_" or "wwA" do not match and fall through to the plain rule below.
		Match ww = Regex.Match(level, @"^ww(\d+(_\d+)?)$");
		// "ww5_1" becomes "Scene5_1Manager" and "ww0" becomes "Scene0Manager". LevelBuilder.Loader
		// looks this name up in the game's assembly and returns null when no such class exists, so
		// an unknown name only leaves the level without a loader.
		if (ww.Success) return "Scene" + ww.Groups[1].Value + "Manager";
		// Any other name keeps its text and gains "Manager": "HOG3" → "HOG3Manager", "MG14" →
		// "MG14Manager", "MainMenu" → "MainMenuManager", "Cluster" → "ClusterManager". The
		// letters' case is kept as given.
		return level + "Manager";
	}

	/// <summary>Scene components that no field reaches, by level.</summary>
	static readonly Dictionary<string, string[]> extraRoots = new Dictionary<string, string[]>
	{
		["ww0"] = new[] { "Pauk1", "Pauk2", "Scene0Aptechka" },
		// mini-games MG0-MG18: the sound manager that outlives the level's own sounds
		["MG0"] = new[] { "SoundManager" },
		["MG5"] = new[] { "SoundManager" },
		["MG11"] = new[] { "SoundManager" },
		["MG14"] = new[] { "SoundManager" },
		// hidden-object levels: HOG2's doll that blinks
		["HOG2"] = new[] { "HOG2KuklaGlaz" },
		// ww1-ww9
		["ww3"] = new[] { "VoronaAnimation", "Scene3Molniya" },
		["ww3_1"] = new[] { "SleziAngelaSpawner" },
	};

	/// <summary>The level's HUD and hint manager by the game's naming, then the table's scene components.</summary>
	public static IEnumerable<Type> ExtraRoots(string level)
	{
		// Names are gathered first and resolved at the end. A name whose class is not in the build
		// is therefore dropped without an error instead of stopping the level.
		var names = new List<string>();
		// Uses the same pattern as RootClassName, so the hint manager's number always matches the
		// root class's: "ww16_2" gives "HintManagerScene16_2" beside "Scene16_2Manager".
		Match ww = Regex.Match(level, @"^ww(\d+(_\d+)?)$");
		if (ww.Success) names.AddRange(new[] { "HUDManager", "HintManagerScene" + ww.Groups[1].Value });
		// Hidden-object levels share one hint manager class rather than a numbered one, and also
		// get Shtraf and the text container as roots. For "HOG2" the list becomes HUDManager,
		// HintManagerHOG, Shtraf, HOGTextContainer, and then HOG2KuklaGlaz from the table.
		if (level.StartsWith("HOG")) names.AddRange(new[] { "HUDManager", "HintManagerHOG", "Shtraf", "HOGTextContainer" });
		// A mini-game's hint manager carries the level name itself: "MG11" → "HintManagerMG11".
		if (level.StartsWith("MG")) names.AddRange(new[] { "HUDManager", "HintManager" + level });
		// Table entries come after the naming-based ones, so in Build they become roots after the
		// HUD and the hint manager. A level absent from extraRoots adds nothing here.
		if (extraRoots.TryGetValue(level, out string[] extra)) names.AddRange(extra);
		// As an iterator, this body runs only when Build enumerates the concatenated list. Each
		// name that resolves yields its Type, in list order, and Build makes one root object for
		// each yielded type.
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
		// ww0's door-key window: the syringe that pushes the key out and the key that opens the door
		["Scene0WindowDoorKey.syringeOriginal"] = "RotateMoveStepByStep",
		["Scene0WindowDoorKey.syringeShadow"] = "RotateMoveStepByStep",
		["Scene0WindowDoorKey.key"] = "FadeListImgs",
		// ww1-ww9
		["Scene1WindowDoorSteklom.back"] = "DragHandler",
		["Scene1WindowDoorSteklom.kamen"] = "RotateMoveStepByStep",
		["Scene1WindowDoorSteklom.oskolki"] = "RotateMoveStepByStep",
		["Scene2Manager.doskaNaMeste"] = "RotateMoveStepByStep",
		["Scene2WindowDver.back"] = "DragHandler",
		["Scene2WindowKniga.back"] = "DragHandler",
		["Scene2WindowTetrad.back"] = "DragHandler",
		["Scene2WindowZerkalo.back"] = "DragHandler",
		// ww10-ww20 with ww16_2
		["Scene10WindowStul.cepDragHandler"] = "DragHandler",
		["Scene10WindowChasi.strelkaDragHandler"] = "DragHandler",
		["Scene11Manager.skalpelDragHandler"] = "DragHandler",
		["Scene11WindowPodval.mask1DragHandler"] = "DragHandler",
		["Scene12WindowTort.sprichDragHandler"] = "DragHandler",
		["Scene13WindowKamen.ognetushitelDragHandler"] = "DragHandler",
		["Scene13WindowStatuetka.amuletDragHandler"] = "DragHandler",
		["Scene14WindowManiken.skalpelDragHandler"] = "DragHandler",
		["Scene14WindowReshotka.reshotkaDragHandler"] = "DragHandler",
		// ww21-ww35: drop targets of the windows and scenes
		["Scene21WindowKolba.flakonDragHandler"] = "DragHandler",
		["Scene21WindowSeif.molekuliDragHandler"] = "DragHandler",
		["Scene21WindowZerkalo.jitkostDragHandler"] = "DragHandler",
		["Scene21WindowZerkalo.stekloDragHandler"] = "DragHandler",
		["Scene22Manager.zerkaloDragHandler"] = "DragHandler",
		["Scene22WindowPolka.steklorezDragHandler"] = "DragHandler",
		// mini-games MG0-MG18: the places where an item is dropped, the slots that take a piece, the pieces with a picture
		["MG0Manager.hintCollider"] = "DragHandler",
		["MG1Manager.doskaCollider"] = "DragHandler",
		["MG3Manager.kartinaDragHandler"] = "DragHandler",
		["MG4Manager.missingBook1Colloder"] = "DragHandler",
		["MG4Manager.missingBook2Colloder"] = "DragHandler",
		["MG5Manager.positions"] = "MG5ZveriDragHandler",
		["MG6Manager.blackDragHandler"] = "DragHandler",
		["MG6Manager.whiteDragHandler"] = "DragHandler",
		["MG7Manager.shtoporDragHandler"] = "DragHandler",
		["MG7Manager.orexDragHandler"] = "DragHandler",
		["MG7Manager.koricaDragHandler"] = "DragHandler",
		["MG7Manager.pestiDragHandler"] = "DragHandler",
		["MG7Manager.perecDragHandler"] = "DragHandler",
		["MG8Manager.monetiDragHandler"] = "DragHandler",
		["MG8Manager.pos0"] = "MG8DragHandler",
		["MG8Manager.pos1"] = "MG8DragHandler",
		["MG8Manager.pos2"] = "MG8DragHandler",
		["MG8Manager.pos3"] = "MG8DragHandler",
		["MG9Manager.diskDragHandler"] = "DragHandler",
		["MG11Manager.zvezdaDragHandler"] = "DragHandler",
		["MG12Manager.suxoi_spichka_jitkost_dragHandler"] = "DragHandler",
		["MG12Manager.spiralDragHandler"] = "DragHandler",
		["MG12Manager.shpricDragHandler"] = "DragHandler",
		["MG14Manager.statoskopDragHandler"] = "DragHandler",
		["MG15Manager.monetiDragHandler"] = "DragHandler",
		["MG16Manager.puzlDragHandler"] = "DragHandler",
		["MG16Manager.kubiki0"] = "MeshRenderer",
		["MG16Manager.kubiki1"] = "MeshRenderer",
		["MG16Manager.kubiki2"] = "MeshRenderer",
		["MG16Manager.kubiki3"] = "MeshRenderer",
		["MG16Manager.kubiki4"] = "MeshRenderer",
		["MG17Manager.pos0"] = "DragHandler",
		["MG17Manager.pos1"] = "DragHandler",
		["MG17Manager.pos2"] = "DragHandler",
		["MG17Manager.pos3"] = "DragHandler",
		["MG18Manager.knigaDragHandler"] = "DragHandler",
		// hidden-object levels
		["HOGTextContainer.findLeftBorder"] = "GUITexture",
		["Scene3Manager.spichkaDragHandler"] = "DragHandler",
		["Scene3WindowPushka.back"] = "DragHandler",
		["Scene3WindowPushka.poroxDragHandler"] = "DragHandler",
		["Scene3WindowPushka.yadroDragHandler"] = "DragHandler",
		["Scene3_1Manager.demonKrilyaDragHandler"] = "DragHandler",
		["Scene3_1Manager.voronaKruchnieNaDereveCollider"] = "DragHandler",
		["Scene3_1WindowList.back"] = "DragHandler",
		["SleziAngelaSpawner.kapli"] = "SleziAngela",
		["Scene4WindowDver.back"] = "DragHandler",
		["Scene4WindowDver.lomHandler"] = "DragHandler",
		["Scene4WindowPodval.back"] = "DragHandler",
		["Scene4WindowPodval.reshetkaHandler"] = "DragHandler",
		["Scene4WindowPoster.back"] = "DragHandler",
		["Scene5WindowZapiska.back"] = "DragHandler",
		["Scene5_1Manager.karonaHandler"] = "DragHandler",
		["Scene5_1Manager.mechHandler"] = "DragHandler",
		["Scene5_1Manager.derjavaHandler"] = "DragHandler",
		["Scene5_1Manager.ojerelieHandler"] = "DragHandler",
		["Scene6WindowKniga.back"] = "DragHandler",
		["Scene7Manager.rogatkaNaMosteHandler"] = "DragHandler",
		["Scene7Manager.shitDragHandler"] = "DragHandler",
		["Scene7WindowGnezdo.back"] = "DragHandler",
		["Scene7WindowGnezdo.pingvinDragHandler"] = "DragHandler",
		["Scene7WindowKulon.back"] = "DragHandler",
		["Scene7WindowKulon.kulonDragHandler"] = "DragHandler",
		["Scene8WindowKolba.back"] = "DragHandler",
		["Scene8WindowSeif.back"] = "DragHandler",
		["Scene8WindowSeif.runa"] = "RunaPredmetVziat",
		["Scene9Manager.leikaDragHandler"] = "DragHandler",
		["Scene9Manager.kanistaDragHandler"] = "DragHandler",
		["Scene9Manager.richagDragHandler"] = "DragHandler",
		["Scene15Manager.demonDragHandler"] = "DragHandler",
		["Scene17Manager.lopataDragHandler"] = "DragHandler",
		["Scene17WindowReshotka.zontDragHandler"] = "DragHandler",
		["Scene18WindowDver1.back"] = "DragHandler",
		["Scene18WindowDver2.lezvieDragHandler"] = "DragHandler",
		["Scene18WindowDver3.kamenDragHandler"] = "DragHandler",
		["Scene19Manager.ruchkaDragHandler"] = "DragHandler",
		["Scene19WindowKamin.dravaDragHandler"] = "DragHandler",
		["Scene19WindowKamin.spichkiDraghandler"] = "DragHandler",
		["Scene19WindowKamin.kateolDragHandler"] = "DragHandler",
		["Scene19WindowKamin.kolbaDragHandler"] = "DragHandler",
		["Scene19WindowKamin.statuetkaDraghandler"] = "DragHandler",
		["Scene20WindowKletka.moneyDragHandler"] = "DragHandler",
		["Scene20WindowKletka.vechnoePlamiaDragHandler"] = "DragHandler",
		["Scene24WindowKlyuch.shlangDragHandler"] = "DragHandler",
		["Scene24WindowMagnitafon.magnitafonDragHandler"] = "DragHandler",
		["Scene24WindowMagnitafon.kasetaDragHandler"] = "DragHandler",
		["Scene24WindowOkno.ruchkaDragHandler"] = "DragHandler",
		["Scene24WindowTumba.kluchDragHandler"] = "DragHandler",
		["Scene25Manager.remenDragHandler"] = "DragHandler",
		["Scene26WindowDver.kluchDragHandler"] = "DragHandler",
		["Scene26WindowOgnetushitel.molotokDragHandler"] = "DragHandler",
		["Scene26WindowOgnetushitel.nojDragHandler"] = "DragHandler",
		["Scene27Manager.kasetObektivDragHandler"] = "DragHandler",
		["Scene27Manager.sharDragHandler"] = "DragHandler",
		["Scene27Manager.svechiDragHandler"] = "DragHandler",
		["Scene27Manager.masloDragHandler"] = "DragHandler",
		["Scene27Manager.ogonDraghandler"] = "DragHandler",
		["Scene28WindowAngel.arfaDragHandler"] = "DragHandler",
		["Scene29Manager.toporDragHandler"] = "DragHandler",
		["Scene29WindowStol.arbaletDragHandler"] = "DragHandler",
		["Scene29WindowStol.kluchNaZamkeDragHandler"] = "DragHandler",
		["Scene31Manager.lesnicaDragHandler"] = "DragHandler",
		["Scene32WindowStena.molotokDragHandler"] = "DragHandler",
		["Scene33Manager.mechDragHandler"] = "DragHandler",
		["Scene33Manager.lampaDragHandler"] = "DragHandler",
		["Scene33WindowYashik.meshokDragHandler"] = "DragHandler",
		["Scene34Manager.grablinDragHandler"] = "DragHandler",
		["Scene34WindowDver.rightChashDragHandler"] = "DragHandler",
		["Scene34WindowDver.leftVinoDragHandler"] = "DragHandler",
		["Scene34WindowDver.rightVinoDragHandler"] = "DragHandler",
		["Scene34WindowDver.angelSerdceDragHandler"] = "DragHandler",
		["Scene34WindowLesnica.kusachkaDragHandler"] = "DragHandler",
		["Scene35WindowShkatulka.kuklaDragHandler"] = "DragHandler",
		["Scene35WindowSvechi.svechiDragHandler"] = "DragHandler",
		["Scene35WindowSvechi.ogniDragHandler"] = "DragHandler",
		["Scene35WindowSvechi.butilkaDragHandler"] = "DragHandler",
		// ww36–ww50: drop targets of the scenes' windows
		["Scene36WindowAngelochek.plaskakupciDraghandler"] = "DragHandler",
		["Scene36WindowKartina.zvezda1DragHandler"] = "DragHandler",
		["Scene36WindowKartina.zvezda2DragHandler"] = "DragHandler",
		["Scene36WindowPredaxranitel.atvyorkaDragHandler"] = "DragHandler",
		["Scene37WindowKubok.kubokDragHandler"] = "DragHandler",
		["Scene38WindowKrilya.leftKamenDragHandler"] = "Scene38DragKamen",
		["Scene38WindowKrilya.rightKamenDragHandler"] = "Scene38DragKamen",
		["Scene38WindowKrilya.krilyaDragHandler"] = "DragHandler",
		["Scene38WindowKrilya.kuvshinDragHandler"] = "DragHandler",
		["Scene38WindowRuna.plastinkaDragHandler"] = "DragHandler",
		["Scene38WindowRuna.rykoyatkaDragHandler"] = "DragHandler",
		["Scene39Manager.roseDragHandler"] = "DragHandler",
		["Scene39WindowDver.kluchDragHandler"] = "DragHandler",
		["Scene39WindowKluch.chashDragHandler"] = "DragHandler",
		["Scene40WindowLampa.lampaDragHandler"] = "DragHandler",
		["Scene41WindowPolka.kluchDragHandler"] = "DragHandler",
		["Scene41WindowReshotka.avteorka1DragHandler"] = "Scene41DragAtveorka",
		["Scene41WindowReshotka.avteorka2DragHandler"] = "Scene41DragAtveorka",
		["Scene41WindowReshotka.avteorka3DragHandler"] = "Scene41DragAtveorka",
		["Scene41WindowReshotka.avteorka4DragHandler"] = "Scene41DragAtveorka",
		["Scene42WindowDoska.listokDragHandler"] = "DragHandler",
		["Scene42WindowDoska.karandashDragHandler"] = "DragHandler",
		["Scene42WindowDver.buttonDragHandler"] = "DragHandler",
		["Scene42WindowPol.karandashDragHandler"] = "DragHandler",
		["Scene43WindowElement.nojDragHandler"] = "DragHandler",
		["Scene44Manager.palkaDragHandler"] = "DragHandler",
		["Scene44WindowKalesa.trubaDragHandler"] = "DragHandler",
		["Scene44WindowNoj.nojDraghandler"] = "DragHandler",
		["Scene44WindowNoj.skochDragHandler"] = "DragHandler",
		["Scene45WindowElement.batareiaDragHandler"] = "DragHandler",
		["Scene45WindowPredaxranitel.richagDragHandler"] = "DragHandler",
		["Scene45WindowProbnik.glazDragHandler"] = "DragHandler",
		["Scene45WindowRengen.rengenDraghandler"] = "DragHandler",
		["Scene45WindowTainik.batareiaPoluzariajenDragHandler"] = "DragHandler",
		["Scene45WindowTainik.batareiaFullDragHandler"] = "DragHandler",
		["Scene47WindowShpric.shpricDragHandler"] = "DragHandler",
		["Scene48WindowRagatka.ragatkaDragHandler"] = "DragHandler",
		["Scene48WindowRagatka.jgutDragHandler"] = "DragHandler",
		["Scene48WindowRagatka.kamenDragHandler"] = "DragHandler",
		["Scene48WindowSapog.mechDragHandler"] = "DragHandler",
		["Scene48WindowSapog.katushkaDragHandler"] = "DragHandler",
		["Scene48WindowZamok.azotDragHandler"] = "DragHandler",
		["Scene48WindowZamok.molotokDragHandler"] = "DragHandler",
		["Scene49WindowLuk.maslenicaDragHandler"] = "DragHandler",
		["Scene50WindowRichag.richagDragHandler"] = "DragHandler",
	};

	/// <summary>
	/// Gives null when the key is missing from fieldClasses, and also when neither assembly holds
	/// the named class. Make then leaves the new GameObject or Transform without a script.
	/// </summary>
	public static Type FieldClass(string key)
	{
		if (!fieldClasses.TryGetValue(key, out string name)) return null;
		// The game's own classes are tried first; otherwise the name is tried as an engine type.
		// "GUITexture" and "MeshRenderer" therefore resolve to engine components, which Make adds
		// directly, without filling their fields or running a setup.
		return LevelBuilder.GameType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name);
	}

	/// <summary>The items that a drop place takes ('Class.field' → its DragHandler's predmetNames in the scene file).</summary>
	static readonly Dictionary<string, string[]> dropNames = new Dictionary<string, string[]>
	{
		// ww0-ww9 with ww3_1, ww4_1, ww5_1, ww5_2, ww6_1
		["Scene0WindowUnderDoor.posterDragHandler"] = new[] { "P_B01Plakat" },
		["Scene0WindowDoorKey.back"] = new[] { "P_B01Shpric", "P_B01Kluch" },
		["Scene1WindowDoorSteklom.back"] = new[] { "P_B02Kamen" },
		["Scene2WindowDver.back"] = new[] { "P_B2Wings___", "P_B2Statija___" },
		["Scene3Manager.spichkaDragHandler"] = new[] { "P_B27Spichki" },
		["Scene3WindowPushka.back"] = new[] { "P_B3MeshochekSporohom" },
		["Scene3WindowPushka.poroxDragHandler"] = new[] { "P_B3MeshochekSporohom" },
		["Scene3WindowPushka.yadroDragHandler"] = new[] { "P_B3Yadro" },
		["Scene3_1Manager.voronaKruchnieNaDereveCollider"] = new[] { "P_B3-1Rogatka" },
		["Scene3_1Manager.demonKrilyaDragHandler"] = new[] { "P_B3-1KrylyaJivie" },
		["Scene4WindowDver.back"] = new[] { "P_B4Lom" },
		["Scene4WindowDver.lomHandler"] = new[] { "P_B4Lom" },
		["Scene4WindowPodval.back"] = new[] { "P_B4Pila" },
		["Scene4WindowPodval.reshetkaHandler"] = new[] { "P_B4Pila" },
		["Scene5_1Manager.karonaHandler"] = new[] { "P_B5-1ChastStat1" },
		["Scene5_1Manager.mechHandler"] = new[] { "P_B5-1ChastStat2" },
		["Scene5_1Manager.derjavaHandler"] = new[] { "P_B5-1ChastStat3" },
		["Scene5_1Manager.ojerelieHandler"] = new[] { "P_B5-1ChastStat4" },
		["Scene7Manager.rogatkaNaMosteHandler"] = new[] { "P_B7Udochka" },
		["Scene7Manager.shitDragHandler"] = new[] { "P_B7Shit" },
		["Scene7WindowGnezdo.back"] = new[] { "P_B7Pincet" },
		["Scene7WindowGnezdo.pingvinDragHandler"] = new[] { "P_B7Pincet" },
		["Scene7WindowKulon.back"] = new[] { "P_B7Kusachka" },
		["Scene7WindowKulon.kulonDragHandler"] = new[] { "P_B7Kusachka" },
		["Scene9Manager.leikaDragHandler"] = new[] { "P_B9Leika" },
		["Scene9Manager.kanistaDragHandler"] = new[] { "P_B9Kanestra" },
		["Scene9Manager.richagDragHandler"] = new[] { "P_B9Richag2", "P_B9Richag3" },

		// ww10-ww20 with ww16_2
		["Scene10WindowStul.cepDragHandler"] = new[] { "P_B10SiniyKluch" },
		["Scene10WindowChasi.strelkaDragHandler"] = new[] { "P_B10Strelka" },
		["Scene11Manager.skalpelDragHandler"] = new[] { "P_B11Skalpel" },
		["Scene11WindowPodval.mask1DragHandler"] = new[] { "P_B11Kamushek1", "P_B11Kameshek2", "P_B11Kameshek3" },
		["Scene12WindowTort.sprichDragHandler"] = new[] { "P_B12ShpricZelye" },
		["Scene13WindowKamen.ognetushitelDragHandler"] = new[] { "P_B13Ognetushitel" },
		["Scene13WindowStatuetka.amuletDragHandler"] = new[] { "P_B13Medalyon" },
		["Scene14WindowManiken.skalpelDragHandler"] = new[] { "P_B11Skalpel" },
		["Scene14WindowReshotka.reshotkaDragHandler"] = new[] { "P_B14GaechKluch" },
		["Scene15Manager.demonDragHandler"] = new[] { "P_B15Tort" },
		["Scene15Manager.xaladilnikDragHandler"] = new[] { "P_B15RuchkaHolodilnika" },
		["Scene16_2Manager.kalodecDragHandler"] = new[] { "P_B16-2Verevka" },
		["Scene17Manager.lopataDragHandler"] = new[] { "P_B17Lopata" },
		["Scene17WindowReshotka.zontDragHandler"] = new[] { "P_B17Zont" },
		["Scene18WindowDver1.back"] = new[] { "P_B18Moneta" },
		["Scene18WindowDver2.lezvieDragHandler"] = new[] { "P_B18Gilyotina" },
		["Scene18WindowDver3.kamenDragHandler"] = new[] { "P_B18DragKamen" },
		["Scene19Manager.ruchkaDragHandler"] = new[] { "P_B19Richag" },
		["Scene19WindowKamin.dravaDragHandler"] = new[] { "P_B19Drova" },
		["Scene19WindowKamin.spichkiDraghandler"] = new[] { "P_B27Spichki" },
		["Scene19WindowKamin.kateolDragHandler"] = new[] { "P_B19Kotelok" },
		["Scene19WindowKamin.kolbaDragHandler"] = new[] { "P_B19Kislota" },
		["Scene19WindowKamin.statuetkaDraghandler"] = new[] { "P_B19Statuetki" },
		["Scene20WindowKletka.moneyDragHandler"] = new[] { "P_B20MeshokDeneg" },
		["Scene20WindowKletka.vechnoePlamiaDragHandler"] = new[] { "P_B20VechnoePlamya" },

		// ww21-ww35
		["Scene21WindowKolba.flakonDragHandler"] = new[] { "P_B21Kolba" },
		["Scene21WindowSeif.molekuliDragHandler"] = new[] { "P_B21Molekula1", "P_B21Molekula2", "P_B21Molekula3", "P_B21Molekula4" },
		["Scene21WindowZerkalo.jitkostDragHandler"] = new[] { "P_B21KotelokSerebro" },
		["Scene21WindowZerkalo.stekloDragHandler"] = new[] { "P_B22Steklo" },
		["Scene22Manager.zerkaloDragHandler"] = new[] { "P_B22Zerkalo" },
		["Scene22WindowPolka.steklorezDragHandler"] = new[] { "P_B22Steklorez" },
		["Scene24WindowKlyuch.shlangDragHandler"] = new[] { "P_B24Shlang" },
		["Scene24WindowMagnitafon.magnitafonDragHandler"] = new[] { "P_B24Videomagnitofon" },
		["Scene24WindowMagnitafon.kasetaDragHandler"] = new[] { "P_B24Videozapis" },
		["Scene24WindowOkno.ruchkaDragHandler"] = new[] { "P_B24Ruchka" },
		["Scene24WindowTumba.kluchDragHandler"] = new[] { "P_B24Kluch" },
		["Scene25Manager.remenDragHandler"] = new[] { "P_B25Remen" },
		["Scene26WindowDver.kluchDragHandler"] = new[] { "P_B26Kluch" },
		["Scene26WindowOgnetushitel.molotokDragHandler"] = new[] { "P_B26Molotochek" },
		["Scene26WindowOgnetushitel.nojDragHandler"] = new[] { "P_B26Noj" },
		["Scene27Manager.kasetObektivDragHandler"] = new[] { "P_B27Videokfsseta", "P_B27Obiektiv" },
		["Scene27Manager.sharDragHandler"] = new[] { "P_B27HrustalniyShar" },
		["Scene27Manager.svechiDragHandler"] = new[] { "P_B27SvechiMaslyanie" },
		["Scene27Manager.masloDragHandler"] = new[] { "P_B27OlivMaslo" },
		["Scene27Manager.ogonDraghandler"] = new[] { "P_B27Spichki" },
		["Scene28WindowAngel.arfaDragHandler"] = new[] { "P_B28Arfa" },
		["Scene29Manager.toporDragHandler"] = new[] { "P_B29Topor" },
		["Scene29WindowStol.arbaletDragHandler"] = new[] { "P_B29Arbalet" },
		["Scene29WindowStol.kluchNaZamkeDragHandler"] = new[] { "P_B29KluchOtBashni" },
		["Scene30WindowLift.predohranitelDragHandler"] = new[] { "P_B30Predohranitel" },
		["Scene31Manager.lesnicaDragHandler"] = new[] { "P_B31Stremyanka" },
		["Scene32WindowStena.molotokDragHandler"] = new[] { "P_B32Kuvalda" },
		["Scene33Manager.mechDragHandler"] = new[] { "P_B33Mech" },
		["Scene33Manager.lampaDragHandler"] = new[] { "P_B33Fonar" },
		["Scene33WindowYashik.meshokDragHandler"] = new[] { "P_B33Meshochek" },
		["Scene34Manager.grablinDragHandler"] = new[] { "P_B34Grabli" },
		["Scene34WindowDver.rightChashDragHandler"] = new[] { "P_B34Chasha" },
		["Scene34WindowDver.leftVinoDragHandler"] = new[] { "P_B35VinoBeloe" },
		["Scene34WindowDver.rightVinoDragHandler"] = new[] { "P_B35VinoKrasnoe" },
		["Scene34WindowDver.angelSerdceDragHandler"] = new[] { "P_B34Angelochek", "P_B34Serdechko" },
		["Scene34WindowLesnica.kusachkaDragHandler"] = new[] { "P_B34Sekator" },
		["Scene35WindowShkatulka.kuklaDragHandler"] = new[] { "P_B35Balerina" },
		["Scene35WindowSvechi.svechiDragHandler"] = new[] { "P_B35Svechi" },
		["Scene35WindowSvechi.ogniDragHandler"] = new[] { "P_B27Spichki" },
		["Scene35WindowSvechi.butilkaDragHandler"] = new[] { "P_B35Maslo" },

		// ww36-ww50
		["Scene36WindowAngelochek.plaskakupciDraghandler"] = new[] { "P_B36Ploskogubci" },
		["Scene36WindowKartina.zvezda1DragHandler"] = new[] { "P_B36Zvezda1" },
		["Scene36WindowKartina.zvezda2DragHandler"] = new[] { "P_B36Zvezda2" },
		["Scene36WindowPredaxranitel.atvyorkaDragHandler"] = new[] { "P_B36Otvertka" },
		["Scene37WindowKubok.kubokDragHandler"] = new[] { "P_B37Kubok" },
		["Scene38WindowKrilya.krilyaDragHandler"] = new[] { "P_B38Krylya" },
		["Scene38WindowKrilya.kuvshinDragHandler"] = new[] { "P_B38ZvezdnayaPyl" },
		["Scene38WindowRuna.plastinkaDragHandler"] = new[] { "P_B38Plastinka" },
		["Scene38WindowRuna.rykoyatkaDragHandler"] = new[] { "P_B38Rukoyatka" },
		["Scene39Manager.roseDragHandler"] = new[] { "P_B39Roza" },
		["Scene39WindowDver.kluchDragHandler"] = new[] { "P_B39KluchSklep" },
		["Scene39WindowKluch.chashDragHandler"] = new[] { "P_B39ChashaSlez" },
		["Scene40WindowLampa.lampaDragHandler"] = new[] { "P_B40Lampada" },
		["Scene41WindowPolka.kluchDragHandler"] = new[] { "P_B41Kluch" },
		["Scene42WindowDoska.listokDragHandler"] = new[] { "P_B42Bumaga" },
		["Scene42WindowDoska.karandashDragHandler"] = new[] { "P_B42Karandash" },
		["Scene42WindowDver.buttonDragHandler"] = new[] { "P_B42Knopka2", "P_B42Knopka3", "P_B42Knopka4" },
		["Scene42WindowPol.karandashDragHandler"] = new[] { "P_B42Pincet" },
		["Scene43WindowElement.nojDragHandler"] = new[] { "P_B43Noj" },
		["Scene44Manager.palkaDragHandler"] = new[] { "P_B44Shtik" },
		["Scene44WindowKalesa.trubaDragHandler"] = new[] { "P_B44Truba" },
		["Scene44WindowNoj.nojDraghandler"] = new[] { "P_B44Noj" },
		["Scene44WindowNoj.skochDragHandler"] = new[] { "P_B44Skotch" },
		["Scene45WindowElement.batareiaDragHandler"] = new[] { "P_B45BatareykaRazryajena" },
		["Scene45WindowPredaxranitel.richagDragHandler"] = new[] { "P_B45RuchagChit" },
		["Scene45WindowProbnik.glazDragHandler"] = new[] { "P_B45Glaz" },
		["Scene45WindowRengen.rengenDraghandler"] = new[] { "P_B45Snimok" },
		["Scene45WindowTainik.batareiaPoluzariajenDragHandler"] = new[] { "P_B45Batareyka" },
		["Scene45WindowTainik.batareiaFullDragHandler"] = new[] { "P_B45BatareykaZaryad" },
		["Scene47WindowShpric.shpricDragHandler"] = new[] { "P_B43KislotaShpric" },
		["Scene48WindowRagatka.ragatkaDragHandler"] = new[] { "P_B48Rogatka" },
		["Scene48WindowRagatka.jgutDragHandler"] = new[] { "P_B48Jgyt" },
		["Scene48WindowRagatka.kamenDragHandler"] = new[] { "kamen" },
		["Scene48WindowSapog.mechDragHandler"] = new[] { "P_B48Lezvie" },
		["Scene48WindowSapog.katushkaDragHandler"] = new[] { "P_B48Katushka" },
		["Scene48WindowZamok.azotDragHandler"] = new[] { "P_B48Azot" },
		["Scene48WindowZamok.molotokDragHandler"] = new[] { "P_B48Molotok" },
		["Scene49WindowLuk.maslenicaDragHandler"] = new[] { "P_B49Maslenka" },
		["Scene50WindowRichag.richagDragHandler"] = new[] { "P_B50RichagKrest" },

		// mini-games MG0-MG18
		["MG0Manager.hintCollider"] = new[] { "P_B2Planeta" },
		["MG1Manager.doskaCollider"] = new[] { "P_B2-2Mochalka" },
		["MG3Manager.kartinaDragHandler"] = new[] { "P_B11Kartina" },
		["MG4Manager.missingBook1Colloder"] = new[] { "P_B11Kniga1" },
		["MG4Manager.missingBook2Colloder"] = new[] { "P_B11Kniga2" },
		["MG6Manager.blackDragHandler"] = new[] { "P_B16KamniChernie" },
		["MG6Manager.whiteDragHandler"] = new[] { "P_B16KamniBelie" },
		["MG7Manager.shtoporDragHandler"] = new[] { "P_B12Shtopor" },
		["MG7Manager.orexDragHandler"] = new[] { "P_B12Orehi" },
		["MG7Manager.koricaDragHandler"] = new[] { "P_B12Korica" },
		["MG7Manager.pestiDragHandler"] = new[] { "Pestik" },
		["MG7Manager.perecDragHandler"] = new[] { "P_B12Peretc" },
		["MG7Manager.doska"] = new[] { "P_B12Polyn", "P_B12Chesnok", "Noj" },
		["MG7Manager.kastrulia"] = new[] { "Kuvshin", "Piala", "P_B12GolovaZmei", "Lojka", "P_B01Shpric" },
		["MG8Manager.monetiDragHandler"] = new[] { "P_B20Monety" },
		["MG9Manager.diskDragHandler"] = new[] { "P_B33Disc" },
		["MG11Manager.zvezdaDragHandler"] = new[] { "P_B26Zvezda" },
		["MG12Manager.suxoi_spichka_jitkost_dragHandler"] = new[] { "P_B43Spirt", "P_B43Spichki", "P_B43ProbirkaReagent" },
		["MG12Manager.spiralDragHandler"] = new[] { "P_B43Spiral" },
		["MG12Manager.shpricDragHandler"] = new[] { "P_B43Shpric" },
		["MG14Manager.statoskopDragHandler"] = new[] { "P_B08Statoskop" },
		["MG16Manager.puzlDragHandler"] = new[] { "P_B43Pazl" },
		["MG18Manager.knigaDragHandler"] = new[] { "P_B47KnigaLev", "P_B47KnigaScorp" },
	};

	/// <summary>The objects ('Class.field') that the scene file holds inactive until the code shows them at their step.</summary>
	static readonly HashSet<string> startInactive = new HashSet<string>
	{
		// ww10-ww20 with ww16_2 (ww0-ww9 and the mini-games set theirs at the start)
		"Scene13WindowKamen.drakonCollider",
		"Scene19WindowKamin.kolbaDragHandler",

		// ww21-ww35
		"Scene21WindowZerkalo.stekloDragHandler",
		"Scene21WindowZerkalo.zerkaloCollider",
		"Scene26WindowOgnetushitel.nojDragHandler",
		"Scene26WindowOgnetushitel.shlandCollider",
		"Scene35WindowSvechi.butilkaDragHandler",
		"Scene35WindowSvechi.runaCollider",

		// ww36-ww50
		"Scene48WindowZamok.molotokDragHandler",
		"Scene50WindowRichag.richagCollider",
	};

	/// <summary>What the scene file holds for a field's object: the items its drop place takes, whether it starts inactive.</summary>
	public static void Field(string key, GameObject go)
	{
		// An object reaching here from Make carries the script named in fieldClasses; one from
		// Target carries the DragHandler that Target has just added. A key listed in dropNames
		// needs that DragHandler: GetComponent returns null without it, and the assignment then
		// throws.
		if (dropNames.TryGetValue(key, out string[] names)) go.GetComponent<DragHandler>().predmetNames = names;
		// Make calls Field before the owning script's setup runs, because the owner's fields are
		// still being filled. The owner's setup later wires an object that is already inactive,
		// which works because GetComponent still finds components on inactive objects.
		if (startInactive.Contains(key)) go.SetActive(false);
	}

	/// <summary>
	/// Keys are either 'Prefabs/...' resource paths or the 'Class.field' key that Make passes for a
	/// GameObject field; values are class names that PrefabClass resolves. Two paths may name one
	/// class, as "Prefabs/RateNow" and "Prefabs/RateNowAndroidPhone" both do with RateNow.
	/// LevelBuilder.Prefab caches by path, so each path still gets its own built object.
	/// </summary>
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
		// hints: the hint's sparkle is a particle prefab
		["HintManagerScene0.hintShowerScenePrf"] = "ParticleSystem",
		["HintManagerScene0.hintShowerOverPrf"] = "ParticleSystem",
		// ww1-ww9
		// ww10-ww20 with ww16_2
		["Angel/Angel"] = "Angel",
		// journal and map
		["Prefabs/Journal"] = "Journal",
		["Prefabs/Map"] = "Map",
		["Prefabs/MapCE"] = "MapCE",
		// hidden-object levels: the letters of a found object's name that fly to it
		["HOGTextContainer.textAnimatorPref"] = "CharactersAnimateToTarget",
		// ww36–ww50
	};

	/// <summary>
	/// LevelBuilder.Prefab calls this with a path, and Make calls it with every GameObject field's
	/// 'Class.field' key. A null result is therefore the usual answer and means only that the field
	/// is not a prefab.
	/// </summary>
	public static Type PrefabClass(string path)
	{
		// hints: the hint's sparkle of every hint manager is a particle prefab
		if (Regex.IsMatch(path, @"^HintManager\w*\.hintShower(Scene|Over)Prf$")) return typeof(ParticleSystem);
		// The pattern is checked before the table, so the sparkle fields of any hint manager
		// resolve to ParticleSystem without an entry of their own. Examples are
		// "HintManagerScene7.hintShowerOverPrf" and "HintManagerMG3.hintShowerScenePrf".
		if (!prefabs.TryGetValue(path, out string name)) return null;
		// Uses the same two-step lookup as FieldClass. An unresolvable class name gives null, so
		// Prefab builds nothing and Make falls through to its other cases for that field.
		return LevelBuilder.GameType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name);
	}

	/// <summary>
	/// Keys use the runtime class name of the object that holds the field (Make builds them from
	/// target.GetType().Name), so a subclass needs its own entry. The static constructor adds one
	/// "HOGnManager.cases" entry per hidden-object level.
	/// </summary>
	static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int>
	{
		["RotateMoveStepByStep.steps"] = 2,
		["ChangePlayerWindow.currentUserLines"] = 10,
		["ChangePlayerWindow.userNames"] = 10,
		["ConceptArt.imagesBigNames"] = 13,
		["Wallpapers.imagesBigNames"] = 9,
		["FadeListImgs.steps"] = 1,
		// hints: the points where a level's hint shows, named in setups
		["HintManagerScene0.sceneHintPoints"] = 12,
		// ww1-ww9
		["Scene1WindowDoorSteklom.oskolki"] = 2,
		// ww10-ww20 with ww16_2
		["Scene10WindowChasi.tapHints"] = 3,
		["Scene14WindowReshotka.reshotkaDragHandler"] = 4,
		["Scene14WindowReshotka.bolti"] = 4,
		["Scene14WindowReshotka.kluchAnim"] = 4,
		["Scene14WindowManiken.razrezi"] = 3,
		// mini-games MG0-MG18
		["BlikAnimate.bliki"] = 3,
		["MG1Manager.fishkaEffects"] = 7,
		["MG1Manager.shkatulkaSegmentiAnims"] = 14,
		["MG3Manager.buttons"] = 15,
		["MG3Manager.overs"] = 15,
		["MG3Manager.colliders"] = 15,
		["MG4Manager.knigiVnutri"] = 8,
		["MG4Manager.knigiVnaruje"] = 8,
		["MG4Manager.knigiCollider"] = 8,
		["MG4Manager.knigaEffect"] = 8,
		["MG5Manager.positions"] = 6,
		["MG5Manager.cursor"] = 6,
		["MG5Manager.nameste"] = 6,
		["MG7Manager.orexMustorAnims"] = 1,
		["MG7Manager.orexiPodautIsOrta"] = 1,
		["MG7Manager.perecAnims"] = 1,
		["MG8Manager.effect"] = 1,
		["MG9Manager.diskSvech"] = 1,
		["MG9Manager.rounds"] = 1,
		["MG10Manager.angels"] = 3,
		["MG10Manager.serdcePos"] = 3,
		["MG10Manager.serdce"] = 3,
		["MG10Manager.strelka"] = 3,
		["MG11Manager.elements"] = 16,
		["MG13Manager.fishki"] = 11,
		["MG13Manager.trubi"] = 3,
		["MG14Manager.baraban"] = 3,
		["MG14Manager.cifri0"] = 10,
		["MG14Manager.cifri1"] = 10,
		["MG14Manager.cifri2"] = 10,
		["MG14Manager.barabanColliders"] = 3,
		["MG15Manager.moneti"] = 12,
		["MG15Manager.monetiAnims"] = 12,
		["MG15Manager.svechenie"] = 1,
		["HintManagerHOG.case1"] = 15,
		["HintManagerHOG.case2"] = 15,
		["HintManagerHOG.case3"] = 15,
		["MG17Manager.connections"] = 16,
		["MG17Manager.lines"] = 16,
		["MG17Manager.linesColor"] = 16,
		// the book button's opening animation, the map's rooms
		["HUDBook.bookAnimFrames"] = 4,
		["Map.podlojkaFrames"] = 4,
		["MapCE.podlojkaFrames"] = 4,
		["Map.roomStates"] = 43,
		["MapCE.roomStates"] = 10,
		["ClusterManager.clusterMaterials"] = 5,
		["VoronaAnimation.frames"] = 4,
		["Scene3Molniya.molniya"] = 2,
		["Scene6Svechi.svechi"] = 5,
		["Scene7Manager.most"] = 7,
		// ww36–ww50
		["Scene36WindowPredaxranitel.bolti"] = 4,
		["Scene36WindowPredaxranitel.atvyorkaAnim"] = 4,
		["Scene45WindowTainik.cifri0"] = 10,
		["Scene45WindowTainik.cifri1"] = 10,
		["Scene45WindowTainik.cifri2"] = 10,
		["Scene45WindowTainik.cifri3"] = 10,
		["Scene46WindowPalci.palec"] = 5,
		["Scene50Manager.ropes"] = 2,
	};

	/// <summary>
	/// A key missing from the table gives 0, and Make then creates an empty array. Example:
	/// "MG5Manager.positions" gives 6, so Make builds six entries named positions0 to positions5.
	/// Each entry is made like a single reference under the same key, so FieldClass gives each one
	/// an MG5ZveriDragHandler.
	/// </summary>
	public static int ArrayLength(string key) { return arrayLengths.TryGetValue(key, out int n) ? n : 0; }

	/// <summary>Values that the scene or prefab file holds, by the root class.</summary>
	static readonly Dictionary<string, Action<GameObject>> setups = new Dictionary<string, Action<GameObject>>
	{
		// scripts that show their own picture or text
		// an inventory cell is its own picture, with the item's picture inside it
		["Jacheika"] = go =>
		{
			// Jacheika is built as the prefab of "JacheikaContainer.jacheikaPrefab", so this runs
			// from AddScript inside Prefab, after the cell's own fields were filled.
			Jacheika cell = go.GetComponent<Jacheika>();
			// The builder made jacheikaGUITex as a separate child object. That object is removed
			// so the cell's picture sits on the cell itself. DestroyImmediate removes it at once,
			// whereas Destroy would wait until the end of the frame.
			UnityEngine.Object.DestroyImmediate(cell.jacheikaGUITex.gameObject);
			// Re-uses a GUITexture already on the cell, if there is one, so the object never ends
			// up with two of them.
			cell.jacheikaGUITex = go.guiTexture != null ? go.guiTexture : go.AddComponent<GUITexture>();
			cell.jacheikaGUITex.pixelInset = new Rect(0, 0, 90, 90);
			// The item's picture sits 5 pixels in on each side of the 90-pixel cell: 5 + 80 + 5 =
			// 90, which centres it.
			cell.predmetGUITex.pixelInset = new Rect(5, 5, 80, 80);
		},
		["HintFiller"] = go => go.AddComponent<GUITexture>(),
		["SkipFiller"] = go => go.AddComponent<GUITexture>(),
		["HUDBook"] = go => Button(go.AddComponent<GUITexture>(), go.GetComponent<HUDBook>(), "ClickBook"),
		["FontChangerByScreen"] = go => go.AddComponent<GUIText>(),
		["SpriteSheet"] = go => go.AddComponent<MeshRenderer>(),
		["ParticleSystem"] = go => go.name = "hintShower",
		["Scene0WindowUnderDoor"] = go => Forward(go.GetComponent<Scene0WindowUnderDoor>().posterDragHandler, go.GetComponent<Scene0WindowUnderDoor>()),
		["Scene0WindowDoorKey"] = go => Forward(go.GetComponent<Scene0WindowDoorKey>().back, go.GetComponent<Scene0WindowDoorKey>()),
		// hints: the points of the level named after its steps, windows to open and exits
		// ww1-ww9
		// the inventory's cells close up in half a second after an item leaves (the windows close after a used item),
		// and the inventory moves up or down in half a second (each move waits for the last)
		["JacheikaContainer"] = go =>
		{
			JacheikaContainer container = go.GetComponent<JacheikaContainer>();
			container.jacheikaMoveHorTime = 0.5f;
			container.moveUpDownTime = 0.2f;
			container.moveUpDownTimeDelta = 0.05f;
		},
		// an animation's step takes a second
		["RotateMoveStepByStep"] = go => { foreach (var step in go.GetComponent<RotateMoveStepByStep>().steps ?? new RotateMoveStepByStep.StepByStep[0]) if (step != null) step.time = 1f; },
		["Scene1WindowDoorSteklom"] = go => Back(go.GetComponent<Scene1WindowDoorSteklom>()),
		["Scene2WindowDver"] = go => Back(go.GetComponent<Scene2WindowDver>()),
		["Scene2WindowKniga"] = go => Back(go.GetComponent<Scene2WindowKniga>()),
		["Scene2WindowTetrad"] = go => Back(go.GetComponent<Scene2WindowTetrad>()),
		["Scene2WindowZerkalo"] = go => Back(go.GetComponent<Scene2WindowZerkalo>()),
		// ww10-ww20 with ww16_2: drop targets, and the texts of the clock's board (the three times that it takes)
		["Scene10WindowStul"] = go => Forward(go.GetComponent<Scene10WindowStul>().cepDragHandler, go.GetComponent<Scene10WindowStul>()),
		["Scene10WindowChasi"] = go =>
		{
			Scene10WindowChasi chasi = go.GetComponent<Scene10WindowChasi>();
			Forward(chasi.strelkaDragHandler, chasi);
			// The builder made tapHints as three empty strings, because arrayLengths gives
			// "Scene10WindowChasi.tapHints" = 3. This replaces them with one key per time the
			// clock takes.
			chasi.tapHints = new[] { "scene10_clock9_10", "scene10_clock1_2", "scene10_clock5_6" };
		},
		["Scene11Manager"] = go => Forward(go.GetComponent<Scene11Manager>().skalpelDragHandler, go.GetComponent<Scene11Manager>()),
		["Scene11WindowPodval"] = go => Forward(go.GetComponent<Scene11WindowPodval>().mask1DragHandler, go.GetComponent<Scene11WindowPodval>()),
		// the syringe's animation has a third step, where the plunger goes down
		["Scene12WindowTort"] = go =>
		{
			Scene12WindowTort tort = go.GetComponent<Scene12WindowTort>();
			Forward(tort.sprichDragHandler, tort);
			// Steps(3) replaces whatever steps the builder gave with three fresh one-second steps.
			// Index 0 holds the start values, so indexes 1 and 2 carry the motion.
			tort.sprichAnim.steps = Steps(3);
		},
		["Scene13WindowKamen"] = go => Forward(go.GetComponent<Scene13WindowKamen>().ognetushitelDragHandler, go.GetComponent<Scene13WindowKamen>()),
		["Scene13WindowStatuetka"] = go => Forward(go.GetComponent<Scene13WindowStatuetka>().amuletDragHandler, go.GetComponent<Scene13WindowStatuetka>()),
		// the scalpel cuts three seams, at its steps 3, 4 and 5
		["Scene14WindowManiken"] = go =>
		{
			Scene14WindowManiken maniken = go.GetComponent<Scene14WindowManiken>();
			Forward(maniken.skalpelDragHandler, maniken);
			// Six fresh steps, with index 0 holding the start values. This makes the scalpel's
			// steps 3, 4 and 5 the last three of the animation.
			maniken.skalpel.steps = Steps(6);
		},
		["Scene14WindowReshotka"] = go =>
		{
			Scene14WindowReshotka reshotka = go.GetComponent<Scene14WindowReshotka>();
			// reshotkaDragHandler is a GameObject array that arrayLengths sizes to 4. Each of the
			// four objects forwards a drop to the window.
			foreach (GameObject target in reshotka.reshotkaDragHandler) Forward(target, reshotka);
		},
		// the demon and the fridge's closed door take items; the demon's hints (the scene file's keys are not known)
		["Scene15Manager"] = go =>
		{
			Scene15Manager scene = go.GetComponent<Scene15Manager>();
			Forward(scene.demonDragHandler, scene);
			// Adds a new child drop target named xaladilnikDragHandler to the fridge's closed
			// door. Target also calls Field with "Scene15Manager.xaladilnikDragHandler", and
			// dropNames gives that key the fridge handle.
			Target(scene.dverXaladilnikaZakrit.transform, "xaladilnikDragHandler", scene);
			scene.demonHintslist = new[] { "scene15_demon1", "scene15_demon2", "scene15_demon3" };
		},
		// the well takes the rope
		["Scene16_2Manager"] = go => Target(go.transform, "kalodecDragHandler", go.GetComponent<Scene16_2Manager>()),
		// the spade digs in fourteen steps, the sand goes at the last; the umbrella pulls the lever at its fourth step
		["Scene17Manager"] = go =>
		{
			Scene17Manager scene = go.GetComponent<Scene17Manager>();
			Forward(scene.lopataDragHandler, scene);
			// Fourteen fresh one-second steps replace the builder's, so the step indexes the code
			// names fall within 0 to 13.
			scene.lopata.steps = Steps(14);
		},
		["Scene17WindowReshotka"] = go =>
		{
			Scene17WindowReshotka reshotka = go.GetComponent<Scene17WindowReshotka>();
			Forward(reshotka.zontDragHandler, reshotka);
			// Four fresh steps, so index 3 is the last step the umbrella has.
			reshotka.zont.steps = Steps(4);
		},
		// the first door's close-up takes the coin anywhere on it
		["Scene18WindowDver1"] = go => Forward(go.GetComponent<Scene18WindowDver1>().back, go.GetComponent<Scene18WindowDver1>()),
		["Scene18WindowDver2"] = go => Forward(go.GetComponent<Scene18WindowDver2>().lezvieDragHandler, go.GetComponent<Scene18WindowDver2>()),
		["Scene18WindowDver3"] = go => Forward(go.GetComponent<Scene18WindowDver3>().kamenDragHandler, go.GetComponent<Scene18WindowDver3>()),
		["Scene19Manager"] = go => Forward(go.GetComponent<Scene19Manager>().ruchkaDragHandler, go.GetComponent<Scene19Manager>()),
		["Scene19WindowKamin"] = go =>
		{
			Scene19WindowKamin kamin = go.GetComponent<Scene19WindowKamin>();
			// All five drop targets forward to the fireplace window. kolbaDragHandler is among
			// them even though startInactive keeps it hidden at the start.
			foreach (GameObject target in new[] { kamin.dravaDragHandler, kamin.spichkiDraghandler, kamin.kateolDragHandler, kamin.kolbaDragHandler, kamin.statuetkaDraghandler })
				Forward(target, kamin);
		},
		// the demon's hints (the scene file's keys are not known)
		["Scene20Manager"] = go => go.GetComponent<Scene20Manager>().demonHints = new[] { "scene20_demon1", "scene20_demon2", "scene20_demon3" },
		["Scene20WindowKletka"] = go =>
		{
			Scene20WindowKletka kletka = go.GetComponent<Scene20WindowKletka>();
			Forward(kletka.moneyDragHandler, kletka);
			Forward(kletka.vechnoePlamiaDragHandler, kletka);
		},
		// a hidden-object level's hint shows over an object of the active case that is still to find
		["HintManagerHOG"] = go =>
		{
			HintManagerHOG hint = go.GetComponent<HintManagerHOG>();
			Transform[][] points = { hint.case1, hint.case2, hint.case3 };
			// Walks the three point arrays, each sized 15 by arrayLengths, but never past the
			// number of cases the manager has; a two-case level fills case1 and case2 and leaves
			// case3 as built. hogManager holds the level's root manager, since Make re-uses a root
			// whose class fits the field. That manager's setup (HOGLevel) has already run, because
			// Build lists it before HintManagerHOG, so each point is a collider HOGLevel has
			// placed.
			for (int c = 0; c < points.Length && c < hint.hogManager.cases.Length; c++)
				for (int i = 0; i < points[c].Length; i++) points[c][i] = hint.hogManager.cases[c].objects[i].collider.transform;
		},
		// ww2, ww14, ww30-ww32: the angel's glow starts by itself, shines a second and ends the angel; it is the prefab's own part,
		// which the builder leaves empty when the scene holds a RotateMoveStepByStep
		["Angel"] = go =>
		{
			Angel angel = go.GetComponent<Angel>();
			// When the builder did make glow, that animation keeps its own target and steps; only
			// autoStart is changed for it below.
			if (angel.glow == null)
			{
				var glow = new GameObject("glow");
				glow.transform.parent = go.transform;
				// The new glow animates its own transform and gets two one-second steps: index 0
				// holds the start values, and index 1 is the shine.
				angel.glow = glow.AddComponent<RotateMoveStepByStep>();
				angel.glow.target = glow.transform;
				angel.glow.steps = Steps(2);
			}
			// Set in both cases, so the glow starts without anything calling it.
			angel.glow.autoStart = true;
		},
		["Scene3Manager"] = go => Forward(go.GetComponent<Scene3Manager>().spichkaDragHandler, go.GetComponent<Scene3Manager>()),
		["Scene3WindowPushka"] = go =>
		{
			Scene3WindowPushka window = go.GetComponent<Scene3WindowPushka>();
			Back(window);
			Forward(window.poroxDragHandler, window);
			Forward(window.yadroDragHandler, window);
		},
		// the slingshot is dropped on the crow in the tree; its free swing's third step shoots the stone
		["Scene3_1Manager"] = go =>
		{
			Scene3_1Manager scene = go.GetComponent<Scene3_1Manager>();
			Forward(scene.demonKrilyaDragHandler, scene);
			Forward(scene.voronaKruchnieNaDereveCollider, scene);
			scene.rogatkaSvabodnaiya.steps = Steps(3);
		},
		["Scene3_1WindowList"] = go => Back(go.GetComponent<Scene3_1WindowList>()),
		["Scene4WindowDver"] = go =>
		{
			Scene4WindowDver window = go.GetComponent<Scene4WindowDver>();
			Back(window);
			Forward(window.lomHandler, window);
		},
		["Scene4WindowPodval"] = go =>
		{
			Scene4WindowPodval window = go.GetComponent<Scene4WindowPodval>();
			Back(window);
			Forward(window.reshetkaHandler, window);
		},
		["Scene4WindowPoster"] = go => Back(go.GetComponent<Scene4WindowPoster>()),
		["Scene5WindowZapiska"] = go => Back(go.GetComponent<Scene5WindowZapiska>()),
		["Scene5_1Manager"] = go =>
		{
			Scene5_1Manager scene = go.GetComponent<Scene5_1Manager>();
			foreach (GameObject handler in new[] { scene.karonaHandler, scene.mechHandler, scene.derjavaHandler, scene.ojerelieHandler })
				Forward(handler, scene);
		},
		// the things on the runes appear with their rune; a touch takes the thing's item (../shared/ITEMS.md; rune In 6's
		// thing is never taken: that rune ends the standard part)
		["Scene6Manager"] = go =>
		{
			Scene6Manager scene = go.GetComponent<Scene6Manager>();
			// Every thing on both rune lists starts hidden; the scene's code shows each one
			// together with its rune.
			foreach (GameObject thing in scene.objectsOnRunaIn.Concat(scene.objectsOnRunaOut)) thing.SetActive(false);
			foreach (var (things, method, i, item) in new[]
			{
				(scene.objectsOnRunaIn, "VziatObjectOnRunaIn", 0, "P_B19Kotelok"),
				(scene.objectsOnRunaIn, "VziatObjectOnRunaIn", 1, "P_B33Disc"),
				(scene.objectsOnRunaIn, "VziatObjectOnRunaIn", 2, "P_B35Maslo"),
				(scene.objectsOnRunaIn, "VziatObjectOnRunaIn", 3, "P_B9Kanestra"),
				(scene.objectsOnRunaIn, "VziatObjectOnRunaIn", 4, "P_B27HrustalniyShar"),
				(scene.objectsOnRunaIn, "VziatObjectOnRunaIn", 5, "P_B38Kristal1"),
				(scene.objectsOnRunaOut, "VziatObjectOnRunaOut", 0, "P_B16KamniBelie"),
				(scene.objectsOnRunaOut, "VziatObjectOnRunaOut", 1, "P_B36Zvezda2"),
				(scene.objectsOnRunaOut, "VziatObjectOnRunaOut", 2, "P_B29Topor"),
				(scene.objectsOnRunaOut, "VziatObjectOnRunaOut", 3, "P_B18Moneta"),
				(scene.objectsOnRunaOut, "VziatObjectOnRunaOut", 4, "P_B26Noj"),
				(scene.objectsOnRunaOut, "VziatObjectOnRunaOut", 5, "P_B38Kristal2"),
				(scene.objectsOnRunaOut, "VziatObjectOnRunaOut", 6, "P_B38ZvezdnayaPyl"),
			})
			{
				// Press stores the tuple's index i in argument slot 0 of a new
				// ClickForwardReflection, so a touch calls VziatObjectOnRunaIn or
				// VziatObjectOnRunaOut with the thing's position in its list.
				Press(things[i], scene, method, i);
				// The item name fills slots 1 and 2 after the index. For the tuple
				// (objectsOnRunaOut, 3, "P_B18Moneta") the component holds 3 in slot 0 and
				// "P_B18Moneta" in slots 1 and 2.
				things[i].GetComponent<ClickForwardReflection>().SetString(item, 1);
				things[i].GetComponent<ClickForwardReflection>().SetString(item, 2);
			}
		},
		["Scene6WindowKniga"] = go => Back(go.GetComponent<Scene6WindowKniga>()),
		// the runes are dropped on the wall of runes; a rune's way in has four steps, the fourth shows it in place
		["Scene6_1Manager"] = go =>
		{
			Scene6_1Manager scene = go.GetComponent<Scene6_1Manager>();
			// The new drop target is a child of the manager's own object and forwards to the
			// scene. Target's Field call with "Scene6_1Manager.runaDragHandler" adds nothing,
			// because neither dropNames nor startInactive lists that key.
			Target(go.transform, "runaDragHandler", scene);
			// Every animation on both lists gets four fresh one-second steps, replacing the steps
			// the builder gave it.
			foreach (RotateMoveStepByStep animation in scene.runaInAnim.Concat(scene.runaOutAnim)) animation.steps = Steps(4);
		},
		["Scene7Manager"] = go =>
		{
			Scene7Manager scene = go.GetComponent<Scene7Manager>();
			Forward(scene.rogatkaNaMosteHandler, scene);
			Forward(scene.shitDragHandler, scene);
		},
		// the tweezers close at the third step of their opening
		["Scene7WindowGnezdo"] = go =>
		{
			Scene7WindowGnezdo window = go.GetComponent<Scene7WindowGnezdo>();
			Back(window);
			Forward(window.pingvinDragHandler, window);
			// Three fresh steps replace the builder's, so the step at index 2 is the last of the
			// opening.
			window.pincetOtkriti.steps = Steps(3);
		},
		// the nippers are hidden until they cut, and cut as they are shown
		["Scene7WindowKulon"] = go =>
		{
			Scene7WindowKulon window = go.GetComponent<Scene7WindowKulon>();
			Back(window);
			Forward(window.kulonDragHandler, window);
			foreach (RotateMoveStepByStep nippers in new[] { window.kusachkaAnim1, window.kusachkaAnim2 })
			{
				// autoStart is set before the object is deactivated, so each animation runs as
				// soon as the code shows its object.
				nippers.autoStart = true;
				nippers.gameObject.SetActive(false);
			}
		},
		["Scene8WindowKolba"] = go => Back(go.GetComponent<Scene8WindowKolba>()),
		["Scene8WindowSeif"] = go => Back(go.GetComponent<Scene8WindowSeif>()),
		["Scene9Manager"] = go =>
		{
			Scene9Manager scene = go.GetComponent<Scene9Manager>();
			foreach (GameObject handler in new[] { scene.leikaDragHandler, scene.kanistaDragHandler, scene.richagDragHandler })
				Forward(handler, scene);
		},
		// a tear is a prefab that the spawner copies
		["SleziAngelaSpawner"] = go =>
		{
			Transform tear = go.GetComponent<SleziAngelaSpawner>().kapli;
			// The tear is detached from the spawner before it becomes an asset, so the spawner's
			// object no longer holds it as a child while kapli still points at it.
			tear.parent = null;
			Engine.MakeAsset(tear.gameObject);
		},
		// the crow on the roof changes its picture now and then
		["VoronaAnimation"] = go => go.GetComponent<VoronaAnimation>().autoStart = true,
		// ww21-ww35: the drop targets hand the item to their window or scene
		["Scene21WindowKolba"] = go => Forward(go, "flakonDragHandler"),
		["Scene21WindowSeif"] = go => Forward(go, "molekuliDragHandler"),
		["Scene21WindowZerkalo"] = go => Forward(go, "jitkostDragHandler", "stekloDragHandler"),
		// the demon's hints (the scene file's keys are not known)
		["Scene22Manager"] = go =>
		{
			Forward(go, "zerkaloDragHandler");
			go.GetComponent<Scene22Manager>().demonHintsList = new[] { "scene22_demon1", "scene22_demon2", "scene22_demon3" };
		},
		["Scene22WindowPolka"] = go => Forward(go, "steklorezDragHandler"),
		// hints: each hint manager's points of the level, named after the steps of its level (GetHint...), the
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
		["Scene24Manager"] = go => go.GetComponent<Scene24Manager>().demonHintsList = new[] { "scene24_demon1", "scene24_demon2", "scene24_demon3" },
		["Scene24WindowKlyuch"] = go =>
		{
			// This Forward overload finds the window's script on the object and forwards the
			// object held in each named field.
			Forward(go, "shlangDragHandler");
			// A RotateMoveStepByStep gets two steps from arrayLengths, so each step takes 1 / (2 −
			// 1) = 1 second here.
			Lasts(go.GetComponent<Scene24WindowKlyuch>().shlang, 1);
		},
		["Scene24WindowMagnitafon"] = go => Forward(go, "magnitafonDragHandler", "kasetaDragHandler"),
		["Scene24WindowOkno"] = go => Forward(go, "ruchkaDragHandler"),
		["Scene24WindowTumba"] = go => Forward(go, "kluchDragHandler"),
		["Scene25Manager"] = go => Forward(go, "remenDragHandler"),
		["Scene26WindowDver"] = go => Forward(go, "kluchDragHandler"),
		["Scene26WindowOgnetushitel"] = go =>
		{
			Forward(go, "molotokDragHandler", "nojDragHandler");
			// Pads the hammer's animation to five steps and keeps the steps it already has. The
			// added steps carry default values, including their time.
			Steps(go.GetComponent<Scene26WindowOgnetushitel>().molotok, 5);
		},
		["Scene27Manager"] = go => Forward(go, "kasetObektivDragHandler", "sharDragHandler", "svechiDragHandler", "masloDragHandler", "ogonDraghandler"),
		["Scene28WindowAngel"] = go =>
		{
			Forward(go, "arfaDragHandler");
			// Pads the angel's light to three steps, so the step at index 2 exists when the code
			// names it.
			Steps(go.GetComponent<Scene28WindowAngel>().svetAngela, 3);
		},
		["Scene29Manager"] = go =>
		{
			Forward(go, "toporDragHandler");
			// Pads the axe's animation to seven steps, indexes 0 to 6.
			Steps(go.GetComponent<Scene29Manager>().topor, 7);
		},
		["Scene29WindowStol"] = go => Forward(go, "arbaletDragHandler", "kluchNaZamkeDragHandler"),
		["Scene31Manager"] = go => Forward(go, "lesnicaDragHandler"),
		["Scene32WindowStena"] = go => Forward(go, "molotokDragHandler"),
		["Scene33Manager"] = go => Forward(go, "mechDragHandler", "lampaDragHandler"),
		["Scene33WindowYashik"] = go => Forward(go, "meshokDragHandler"),
		["Scene34Manager"] = go => Forward(go, "grablinDragHandler"),
		["Scene34WindowDver"] = go =>
		{
			Forward(go, "rightChashDragHandler", "leftVinoDragHandler", "rightVinoDragHandler", "angelSerdceDragHandler");
			// The heart's and the angel's animations each last one second in total, spread over
			// their steps by Lasts.
			Lasts(go.GetComponent<Scene34WindowDver>().serdce, 1);
			Lasts(go.GetComponent<Scene34WindowDver>().angel, 1);
		},
		["Scene34WindowLesnica"] = go =>
		{
			Forward(go, "kusachkaDragHandler");
			// Pads the nippers' animation to seven steps.
			Steps(go.GetComponent<Scene34WindowLesnica>().kusachka, 7);
		},
		["Scene35Manager"] = go => go.GetComponent<Scene35Manager>().demonHintsList = new[] { "scene35_demon1", "scene35_demon2", "scene35_demon3" },
		["Scene35WindowShkatulka"] = go => Forward(go, "kuklaDragHandler"),
		["Scene35WindowSvechi"] = go =>
		{
			Forward(go, "svechiDragHandler", "ogniDragHandler", "butilkaDragHandler");
			// The bottle's animation lasts one second, like the other animations that end by
			// closing their window.
			Lasts(go.GetComponent<Scene35WindowSvechi>().butilka, 1);
		},
		// the lift's fuse box: a drop target that no field names
		["Scene30WindowLift"] = go => Target(go.GetComponent<Scene30WindowLift>().target, "predohranitelDragHandler", go.GetComponent<Scene30WindowLift>()),
		["CreatePlayerWindow"] = go => go.GetComponent<CreatePlayerWindow>().textBack.pixelInset = new Rect(312, 360, 400, 48),
		["OptionsWindow"] = go =>
		{
			OptionsWindow options = go.GetComponent<OptionsWindow>();
			// Pixel rectangles that a prefab file would hold. The two slider buttons share x 365
			// at heights 420 and 350. The two lower buttons sit side by side at y 220, spanning
			// 300–500 and 524–724.
			options.slider1Btn.pixelInset = new Rect(365, 420, 40, 40);
			options.slider2Btn.pixelInset = new Rect(365, 350, 40, 40);
			options.supportBtn.pixelInset = new Rect(300, 220, 200, 60);
			options.tellAFriendBtn.pixelInset = new Rect(524, 220, 200, 60);
		},
		["ConceptArt"] = go =>
		{
			ConceptArt art = go.GetComponent<ConceptArt>();
			// The array has 13 entries from arrayLengths. Index 0 becomes "conceptArt1" and index
			// 12 becomes "conceptArt13".
			for (int i = 0; i < art.imagesBigNames.Length; i++) art.imagesBigNames[i] = "conceptArt" + (i + 1);
			// The large picture becomes a button that calls ClickBig on the ConceptArt script.
			Button(art.big, art, "ClickBig");
		},
		["Wallpapers"] = go =>
		{
			Wallpapers wallpapers = go.GetComponent<Wallpapers>();
			// The array has nine entries from arrayLengths, so the names run from "wallpaper1" to
			// "wallpaper9".
			for (int i = 0; i < wallpapers.imagesBigNames.Length; i++) wallpapers.imagesBigNames[i] = "wallpaper" + (i + 1);
			Button(wallpapers.big, wallpapers, "ClickBig");
		},
		// the strategy guide's pages 3-90 hold one picture each (pages 1-2 are the chapter menu)
		["Extras"] = go =>
		{
			StrategyGuide guide = go.GetComponent<Extras>().strategyGuide;
			// The index and the name's number agree: imgNames[3] gets "page3", and so on up to the
			// last index. Only imgs[0] of each page is set, and indexes 0 to 2 are left as they
			// are.
			for (int page = 3; page < guide.imgNames.Length; page++) guide.imgNames[page].imgs[0] = "page" + page;
		},
		// mini-games MG0-MG18: drop places, the colliders that pass a piece's number (ClickForwardReflection), the pieces'
		// starting order and the puzzles' own values
		["MG0Manager"] = go =>
		{
			MG0Manager mg = go.GetComponent<MG0Manager>();
			Forward(mg.hintCollider, mg);
			for (int i = 0; i < 5; i++)
			{
				// Every one of the five planets gets the same value of 10.
				mg.correctAngle[i] = 10;
				// Each planet's handle sits above mg.center at 60 + 30·i pixels, giving 60, 90,
				// 120, 150 and 180, so the five handles never overlap. A press calls
				// ClickOnPlaneta with the planet's index.
				Handle(mg.center, "planets" + i + "_handle", 60 + 30 * i, mg, "ClickOnPlaneta", i);
			}
			// Turns off the four components held in sh0 to sh3 with one chained assignment.
			mg.sh0.enabled = mg.sh1.enabled = mg.sh2.enabled = mg.sh3.enabled = false;
		},
		["MG1Manager"] = go =>
		{
			MG1Manager mg = go.GetComponent<MG1Manager>();
			Forward(mg.doskaCollider, mg);
			for (int i = 0; i < 7; i++)
			{
				// Each table piece gets a press that calls ClickFishkaNaStole with its index 0–6.
				// The board section Target makes next is named by the same number and calls
				// ClickFishkaNaDoske.
				Press(mg.fishkiNaStoleCollider[i], mg, "ClickFishkaNaStole", i);
				// the board's sections, named by their number
				Press(Target(mg.fishkiCollidersOnShkatulka.transform, i.ToString(), null), mg, "ClickFishkaNaDoske", i);
			}
		},
		["MG2Manager"] = go =>
		{
			MG2Manager mg = go.GetComponent<MG2Manager>();
			for (int i = 0; i < 10; i++)
			{
				// The installed objects are named "0" to "9", so the name of each one matches its
				// index.
				mg.ustanovlennieObjectCollider[i].name = i.ToString();
				// Each object behind gets a press that calls ClickNaBackObject with its index.
				Press(mg.naBackObjectCollider[i], mg, "ClickNaBackObject", i);
			}
		},
		["MG3Manager"] = go => Forward(go.GetComponent<MG3Manager>().kartinaDragHandler, go.GetComponent<MG3Manager>()),
		["MG4Manager"] = go =>
		{
			MG4Manager mg = go.GetComponent<MG4Manager>();
			Forward(mg.missingBook1Colloder, mg);
			Forward(mg.missingBook2Colloder, mg);
		},
		["MG5Manager"] = go =>
		{
			MG5Manager mg = go.GetComponent<MG5Manager>();
			// Every place accepts all six animal items, so any animal can be dropped anywhere and
			// MG5Manager judges whether it fits.
			string[] zveri = { "P_B13Krokodil", "P_B13Jaba", "P_B13Slon", "P_B13Pingvin", "P_B13Drakon", "P_B13Kenguru" };
			for (int i = 0; i < 6; i++)
			{
				MG5ZveriDragHandler place = mg.positions[i].GetComponent<MG5ZveriDragHandler>();
				// Each place's name, its pos and its press argument are all its index. Place 4,
				// for example, is named "4", holds pos 4 and calls ClickPos with 4.
				place.name = i.ToString();
				place.pos = i;
				place.predmetNames = zveri;
				Press(place.gameObject, mg, "ClickPos", i);
			}
		},
		["MG6Manager"] = go =>
		{
			MG6Manager mg = go.GetComponent<MG6Manager>();
			Forward(mg.blackDragHandler, mg);
			Forward(mg.whiteDragHandler, mg);
			// the scales balance with black 0, 1, 3 and white 1, 2, 3 in the bowls
			mg.blackWeight = new float[] { 1, 1, 1, 1 };
			mg.whiteWeight = new float[] { 1, 1, 1, 1.5f };
		},
		["MG7Manager"] = go =>
		{
			MG7Manager mg = go.GetComponent<MG7Manager>();
			foreach (GameObject place in new[] { mg.shtoporDragHandler, mg.orexDragHandler, mg.koricaDragHandler, mg.pestiDragHandler, mg.perecDragHandler })
				Forward(place, mg);
			// the pot and the cutting board take what is brought to them
			Target(go.transform, "kastrulia", mg);
			// Because Target gets the manager as receiver, it also calls Field with
			// "MG7Manager.kastrulia" and "MG7Manager.doska". That gives the two new targets the
			// item lists dropNames holds for the pot and the board.
			Target(go.transform, "doska", mg);
		},
		["MG8Manager"] = go =>
		{
			MG8Manager mg = go.GetComponent<MG8Manager>();
			Forward(mg.monetiDragHandler, mg);
			// Four rows of five, taken from the manager's fields. The rows of polka, moneti and
			// pos line up by index.
			GameObject[][] polka = { mg.polkaMoneti0, mg.polkaMoneti1, mg.polkaMoneti2, mg.polkaMoneti3 };
			GameObject[][] moneti = { mg.monetaVstavleni0, mg.monetaVstavleni1, mg.monetaVstavleni2, mg.monetaVstavleni3 };
			Transform[][] pos = { mg.pos0, mg.pos1, mg.pos2, mg.pos3 };
			for (int row = 0; row < 4; row++)
			{
				// a coin's name ends in its number, which its slot reads back
				for (int i = 0; i < 5; i++) moneti[row][i].name = "m" + row + i;
				for (int i = 0; i < 5; i++)
				{
					// The shelf coin at (row, i) calls ClickMonetaNaPolke with both numbers, in
					// that order.
					Press(polka[row][i], mg, "ClickMonetaNaPolke", row, i);
					MG8DragHandler slot = pos[row][i].GetComponent<MG8DragHandler>();
					slot.first = row;
					slot.second = i;
					// Slot (row, i) stores its row and column and accepts the names of all five
					// coins in its own row, which were set just above. The slots of row 2 accept
					// "m20" to "m24".
					slot.predmetNames = moneti[row].Select(m => m.name).ToArray();
					// A press on the slot calls ClickMonetaNaDoske with the same row and column.
					Press(slot.gameObject, mg, "ClickMonetaNaDoske", row, i);
				}
			}
		},
		["MG9Manager"] = go =>
		{
			MG9Manager mg = go.GetComponent<MG9Manager>();
			Forward(mg.diskDragHandler, mg);
			// the outer and inner rings; the places at 9 and 3 o'clock, where a piece goes aside
			Handle(mg.disk2, "disk2_handle", 200, mg, "ClickDisk2");
			// The inner ring's handle sits 130 pixels above disk3's centre, and the outer ring's
			// handle 200 pixels above disk2's centre.
			Handle(mg.disk3, "disk3_handle", 130, mg, "ClickDisk3");
			// Two fixed points, 200 pixels to the left and right of x = 512 at height 384. Both
			// call ClickDisk3 with no numbers.
			foreach (var side in new[] { new { name = "disk_left_collider", x = 312 }, new { name = "disk_right_collider", x = 712 } })
			{
				var place = new GameObject(side.name);
				place.transform.parent = go.transform;
				At(place.transform, side.x, 384);
				Press(place, mg, "ClickDisk3");
			}
		},
		["MG10Manager"] = go =>
		{
			MG10Manager mg = go.GetComponent<MG10Manager>();
			// each angel's heart finds its place 120 degrees on from the angel before it; the angel behind must not cover it
			Vector2 place = new Vector2(100, 140), covered = new Vector2(-20, 20);
			// The pairs 0→1, 1→2 and 2→0 each hold the single heart place (100, 140). The pairs
			// 0→2 and 2→1 hold the covered offset.
			mg.angels0_1 = new[] { place };
			mg.angels0_2 = new[] { covered };
			mg.angels1_2 = new[] { place };
			mg.angels2_0 = new[] { place };
			mg.angels2_1 = new[] { covered };
			// All three handles hang over angels[0]'s position, at 100, 160 and 220 pixels above
			// it, and each passes its angel's index to ClickAngel.
			for (int i = 0; i < 3; i++) Handle(mg.angels[0], "angels" + i + "_handle", 100 + 60 * i, mg, "ClickAngel", i);
		},
		["MG11Manager"] = go =>
		{
			MG11Manager mg = go.GetComponent<MG11Manager>();
			Forward(mg.zvezdaDragHandler, mg);
			// the centre disk and four around it; disk 1 stands a quarter turn on, disk 4 half a turn
			int[][] screen = { new[] { 512, 384 }, new[] { 362, 534 }, new[] { 662, 534 }, new[] { 362, 234 }, new[] { 662, 234 } };
			for (int i = 0; i < 5; i++)
			{
				// The centre disk goes to (512, 384), and the four others go 150 pixels off it on
				// both axes.
				At(mg.disks[i], screen[i][0], screen[i][1]);
				// Each disk's handle sits 60 pixels above that disk and passes the disk's index to
				// ClickShesterionka.
				Handle(mg.disks[i], "disks" + i + "_handle", 60, mg, "ClickShesterionka", i);
			}
			// The four lists together name each of the elements 0 to 15 exactly once. That is the
			// 16 that arrayLengths gives "MG11Manager.elements".
			mg.disk1Elements = new[] { 2, 0, 1, 12 };
			mg.disk2Elements = new[] { 3, 4, 5, 13 };
			mg.disk3Elements = new[] { 6, 14, 7, 8 };
			mg.disk4Elements = new[] { 10, 11, 15, 9 };
		},
		["MG12Manager"] = go =>
		{
			MG12Manager mg = go.GetComponent<MG12Manager>();
			Forward(mg.suxoi_spichka_jitkost_dragHandler, mg);
			Forward(mg.spiralDragHandler, mg);
			Forward(mg.shpricDragHandler, mg);
		},
		["MG13Manager"] = go =>
		{
			MG13Manager mg = go.GetComponent<MG13Manager>();
			// three columns, four rows; the three faces belong at the bottom row, one move or two away
			int[][] start = { new[] { 1, 3 }, new[] { 2, 3 }, new[] { 2, 2 }, new[] { 0, 0 }, new[] { 1, 0 }, new[] { 2, 0 },
				new[] { 0, 1 }, new[] { 1, 1 }, new[] { 2, 1 }, new[] { 0, 2 }, new[] { 1, 2 } };
			// The start list has eleven cells, one for each of the 11 pieces from arrayLengths.
			// Together with the free cell (0,3) they cover all twelve cells of the 3×4 grid.
			for (int i = 0; i < mg.fishki.Length; i++)
			{
				mg.fishki[i].fishka.name = "fishka" + i;
				mg.fishki[i].pos = new MG13Manager.VecInt2(start[i][0], start[i][1]);
				// ClickForward with isSendOwnGO makes a press call ClickFishka and pass along the
				// piece's own object. The manager tells the pieces apart by the name set above.
				ClickForward click = mg.fishki[i].fishka.AddComponent<ClickForward>();
				click.forwardGO = mg;
				click.methodName = "ClickFishka";
				click.isSendOwnGO = true;
			}
			// The one cell that no start entry names, so a piece next to it can move in.
			mg.freeFishkaPos = new MG13Manager.VecInt2(0, 3);
			mg.movingSize = new Vector2(1, 1);
		},
		["MG14Manager"] = go => Forward(go.GetComponent<MG14Manager>().statoskopDragHandler, go.GetComponent<MG14Manager>()),
		["MG15Manager"] = go =>
		{
			MG15Manager mg = go.GetComponent<MG15Manager>();
			Forward(mg.monetiDragHandler, mg);
			// one turn to the right, then 4 and 6 changed places
			mg.monetiStates = new[] { 11, 0, 1, 2, 3, 6, 5, 4, 7, 8, 9, 10 };
		},
		["MG16Manager"] = go =>
		{
			MG16Manager mg = go.GetComponent<MG16Manager>();
			Forward(mg.puzlDragHandler, mg);
			PairInt[][] states = { mg.kubikiState0, mg.kubikiState1, mg.kubikiState2, mg.kubikiState3, mg.kubikiState4 };
			Transform[][] pos = { mg.kubikiPos0, mg.kubikiPos1, mg.kubikiPos2, mg.kubikiPos3, mg.kubikiPos4 };
			for (int row = 0; row < 5; row++)
				for (int col = 0; col < 5; col++)
				{
					// Every cell first holds its own coordinates, so the board starts solved until
					// the swaps below.
					states[row][col] = new PairInt(row, col);
					Press(pos[row][col].gameObject, mg, "ClickKubik", row, col);
				}
			// two pairs changed places
			states[0][0].SetValues(0, 1);
			// After this line cells (0,0) and (0,1) hold each other's coordinates, and the next
			// two lines do the same for (2,3) and (3,2).
			states[0][1].SetValues(0, 0);
			states[2][3].SetValues(3, 2);
			states[3][2].SetValues(2, 3);
		},
		["MG17Manager"] = go =>
		{
			MG17Manager mg = go.GetComponent<MG17Manager>();
			Transform[][] pos = { mg.pos0, mg.pos1, mg.pos2, mg.pos3 };
			for (int row = 0; row < 4; row++)
				for (int col = 0; col < 4; col++)
				{
					// Each point is named "row_col", for example "2_3".
					pos[row][col].name = row + "_" + col;
					// The points sit 100 pixels apart, starting at (362, 234). Row 2, column 3
					// goes to (662, 434).
					At(pos[row][col], 362 + 100 * col, 234 + 100 * row);
					Press(pos[row][col].gameObject, mg, "ClickPoint", row, col);
				}
			// 11 clamps and 16 wires; points 5 and 7 stand out of place, so that wires cross
			int[][] start = { new[] { 0, 0 }, new[] { 0, 1 }, new[] { 0, 2 }, new[] { 0, 3 }, new[] { 1, 0 }, new[] { 3, 2 },
				new[] { 2, 0 }, new[] { 1, 1 }, new[] { 2, 3 }, new[] { 3, 1 }, new[] { 3, 3 } };
			// Places the eleven clamps on grid cells given as (row, col). Clamp 5 is at (3,2) and
			// clamp 7 at (1,1).
			for (int i = 0; i < 11; i++) mg.states[i] = new PairInt(start[i][0], start[i][1]);
			int[][] wires = { new[] { 0, 1 }, new[] { 1, 2 }, new[] { 2, 3 }, new[] { 0, 4 }, new[] { 4, 6 }, new[] { 6, 7 },
				new[] { 7, 9 }, new[] { 9, 10 }, new[] { 10, 8 }, new[] { 8, 3 }, new[] { 2, 5 }, new[] { 5, 8 }, new[] { 5, 7 },
				new[] { 1, 5 }, new[] { 4, 7 }, new[] { 7, 10 } };
			// Each wire joins two clamp indexes. The 16 pairs fill the 16 entries that
			// arrayLengths gives "MG17Manager.connections".
			for (int i = 0; i < 16; i++) mg.connections[i] = new PairInt(wires[i][0], wires[i][1]);
		},
		["MG18Manager"] = go =>
		{
			MG18Manager mg = go.GetComponent<MG18Manager>();
			Forward(mg.knigaDragHandler, mg);
			// books 0 and 2 changed places above, 3 and 5 below
			mg.statesUp = new[] { 2, 1, 0, 3, 4, 5 };
			// Index 3 and index 5 hold each other's books in the lower row.
			mg.statesDown = new[] { 0, 1, 2, 5, 4, 3 };
		},
		// the map's rooms: main map 0-40 with 3_1 and 16_2, the CE map 41-50 (MapHelper's outlines)
		["Map"] = go => Rooms(go.GetComponent<MapBase>(), Enumerable.Range(0, 41).Select(i => i.ToString()).Concat(new[] { "3_1", "16_2" }).ToArray()),
		["MapCE"] = go => Rooms(go.GetComponent<MapBase>(), Enumerable.Range(41, 10).Select(i => i.ToString()).ToArray()),
		// ww36–ww50: windows whose drop targets hand the item to them, step animations with their steps
		// the demons' hints (the scene file's keys are not known)
		["Scene36Manager"] = go => go.GetComponent<Scene36Manager>().demonHintsList = new[] { "scene36_demon1", "scene36_demon2", "scene36_demon3" },
		["Scene37Manager"] = go => go.GetComponent<Scene37Manager>().demonHintsList = new[] { "scene37_demon1", "scene37_demon2", "scene37_demon3" },
		["Scene36WindowAngelochek"] = go =>
		{
			Forward(go, "plaskakupciDraghandler");
			// The two pliers animations get 4 and 7 half-second steps; each animation moves its
			// own transform.
			HalfSecondSteps(go.GetComponent<Scene36WindowAngelochek>().plaskakupci1, 4);
			HalfSecondSteps(go.GetComponent<Scene36WindowAngelochek>().plaskakupci2, 7);
		},
		["Scene36WindowKartina"] = go => Forward(go, "zvezda1DragHandler", "zvezda2DragHandler"),
		["Scene36WindowPredaxranitel"] = go => Forward(go, "atvyorkaDragHandler"),
		["Scene37WindowKubok"] = go => Forward(go, "kubokDragHandler"),
		["Scene38WindowKrilya"] = go =>
		{
			Scene38WindowKrilya window = go.GetComponent<Scene38WindowKrilya>();
			Forward(go, "krilyaDragHandler", "kuvshinDragHandler");
			// the blue stone or the green one
			Place(window.leftKamenDragHandler, window, 0, "P_B38Kristal1", "P_B38Kristal2");
			// Place removes the window object the builder made for the handler's manager field and
			// points that field at this window. The left stone is place 0 and the right one place
			// 1, and both accept either crystal.
			Place(window.rightKamenDragHandler, window, 1, "P_B38Kristal1", "P_B38Kristal2");
			// The window's rotation animation gets four half-second steps.
			HalfSecondSteps(window.rotates, 4);
		},
		["Scene38WindowRuna"] = go => Forward(go, "plastinkaDragHandler", "rykoyatkaDragHandler"),
		["Scene39Manager"] = go => Forward(go, "roseDragHandler"),
		["Scene39WindowDver"] = go => Forward(go, "kluchDragHandler"),
		["Scene39WindowKluch"] = go => Forward(go, "chashDragHandler"),
		["Scene40WindowLampa"] = go => Forward(go, "lampaDragHandler"),
		["Scene41WindowPolka"] = go => Forward(go, "kluchDragHandler"),
		// the four screws of the grate take the screwdriver (the handler reads six names)
		["Scene41WindowReshotka"] = go =>
		{
			Scene41WindowReshotka window = go.GetComponent<Scene41WindowReshotka>();
			GameObject[] screws = { window.avteorka1DragHandler, window.avteorka2DragHandler, window.avteorka3DragHandler, window.avteorka4DragHandler };
			// The screws are places 1 to 4. The list's first name is the screwdriver, and five
			// empty strings complete the six names the handler reads.
			for (int i = 0; i < screws.Length; i++) Place(screws[i], window, i + 1, "P_B41Otvertka", "", "", "", "", "");
		},
		["Scene42WindowDoska"] = go => Forward(go, "listokDragHandler", "karandashDragHandler"),
		["Scene42WindowDver"] = go => Forward(go, "buttonDragHandler"),
		["Scene42WindowPol"] = go =>
		{
			Forward(go, "karandashDragHandler");
			// The tweezers' animation gets three half-second steps.
			HalfSecondSteps(go.GetComponent<Scene42WindowPol>().pincet1, 3);
		},
		["Scene43WindowElement"] = go =>
		{
			Forward(go, "nojDragHandler");
			HalfSecondSteps(go.GetComponent<Scene43WindowElement>().nojAnim, 5);
		},
		["Scene44Manager"] = go =>
		{
			Forward(go, "palkaDragHandler");
			// The stick's animation gets four half-second steps.
			HalfSecondSteps(go.GetComponent<Scene44Manager>().palkaAnim, 4);
		},
		["Scene44WindowKalesa"] = go => Forward(go, "trubaDragHandler"),
		["Scene44WindowNoj"] = go => Forward(go, "nojDraghandler", "skochDragHandler"),
		["Scene45WindowElement"] = go => Forward(go, "batareiaDragHandler"),
		["Scene45WindowPredaxranitel"] = go => Forward(go, "richagDragHandler"),
		["Scene45WindowProbnik"] = go => Forward(go, "glazDragHandler"),
		["Scene45WindowRengen"] = go => Forward(go, "rengenDraghandler"),
		["Scene45WindowTainik"] = go => Forward(go, "batareiaPoluzariajenDragHandler", "batareiaFullDragHandler"),
		["Scene47WindowShpric"] = go =>
		{
			Forward(go, "shpricDragHandler");
			HalfSecondSteps(go.GetComponent<Scene47WindowShpric>().shpric, 3);
		},
		["Scene48WindowRagatka"] = go => Forward(go, "ragatkaDragHandler", "jgutDragHandler", "kamenDragHandler"),
		["Scene48WindowSapog"] = go => Forward(go, "mechDragHandler", "katushkaDragHandler"),
		["Scene48WindowZamok"] = go => Forward(go, "azotDragHandler", "molotokDragHandler"),
		["Scene49WindowLuk"] = go => Forward(go, "maslenicaDragHandler"),
		["Scene50WindowRichag"] = go => Forward(go, "richagDragHandler"),
	};

	/// <summary>Each room's picture is named after its level and lies over the room's outline in MapHelper.</summary>
	static void Rooms(MapBase map, string[] ids)
	{
		// MapHelper's private static fields are read by reflection. For a missing name GetField
		// returns null, and the GetValue call then throws.
		const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Static;
		var points = (Vector2[])typeof(MapHelper).GetField("points", hidden).GetValue(null);
		var polygons = (int[][])typeof(MapHelper).GetField("polygons", hidden).GetValue(null);
		// roomsCount equals the id count. Map has 43 ids (0–40 plus "3_1" and "16_2") and MapCE
		// has 10 (41–50), matching the 43 and 10 roomStates that arrayLengths gives.
		map.roomsCount = ids.Length;
		for (int i = 0; i < ids.Length; i++)
		{
			// The polygon index is 51 for "3_1" and 52 for "16_2"; any other id is its own number,
			// so MapCE's "45" uses polygon 45.
			int polygon = ids[i] == "3_1" ? 51 : ids[i] == "16_2" ? 52 : int.Parse(ids[i]);
			Vector2[] outline = polygons[polygon].Select(p => points[p]).ToArray();
			// The centre is the mean of the outline's points. A square outline (0,0), (20,0),
			// (20,20), (0,20) gives (10,10).
			Vector2 center = new Vector2(outline.Average(p => p.x), outline.Average(p => p.y));
			map.roomStates[i].target.name = ids[i];
			// A 20×20 inset centred on that point: a centre at (100, 200) gives Rect(90, 190, 20,
			// 20).
			map.roomStates[i].target.pixelInset = new Rect(center.x - 10, center.y - 10, 20, 20);
		}
	}

	/// <summary>A drop target that hands the dragged item to the window or scene.</summary>
	static void Forward(GameObject target, MonoBehaviour to)
	{
		// The target must already carry a DragHandler, which Make adds for fields that
		// fieldClasses maps to DragHandler; otherwise GetComponent returns null and this line
		// throws.
		target.GetComponent<DragHandler>().forwardGO = to;
	}

	/// <summary>The hint manager's points of the level, named, one place apart.</summary>
	static void HintPoints(GameObject go, params string[] names)
	{
		// If the object carries no HintManager, hintManager is null and the next line throws.
		HintManager hintManager = go.GetComponent<HintManager>();
		// Replaces any array the builder made, such as the 12 entries arrayLengths gives
		// HintManagerScene0, with one sized to the names given.
		hintManager.sceneHintPoints = new Transform[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			var point = new GameObject(names[i]);
			point.transform.parent = go.transform;
			// Uses integer division. Twelve names get x from −6 to 5, and three names get −1, 0
			// and 1, so the points lie in a row around the manager's origin.
			point.transform.position = new Vector3(i - names.Length / 2, 0f, 0f);
			hintManager.sceneHintPoints[i] = point.transform;
		}
	}

	/// <summary>An animation's steps (the first holds the start values), a second each.</summary>
	static RotateMoveStepByStep.StepByStep[] Steps(int count)
	{
		// Each new step carries only its time; its other values stay at their defaults.
		return Enumerable.Range(0, count).Select(i => new RotateMoveStepByStep.StepByStep { time = 1f }).ToArray();
	}

	/// <summary>A window's back is a part of the window (shown with it) that takes the items dropped on the window.</summary>
	static void Back(SceneWindow window)
	{
		// The back becomes a child of the window's target. It is then shown and hidden with the
		// window, and it forwards drops to the window.
		window.back.transform.parent = window.target;
		Forward(window.back, window);
	}

	/// <summary>A new drop target under the parent, handing what is dropped to the script (or deciding itself by its name).</summary>
	static GameObject Target(Transform parent, string name, MonoBehaviour to)
	{
		// The new object carries only its transform and the DragHandler. A collider or picture, if
		// any, has to come from elsewhere.
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.AddComponent<DragHandler>().forwardGO = to;
		// With a receiver, the key "Type.name" lets dropNames and startInactive apply. MG1's board
		// sections pass null and skip this.
		if (to != null) Field(to.GetType().Name + "." + name, go);
		return go;
	}

	/// <summary>A collider whose press calls the method with the numbers (the game's ClickForwardReflection).</summary>
	static void Press(GameObject go, MonoBehaviour target, string method, params int[] args)
	{
		ClickForwardReflection click = go.AddComponent<ClickForwardReflection>();
		click.target = target;
		// The index of the target among the MonoBehaviours on its own object tells apart several
		// scripts on one object. Array.IndexOf gives −1 when the target is not found there.
		click.componentIndex = Array.IndexOf(target.GetComponents<MonoBehaviour>(), target);
		click.methodName = method;
		// Slot i takes args[i]. Press(x, mg, "ClickKubik", 2, 3) stores 2 in slot 0 and 3 in slot
		// 1, and a call with no numbers stores none.
		for (int i = 0; i < args.Length; i++) click.SetInt(args[i], i);
	}

	/// <summary>Places the object at a point of the screen (pixels).</summary>
	static void At(Transform t, float x, float y)
	{
		// Camera.main is the camera that Build tags MainCamera and that HOGLevel may move. The
		// object keeps its own depth, and only x and y come from the screen point.
		Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 0));
		t.position = new Vector3(p.x, p.y, t.position.z);
	}

	/// <summary>Where the finger takes a ring that turns about the centre: a collider r pixels above the centre.</summary>
	static void Handle(Transform center, string name, float r, MonoBehaviour target, string method, params int[] args)
	{
		var go = new GameObject(name);
		go.transform.parent = target.transform;
		// The centre's world position is turned into screen pixels, and the handle then goes r
		// pixels above it through At.
		Vector3 c = Camera.main.WorldToScreenPoint(center.position);
		At(go.transform, c.x, c.y + r);
		Press(go, target, method, args);
	}

	/// <summary>An animation that ends by closing its window takes its time (the builder's steps take none), so the
	/// inventory has closed the gap of the used item when the window asks to close.</summary>
	static void Lasts(RotateMoveStepByStep animation, float seconds)
	{
		// Every step, the first included, gets seconds ÷ (count − 1). With three steps over one
		// second, each step takes 0.5.
		foreach (RotateMoveStepByStep.StepByStep step in animation.steps) step.time = seconds / (animation.steps.Length - 1);
	}

	/// <summary>An animation with as many steps as the code hangs step callbacks on (the last index named + 1).</summary>
	static void Steps(RotateMoveStepByStep animation, int count)
	{
		// Copies the existing steps and never shortens them. Two steps padded to 5 gain three
		// default steps, while a request for 4 on six steps leaves six.
		var steps = new List<RotateMoveStepByStep.StepByStep>(animation.steps);
		while (steps.Count < count) steps.Add(new RotateMoveStepByStep.StepByStep());
		animation.steps = steps.ToArray();
	}

	/// <summary>The drop targets held in the fields of those names of the window or scene hand the dragged item to it.</summary>
	static void Forward(GameObject owner, params string[] targets)
	{
		// Takes the first script on the object that is a SceneWindow or a BaseSceneManager. First
		// throws when there is none.
		MonoBehaviour script = owner.GetComponents<MonoBehaviour>().First(m => m is SceneWindow || m is BaseSceneManager);
		foreach (string name in targets)
		{
			// GetField finds public instance fields only. A wrong name gives null, and GetValue
			// then throws.
			object target = script.GetType().GetField(name).GetValue(script);
			// The field may hold a GameObject or a component. For a component, the object it sits
			// on is forwarded, so a DragHandler field forwards its gameObject.
			Forward(target as GameObject ?? ((Component)target).gameObject, script);
		}
	}

	/// <summary>A drop place whose handler hands the item to its window by place (ww38's stones, ww41's screws).</summary>
	static void Place(GameObject target, SceneWindow window, int pos, params string[] names)
	{
		// The place already carries the handler that Make added for its fieldClasses entry, such
		// as Scene38DragKamen or Scene41DragAtveorka.
		DragHandler handler = target.GetComponent<DragHandler>();
		System.Reflection.FieldInfo manager = handler.GetType().GetField("manager");
		// the builder made the field's window anew inside the place: the place belongs to the window that holds it
		if (manager.GetValue(handler) is Component made) UnityEngine.Object.DestroyImmediate(made.gameObject);
		manager.SetValue(handler, window);
		// pos is set by reflection on the handler's runtime type, like manager above, so any
		// handler class with public fields of those names works here.
		handler.GetType().GetField("pos").SetValue(handler, pos);
		handler.predmetNames = names;
	}

	/// <summary>A step animation with that many steps of half a second (the first holds the start values).</summary>
	static void HalfSecondSteps(RotateMoveStepByStep animation, int length)
	{
		// Replaces the steps outright; unlike Steps(animation, count), existing steps are not
		// kept.
		animation.steps = new RotateMoveStepByStep.StepByStep[length];
		// Every step, including the first, moves the animation's own transform for 0.5 seconds.
		for (int i = 0; i < length; i++) animation.steps[i] = new RotateMoveStepByStep.StepByStep { tr = animation.transform, time = 0.5f };
	}

	/// <summary>A picture that is its own button: a touch on it calls the method (the game's ClickOnGUI).</summary>
	static void Button(GUITexture picture, MonoBehaviour target, string method)
	{
		// Each call adds a new ClickOnGUI to the picture's object. calculateAlpha is switched off
		// for the button.
		ClickOnGUI button = picture.gameObject.AddComponent<ClickOnGUI>();
		button.target = target;
		button.methodName = method;
		button.calculateAlpha = false;
	}

	/// <summary>
	/// Hidden-object levels HOG1–HOG12, HOG42, HOG43, HOG46, HOG49: the scene that opens the level (where it goes back
	/// to, SwitchToScene("HOGn") in that scene's manager), and per case (as many as the code activates with
	/// GSManager.SetHOGCaseActive) the item that the case hands back: with ww6's rune things, the items that no code
	/// hands out, placed so that a game played from ww0 has each before the step that takes it (../shared/ITEMS.md).
	/// </summary>
	static readonly Dictionary<string, (string back, string[] rewards)> hogLevels = new Dictionary<string, (string, string[])>
	{
		// The rewards' count sets the case count. The static constructor writes it to
		// "HOGnManager.cases", so HOG1's three rewards give HOG1Manager three cases.
		["HOG1"] = ("ww1", new[] { "P_B02Kamen", "P_B9Leika", "P_B11Kartina" }),
		["HOG2"] = ("ww16_2", new[] { "P_B22Steklorez", "P_B9Richag2" }),
		["HOG3"] = ("ww9", new[] { "P_B17Zont", "P_B18DragKamen", "P_B12Shtopor" }),
		["HOG4"] = ("ww7", new[] { "P_B2-2Mochalka", "P_B7Kusachka", "P_B16KamniChernie" }),
		["HOG5"] = ("ww5", new[] { "P_B14GaechKluch", "P_B40Lampada" }),
		["HOG6"] = ("ww4", new[] { "P_B17Lopata", "P_B16-2Verevka", "P_B12GolovaZmei" }),
		["HOG7"] = ("ww19", new[] { "P_B19Drova", "P_B39ChashaSlez" }),
		["HOG8"] = ("ww20", new[] { "P_B19Statuetki", "P_B27Obiektiv" }),
		["HOG9"] = ("ww24", new[] { "P_B29Arbalet", "P_B36Ploskogubci", "P_B24Ruchka" }),
		["HOG10"] = ("ww25", new[] { "P_B26Zvezda", "P_B26Molotochek", "P_B34Grabli" }),
		["HOG11"] = ("ww31", new[] { "P_B34Sekator", "P_B24Videomagnitofon" }),
		["HOG12"] = ("ww33", new[] { "P_B33Fonar", "P_B38Rukoyatka" }),
		["HOG42"] = ("ww42", new[] { "P_B41Otvertka" }),
		["HOG43"] = ("ww43", new[] { "P_B43Noj", "P_B48Molotok" }),
		["HOG46"] = ("ww46", new[] { "P_B44Noj", "P_B43Spiral" }),
		["HOG49"] = ("ww49", new[] { "P_B49Maslenka", "P_B46Moneta3" }),
	};

	/// <summary>
	/// Each case's special action, by level and case: the tool's collider, whose press calls the manager's method (the
	/// finger takes the tool), and the place where the tool goes, whose DragHandler hands the tool's name to the manager.
	/// </summary>
	static readonly Dictionary<string, (string tool, string method, string place)[]> hogActions = new Dictionary<string, (string, string, string)[]>
	{
		// For every level in hogLevels there are as many actions as rewards. HOGLevel's lookup by
		// case index therefore stays in range when the case array has the length the static
		// constructor gives.
		["HOG1"] = new[] { ("spichkiCollider", "ClickCase1Spichka", "spichkaDragHandler"), ("porovozCollider", "ClickCase2Porovoz", "porovozikDragHandler"),
			("plaskakubciCollider", "ClickPlaskakupci", "plaskakupciDragHandler") },
		["HOG2"] = new[] { ("kluchCollider", "ClickKluch", "kluchDragHandler"), ("atveorkaCollider", "ClickAtveorka", "atveorkaDragHandler") },
		["HOG3"] = new[] { ("molotokCollider", "ClickMolotok", "molotokDragHandler"), ("tryapkaCollider", "ClickTryapka", "tryapkaDragHandler"),
			("nojCollider", "ClickNoj", "nojDragHandler") },
		["HOG4"] = new[] { ("nojCollider", "ClickNoj", "nojDragHandler"), ("lampaCollider", "ClickLampa", "lampaDragHandler"),
			("venikCollider", "ClickVenik", "venikDragHandler") },
		["HOG5"] = new[] { ("najovkaCollider", "ClickNojovka", "najovkaDragHandler"), ("monetaCollider", "ClickMoneta", "monetaDragHandler") },
		["HOG6"] = new[] { ("stakanCollider", "ClickStakan", "stakanDragHandler"), ("kusachkaCollider", "ClickKusachka", "kusachkaDragHandler"),
			("britvaCollider", "ClickBritva", "britvaDragHandler") },
		["HOG7"] = new[] { ("maslenkaCollider", "ClickMaslenka", "maslenkaDragHandler"), ("britvaCollider", "ClickBritva", "britvaDragHandler") },
		["HOG8"] = new[] { ("sirCollider", "ClickSir", "sirDragHandler"), ("lomCollider", "ClickLom", "lomDragHandler") },
		["HOG9"] = new[] { ("sachekCollider", "ClickSachek", "sachekDragHandler"), ("konservniNojCollider", "ClickKonservniNoj", "konservniNojDragHandler"),
			("nasosCollider", "ClickNasos", "nasosDragHandler") },
		["HOG10"] = new[] { ("vilkaCollider", "ClickVilka", "vilkaDragHandler"), ("kluchCollider", "ClickKluch", "kluchDragHandler"),
			("yaicoCollider", "ClickYaico", "yaicoDragHandler") },
		["HOG11"] = new[] { ("vilkaCollider", "ClickVilka", "vilkaDragHandler"), ("miskaCollider", "ClickMiska", "miskaDragHandler") },
		["HOG12"] = new[] { ("shtoporCollider", "ClickShtopor", "shtoporDragHandler"), ("giraCollider", "ClickGira", "giraDragHandler") },
		["HOG42"] = new[] { ("moneyCollider", "ClickMoney", "moneyDragHandler") },
		["HOG43"] = new[] { ("magnitCollider", "ClickMagnit", "magnitDragHandler"), ("skochCollider", "ClickSkoch", "skochDragHandler") },
		["HOG46"] = new[] { ("karandashCollider", "ClickKarandash", "karandashDragHandler"),
			("taporGalavaCollider", "ClickTapor", "taporGalavaDragHandler") },
		["HOG49"] = new[] { ("orexakolCollider", "ClickOrexakol", "orexakolDragHandler"), ("coffeCollider", "ClickCoffe", "coffeDragHandler") },
	};

	/// <summary>
	/// Static field initializers run in text order before this body, so hogLevels, arrayLengths and
	/// setups already exist when it adds to them.
	/// </summary>
	static Levels()
	{
		foreach (var hog in hogLevels)
		{
			// "HOG3Manager.cases" becomes 3, the count of HOG3's rewards, so Make builds three
			// case entries for it.
			arrayLengths[hog.Key + "Manager.cases"] = hog.Value.rewards.Length;
			// From C# 5 on, the foreach variable is fresh on each pass, so each lambda keeps its
			// own level's back scene and rewards.
			setups[hog.Key + "Manager"] = go => HOGLevel(go.GetComponent<BaseHOGManager>(), hog.Value.back, hog.Value.rewards);
		}
	}

	/// <summary>
	/// A hidden-object level's scene: the picture fills the screen under the main camera (one unit a pixel), which
	/// carries HOGCameraGestures and the finger recognizer; the background takes missed clicks; each case's fifteen
	/// objects (a picture and a collider, named after the object's localization key) stand in a grid over the picture,
	/// and a click on a collider calls ClickObject with the object's number; each case's special action is joined (hogActions).
	/// </summary>
	static void HOGLevel(BaseHOGManager hog, string back, string[] rewards)
	{
		// The scene that the level returns to, taken from hogLevels, for example "ww9" for HOG3.
		hog.backName = back;
		Camera camera = Camera.main;
		camera.transform.position = new Vector3(512, 384, -10);
		// orthographicSize is half the view height. At 384, the camera centred at y = 384 shows y
		// from 0 to 768, one unit per pixel of a 768-pixel-high screen.
		camera.orthographicSize = 384;
		// The builder made hogCameraGestures as a separate object. It is removed so that the
		// component sits on the camera itself.
		UnityEngine.Object.DestroyImmediate(hog.hogCameraGestures.gameObject);
		hog.hogCameraGestures = camera.gameObject.AddComponent<HOGCameraGestures>();
		camera.gameObject.AddComponent<DragPinchRecognizer>();

		var background = new GameObject("background");
		background.transform.parent = hog.transform;
		background.transform.position = new Vector3(512, 384, 0);
		// The background's collider catches presses that hit no object, and ClickForward sends
		// them to ClickBackground.
		background.AddComponent<BoxCollider>();
		ClickForward miss = background.AddComponent<ClickForward>();
		miss.forwardGO = hog;
		miss.methodName = "ClickBackground";

		for (int c = 0; c < hog.cases.Length; c++)
		{
			BaseHOGManager.HOGCaseState state = hog.cases[c];
			// The case hands back its reward as both the item's name and its picture. HOG3's case
			// with index 1 gives "P_B18DragKamen".
			state.predmetName = state.predmetImageName = rewards[c];
			// The case roots are named case1, case2 and so on, counting from one while c counts
			// from zero.
			var caseRoot = new GameObject("case" + (c + 1));
			caseRoot.transform.parent = hog.transform;
			for (int j = 0; j < state.objects.Length; j++)
			{
				BaseHOGManager.HOGObjState obj = state.objects[j];
				// hog.id was set by SetId from the level name. HOG3's object 4 in case 0 gets the
				// key "hog3_case0_4".
				string key = "hog" + hog.id + "_case" + c + "_" + j;
				// Five columns 200 pixels apart and rows 220 pixels apart, with each case offset
				// 30 pixels diagonally. j = 7 in case 1 gives x = 112 + 400 + 30 = 542 and y = 150
				// + 220 + 30 = 400.
				var at = new Vector3(112 + 200 * (j % 5) + 30 * c, 150 + 220 * (j / 5) + 30 * c, 0);
				UnityEngine.Object.DestroyImmediate(obj.goReserved);
				// Cleared after the destroy, so the field no longer points at a destroyed object.
				obj.goReserved = null;
				obj.go.name = key + "_picture";
				obj.go.transform.parent = caseRoot.transform;
				obj.go.transform.position = at;
				// Scaled to 80×80 units, which is 80×80 pixels under the camera set above.
				obj.go.transform.localScale = new Vector3(80, 80, 1);
				obj.go.AddComponent<MeshRenderer>();
				obj.collider.name = key;
				obj.collider.transform.parent = caseRoot.transform;
				obj.collider.transform.position = at;
				obj.collider.AddComponent<BoxCollider>();
				ClickForwardReflection click = obj.collider.AddComponent<ClickForwardReflection>();
				click.target = hog;
				click.methodName = "ClickObject";
				// Object numbers passed to ClickObject start at 1: j = 0 sends 1.
				click.SetInt(j + 1, 0);
			}
			// the action brings the last of the eight objects listed at the start, listed red until then
			state.actionIndex = 7;
			// "HOG" + id gives "HOG3" whether SetId stored the number as an int or a string. A
			// level missing from hogActions throws here.
			var action = hogActions["HOG" + hog.id][c];
			var tool = (GameObject)hog.GetType().GetField(action.tool).GetValue(hog);
			var place = (GameObject)hog.GetType().GetField(action.place).GetValue(hog);
			// The tool is read from the manager's field named in hogActions. A press on it calls
			// the action's method with no numbers.
			Press(tool, hog, action.method);
			place.AddComponent<DragHandler>().forwardGO = hog;
			// inactive in the scene file: the code shows the active case's tool, and its place once the tool is taken
			tool.SetActive(false);
			// The tool and its place both start hidden, whichever case is active.
			place.SetActive(false);
		}
		// the actions' animations with as many steps as the code hangs step callbacks on
		if (hog is HOG6Manager hog6) Steps(hog6.kusachkaAnim, 4);
		// Pads the named animations of HOG6 and HOG10 to 4, 3 and 6 steps, keeping the steps they
		// already have.
		if (hog is HOG10Manager hog10) { Steps(hog10.vilkaAnim, 3); Steps(hog10.yaicoCeliAnim, 6); }
	}

	public static void Setup(string rootClass, GameObject go)
	{
		// A class without an entry gets no setup; the builder calls this for every script it adds
		// and for every root.
		if (setups.TryGetValue(rootClass, out Action<GameObject> setup)) setup(go);
	}
}
