// The one table of what a level or prefab needs beyond the game's naming and the plain filling of references:
// a prefab's root class, an array's length, a value that a scene file would hold.
using System;
using System.Collections.Generic;
using System.Linq;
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
		// ww10-ww20 with ww16_2
		["Angel/Angel"] = "Angel",
	};

	public static Type PrefabClass(string path)
	{
		return prefabs.TryGetValue(path, out string name) ? LevelBuilder.GameType(name) : null;
	}

	static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int>
	{
		["RotateMoveStepByStep.steps"] = 2,
		["ChangePlayerWindow.currentUserLines"] = 10,
		["ChangePlayerWindow.userNames"] = 10,
		["ConceptArt.imagesBigNames"] = 13,
		["Wallpapers.imagesBigNames"] = 9,
		// ww10-ww20 with ww16_2
		["Scene10WindowChasi.tapHints"] = 3,
		["Scene14WindowReshotka.reshotkaDragHandler"] = 4,
		["Scene14WindowReshotka.bolti"] = 4,
		["Scene14WindowReshotka.kluchAnim"] = 4,
		["Scene14WindowManiken.razrezi"] = 3,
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
		["Scene0WindowUnderDoor"] = go => Forward(go.GetComponent<Scene0WindowUnderDoor>().posterDragHandler, go.GetComponent<Scene0WindowUnderDoor>()),
		["Scene0WindowDoorKey"] = go => Forward(go.GetComponent<Scene0WindowDoorKey>().back, go.GetComponent<Scene0WindowDoorKey>()),
		// ww10-ww20 with ww16_2: drop targets, and the texts of the clock's board (the three times that it takes)
		["Scene10WindowStul"] = go => Forward(go.GetComponent<Scene10WindowStul>().cepDragHandler, go.GetComponent<Scene10WindowStul>()),
		["Scene10WindowChasi"] = go =>
		{
			Scene10WindowChasi chasi = go.GetComponent<Scene10WindowChasi>();
			Forward(chasi.strelkaDragHandler, chasi);
			chasi.tapHints = new[] { "scene10_clock9_10", "scene10_clock1_2", "scene10_clock5_6" };
		},
		["Scene11Manager"] = go => Forward(go.GetComponent<Scene11Manager>().skalpelDragHandler, go.GetComponent<Scene11Manager>()),
		["Scene11WindowPodval"] = go => Forward(go.GetComponent<Scene11WindowPodval>().mask1DragHandler, go.GetComponent<Scene11WindowPodval>()),
		// the syringe's animation has a third step, where the plunger goes down
		["Scene12WindowTort"] = go =>
		{
			Scene12WindowTort tort = go.GetComponent<Scene12WindowTort>();
			Forward(tort.sprichDragHandler, tort);
			tort.sprichAnim.steps = Steps(3);
		},
		["Scene13WindowKamen"] = go => Forward(go.GetComponent<Scene13WindowKamen>().ognetushitelDragHandler, go.GetComponent<Scene13WindowKamen>()),
		["Scene13WindowStatuetka"] = go => Forward(go.GetComponent<Scene13WindowStatuetka>().amuletDragHandler, go.GetComponent<Scene13WindowStatuetka>()),
		// the scalpel cuts three seams, at its steps 3, 4 and 5
		["Scene14WindowManiken"] = go =>
		{
			Scene14WindowManiken maniken = go.GetComponent<Scene14WindowManiken>();
			Forward(maniken.skalpelDragHandler, maniken);
			maniken.skalpel.steps = Steps(6);
		},
		["Scene14WindowReshotka"] = go =>
		{
			Scene14WindowReshotka reshotka = go.GetComponent<Scene14WindowReshotka>();
			foreach (GameObject target in reshotka.reshotkaDragHandler) Forward(target, reshotka);
		},
		// the demon and the fridge's closed door take items; the demon's hints (the scene file's keys are not known)
		["Scene15Manager"] = go =>
		{
			Scene15Manager scene = go.GetComponent<Scene15Manager>();
			Forward(scene.demonDragHandler, scene);
			scene.dverXaladilnikaZakrit.gameObject.AddComponent<DragHandler>().forwardGO = scene;
			scene.demonHintslist = new[] { "scene15_demon1", "scene15_demon2", "scene15_demon3" };
		},
		// the well takes the rope
		["Scene16_2Manager"] = go =>
		{
			var well = new GameObject("kalodecDragHandler");
			well.transform.parent = go.transform;
			well.AddComponent<DragHandler>().forwardGO = go.GetComponent<Scene16_2Manager>();
		},
		// the spade digs in fourteen steps, the sand goes at the last; the umbrella pulls the lever at its fourth step
		["Scene17Manager"] = go =>
		{
			Scene17Manager scene = go.GetComponent<Scene17Manager>();
			Forward(scene.lopataDragHandler, scene);
			scene.lopata.steps = Steps(14);
		},
		["Scene17WindowReshotka"] = go =>
		{
			Scene17WindowReshotka reshotka = go.GetComponent<Scene17WindowReshotka>();
			Forward(reshotka.zontDragHandler, reshotka);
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
		// the angel that shows itself once: its glow runs by itself and ends it
		["Angel"] = go =>
		{
			Angel angel = go.GetComponent<Angel>();
			if (angel.glow == null)
			{
				var glow = new GameObject("glow");
				glow.transform.parent = go.transform;
				angel.glow = glow.AddComponent<RotateMoveStepByStep>();
				angel.glow.target = glow.transform;
				angel.glow.steps = Steps(2);
			}
			angel.glow.autoStart = true;
		},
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

	/// <summary>The steps of a RotateMoveStepByStep whose code calls back at a later step.</summary>
	static RotateMoveStepByStep.StepByStep[] Steps(int count)
	{
		return Enumerable.Range(0, count).Select(i => new RotateMoveStepByStep.StepByStep()).ToArray();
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
