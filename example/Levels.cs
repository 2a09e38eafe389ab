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
		// ww0's door-key window: the syringe that pushes the key out and the key that opens the door (issue 5's hint walk)
		["Scene0WindowDoorKey.syringeOriginal"] = "RotateMoveStepByStep",
		["Scene0WindowDoorKey.syringeShadow"] = "RotateMoveStepByStep",
		["Scene0WindowDoorKey.key"] = "FadeListImgs",
		// ww1-ww9
		["Scene1WindowDoorSteklom.back"] = "DragHandler",
		["Scene1WindowDoorSteklom.kamen"] = "RotateMoveStepByStep",
		["Scene1WindowDoorSteklom.oskolki"] = "RotateMoveStepByStep",
		["Scene2WindowDver.back"] = "DragHandler",
		["Scene2WindowKniga.back"] = "DragHandler",
		["Scene2WindowTetrad.back"] = "DragHandler",
		["Scene2WindowZerkalo.back"] = "DragHandler",
		["Scene2Manager.doskaNaMeste"] = "RotateMoveStepByStep",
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
		// hints (issue 5): the hint's sparkle is a particle prefab
		["HintManagerScene0.hintShowerScenePrf"] = "ParticleSystem",
		["HintManagerScene0.hintShowerOverPrf"] = "ParticleSystem",
		// ww1-ww9
		// ww10-ww20 with ww16_2
		["Angel/Angel"] = "Angel",
	};

	public static Type PrefabClass(string path)
	{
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
		// hints (issue 5): the points where a level's hint shows, named in setups
		["HintManagerScene0.sceneHintPoints"] = 12,
		// ww1-ww9
		["Scene1WindowDoorSteklom.oskolki"] = 2,
		// ww10-ww20 with ww16_2
		["Scene10WindowChasi.tapHints"] = 3,
		["Scene14WindowReshotka.reshotkaDragHandler"] = 4,
		["Scene14WindowReshotka.bolti"] = 4,
		["Scene14WindowReshotka.kluchAnim"] = 4,
		["Scene14WindowManiken.razrezi"] = 3,
		// ww21-ww35: the hints a click on the demon picks from
		["Scene22Manager.demonHintsList"] = 1,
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
		// hints (issue 5): the points of the level named after its steps, windows to open and exits
		["HintManagerScene0"] = go => HintPoints(go, "TakePoster", "ClickDoor", "OpenUnderDoorWindow", "OpenDoorKeyWindow", "ShpricWindow",
			"PutPosterUnderDoor", "MoveKeyPoster", "TakeKey", "PutShpric", "OpenDoor", "Shpric", "ww1"),
		// ww1-ww9
		// an animation's step takes a second
		// the inventory's cells close up in half a second after an item leaves (the windows close after a used item)
		["JacheikaContainer"] = go => go.GetComponent<JacheikaContainer>().jacheikaMoveHorTime = 0.5f,
		["RotateMoveStepByStep"] = go => { foreach (var step in go.GetComponent<RotateMoveStepByStep>().steps) step.time = 1f; },
		["Scene1WindowDoorSteklom"] = go => Back(go.GetComponent<Scene1WindowDoorSteklom>()),
		["Scene2WindowDver"] = go => Back(go.GetComponent<Scene2WindowDver>()),
		["Scene2WindowKniga"] = go => Back(go.GetComponent<Scene2WindowKniga>()),
		["Scene2WindowTetrad"] = go => Back(go.GetComponent<Scene2WindowTetrad>()),
		["Scene2WindowZerkalo"] = go => Back(go.GetComponent<Scene2WindowZerkalo>()),
		// the angel's own glow (a prefab's script of a class that the scene holds is left empty) plays as it comes
		["Angel"] = go =>
		{
			var glow = new GameObject("glow");
			glow.transform.parent = go.transform;
			RotateMoveStepByStep animation = go.GetComponent<Angel>().glow = glow.AddComponent<RotateMoveStepByStep>();
			animation.target = glow.transform;
			animation.steps = new[] { new RotateMoveStepByStep.StepByStep(), new RotateMoveStepByStep.StepByStep { time = 1f } };
			animation.autoStart = true;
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
			tort.sprichAnim.steps = new[] { new RotateMoveStepByStep.StepByStep(), new RotateMoveStepByStep.StepByStep(), new RotateMoveStepByStep.StepByStep() };
		},
		["Scene13WindowKamen"] = go => Forward(go.GetComponent<Scene13WindowKamen>().ognetushitelDragHandler, go.GetComponent<Scene13WindowKamen>()),
		["Scene13WindowStatuetka"] = go => Forward(go.GetComponent<Scene13WindowStatuetka>().amuletDragHandler, go.GetComponent<Scene13WindowStatuetka>()),
		// the scalpel cuts three seams, at its steps 3, 4 and 5
		["Scene14WindowManiken"] = go =>
		{
			Scene14WindowManiken maniken = go.GetComponent<Scene14WindowManiken>();
			Forward(maniken.skalpelDragHandler, maniken);
			maniken.skalpel.steps = Enumerable.Range(0, 6).Select(i => new RotateMoveStepByStep.StepByStep()).ToArray();
		},
		["Scene14WindowReshotka"] = go =>
		{
			Scene14WindowReshotka reshotka = go.GetComponent<Scene14WindowReshotka>();
			foreach (GameObject target in reshotka.reshotkaDragHandler) Forward(target, reshotka);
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
				angel.glow.steps = new[] { new RotateMoveStepByStep.StepByStep(), new RotateMoveStepByStep.StepByStep() };
			}
			angel.glow.autoStart = true;
		},
		// ww21-ww35: the drop targets hand the item to their window or scene
		["Scene21WindowKolba"] = DropTargets<Scene21WindowKolba>("flakonDragHandler"),
		["Scene21WindowSeif"] = DropTargets<Scene21WindowSeif>("molekuliDragHandler"),
		["Scene21WindowZerkalo"] = DropTargets<Scene21WindowZerkalo>("jitkostDragHandler", "stekloDragHandler"),
		["Scene22Manager"] = DropTargets<Scene22Manager>("zerkaloDragHandler"),
		["Scene22WindowPolka"] = DropTargets<Scene22WindowPolka>("steklorezDragHandler"),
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

	/// <summary>Names the hint manager's points of the level, one place apart.</summary>
	static void HintPoints(GameObject go, params string[] names)
	{
		HintManager hintManager = go.GetComponent<HintManager>();
		for (int i = 0; i < names.Length; i++)
		{
			hintManager.sceneHintPoints[i].name = hintManager.sceneHintPoints[i].gameObject.name = names[i];
			hintManager.sceneHintPoints[i].position = new Vector3(i - names.Length / 2, 0f, 0f);
		}
	/// <summary>A window's back is a part of the window (shown with it) that takes the items dropped on the window.</summary>
	static void Back(SceneWindow window)
	{
		window.back.transform.parent = window.target;
		Forward(window.back, window);
	/// <summary>The drop targets held in the fields of the window or scene T hand the item to it.</summary>
	static Action<GameObject> DropTargets<T>(params string[] fields) where T : MonoBehaviour
	{
		return go =>
		{
			T to = go.GetComponent<T>();
			foreach (string field in fields)
			{
				object target = typeof(T).GetField(field).GetValue(to);
				Forward(target as GameObject ?? ((Component)target).gameObject, to);
			}
		};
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
