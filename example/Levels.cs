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
		// ww1-ww9
		["ww3"] = new[] { "VoronaAnimation", "Scene3Molniya" },
		["ww3_1"] = new[] { "SleziAngelaSpawner" },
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
		// ww1-ww9
		["Scene1WindowDoorSteklom.back"] = "DragHandler",
		["Scene1WindowDoorSteklom.kamen"] = "RotateMoveStepByStep",
		["Scene1WindowDoorSteklom.oskolki"] = "RotateMoveStepByStep",
		["Scene2Manager.doskaNaMeste"] = "RotateMoveStepByStep",
		["Scene2WindowDver.back"] = "DragHandler",
		["Scene2WindowKniga.back"] = "DragHandler",
		["Scene2WindowTetrad.back"] = "DragHandler",
		["Scene2WindowZerkalo.back"] = "DragHandler",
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
		// ww1-ww9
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
		// ww1-ww9
		["Scene1WindowDoorSteklom.oskolki"] = 2,
		["VoronaAnimation.frames"] = 4,
		["Scene3Molniya.molniya"] = 2,
		["BlikAnimate.bliki"] = 3,
		["Scene6Svechi.svechi"] = 5,
		["Scene7Manager.most"] = 7,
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
		// ww1-ww9
		// the inventory's cells close up in half a second after an item leaves (the windows close after a used item)
		["JacheikaContainer"] = go => go.GetComponent<JacheikaContainer>().jacheikaMoveHorTime = 0.5f,
		// an animation's step takes a second
		["RotateMoveStepByStep"] = go => { foreach (var step in go.GetComponent<RotateMoveStepByStep>().steps) step.time = 1f; },
		["Scene1WindowDoorSteklom"] = go => Back(go.GetComponent<Scene1WindowDoorSteklom>()),
		["Scene2WindowDver"] = go => Back(go.GetComponent<Scene2WindowDver>()),
		["Scene2WindowKniga"] = go => Back(go.GetComponent<Scene2WindowKniga>()),
		["Scene2WindowTetrad"] = go => Back(go.GetComponent<Scene2WindowTetrad>()),
		["Scene2WindowZerkalo"] = go => Back(go.GetComponent<Scene2WindowZerkalo>()),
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
		// the things on the runes appear with their rune
		["Scene6Manager"] = go =>
		{
			Scene6Manager scene = go.GetComponent<Scene6Manager>();
			foreach (GameObject thing in scene.objectsOnRunaIn.Concat(scene.objectsOnRunaOut)) thing.SetActive(false);
		},
		["Scene6WindowKniga"] = go => Back(go.GetComponent<Scene6WindowKniga>()),
		// the runes are dropped on the wall of runes; a rune's way in has four steps, the fourth shows it in place
		["Scene6_1Manager"] = go =>
		{
			Scene6_1Manager scene = go.GetComponent<Scene6_1Manager>();
			var wall = new GameObject("runaDragHandler");
			wall.transform.parent = go.transform;
			wall.AddComponent<DragHandler>().forwardGO = scene;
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
			tear.parent = null;
			Engine.MakeAsset(tear.gameObject);
		},
		// the crow on the roof changes its picture now and then
		["VoronaAnimation"] = go => go.GetComponent<VoronaAnimation>().autoStart = true,
		// the angel's own glow (a prefab's script of a class that the scene holds is left empty) plays as it comes
		["Angel"] = go =>
		{
			var glow = new GameObject("glow");
			glow.transform.parent = go.transform;
			RotateMoveStepByStep animation = go.GetComponent<Angel>().glow = glow.AddComponent<RotateMoveStepByStep>();
			animation.target = glow.transform;
			animation.steps = Steps(2);
			animation.autoStart = true;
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

	/// <summary>An animation's steps (the first holds the start values), a second each.</summary>
	static RotateMoveStepByStep.StepByStep[] Steps(int count)
	{
		return Enumerable.Range(0, count).Select(i => new RotateMoveStepByStep.StepByStep { time = 1f }).ToArray();
	}

	/// <summary>A window's back is a part of the window (shown with it) that takes the items dropped on the window.</summary>
	static void Back(SceneWindow window)
	{
		window.back.transform.parent = window.target;
		Forward(window.back, window);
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
