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
		// hidden-object levels: HOG2's doll that blinks
		["HOG2"] = new[] { "HOG2KuklaGlaz" },
	};

	/// <summary>The level's HUD and hint manager by the game's naming, then the table's scene components.</summary>
	public static IEnumerable<Type> ExtraRoots(string level)
	{
		var names = new List<string>();
		Match ww = Regex.Match(level, @"^ww(\d+(_\d+)?)$");
		if (ww.Success) names.AddRange(new[] { "HUDManager", "HintManagerScene" + ww.Groups[1].Value });
		if (level.StartsWith("HOG")) names.AddRange(new[] { "HUDManager", "HintManagerHOG", "Shtraf", "HOGTextContainer" });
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
		// hidden-object levels
		["HOGTextContainer.findLeftBorder"] = "GUITexture",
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
		// hidden-object levels: the letters of a found object's name that fly to it
		["HOGTextContainer.textAnimatorPref"] = "CharactersAnimateToTarget",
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

	/// <summary>A picture that is its own button: a touch on it calls the method (the game's ClickOnGUI).</summary>
	static void Button(GUITexture picture, MonoBehaviour target, string method)
	{
		ClickOnGUI button = picture.gameObject.AddComponent<ClickOnGUI>();
		button.target = target;
		button.methodName = method;
		button.calculateAlpha = false;
	}

	/// <summary>
	/// Hidden-object levels HOG1–HOG12, HOG42, HOG43, HOG46, HOG49: the scene that opens the level (where it goes back
	/// to, SwitchToScene("HOGn") in that scene's manager), and per case (as many as the code activates with
	/// GSManager.SetHOGCaseActive) the item that the case hands back. An item that the opening scene or the scene that
	/// activates the case uses and that no code hands out; where none is left there, the nearest such item.
	/// </summary>
	static readonly Dictionary<string, (string back, string[] rewards)> hogLevels = new Dictionary<string, (string, string[])>
	{
		["HOG1"] = ("ww1", new[] { "P_B02Kamen", "P_B39ChashaSlez", "P_B11Kartina" }),
		["HOG2"] = ("ww16_2", new[] { "P_B22Steklorez", "P_B17Zont" }),
		["HOG3"] = ("ww9", new[] { "P_B9Kanestra", "P_B9Richag2", "P_B9Leika" }),
		["HOG4"] = ("ww7", new[] { "P_B7Kusachka", "P_B12Shtopor", "P_B18DragKamen" }),
		["HOG5"] = ("ww5", new[] { "P_B14GaechKluch", "P_B40Lampada" }),
		["HOG6"] = ("ww4", new[] { "P_B17Lopata", "P_B12GolovaZmei", "P_B18Moneta" }),
		["HOG7"] = ("ww19", new[] { "P_B19Drova", "P_B19Kotelok" }),
		["HOG8"] = ("ww20", new[] { "P_B19Statuetki", "P_B16KamniBelie" }),
		["HOG9"] = ("ww24", new[] { "P_B16KamniChernie", "P_B36Ploskogubci", "P_B24Ruchka" }),
		["HOG10"] = ("ww25", new[] { "P_B24Videomagnitofon", "P_B26Molotochek", "P_B35Maslo" }),
		["HOG11"] = ("ww31", new[] { "P_B26Noj", "P_B29Topor" }),
		["HOG12"] = ("ww33", new[] { "P_B36Zvezda2", "P_B33Fonar" }),
		["HOG42"] = ("ww42", new[] { "P_B44Noj" }),
		["HOG43"] = ("ww43", new[] { "P_B43Noj", "P_B43Spiral" }),
		["HOG46"] = ("ww46", new[] { "P_B46Moneta3", "P_B38Rukoyatka" }),
		["HOG49"] = ("ww49", new[] { "P_B48Molotok", "P_B49Maslenka" }),
	};

	static Levels()
	{
		foreach (var hog in hogLevels)
		{
			arrayLengths[hog.Key + "Manager.cases"] = hog.Value.rewards.Length;
			setups[hog.Key + "Manager"] = go => HOGLevel(go.GetComponent<BaseHOGManager>(), hog.Value.back, hog.Value.rewards);
		}
	}

	/// <summary>
	/// A hidden-object level's scene: the picture fills the screen under the main camera (one unit a pixel), which
	/// carries HOGCameraGestures and the finger recognizer; the background takes missed clicks; each case's fifteen
	/// objects (a picture and a collider, named after the object's localization key) stand in a grid over the picture,
	/// and a click on a collider calls ClickObject with the object's number.
	/// </summary>
	static void HOGLevel(BaseHOGManager hog, string back, string[] rewards)
	{
		hog.backName = back;
		Camera camera = Camera.main;
		camera.transform.position = new Vector3(512, 384, -10);
		camera.orthographicSize = 384;
		UnityEngine.Object.DestroyImmediate(hog.hogCameraGestures.gameObject);
		hog.hogCameraGestures = camera.gameObject.AddComponent<HOGCameraGestures>();
		camera.gameObject.AddComponent<DragPinchRecognizer>();

		var background = new GameObject("background");
		background.transform.parent = hog.transform;
		background.transform.position = new Vector3(512, 384, 0);
		background.AddComponent<BoxCollider>();
		ClickForward miss = background.AddComponent<ClickForward>();
		miss.forwardGO = hog;
		miss.methodName = "ClickBackground";

		for (int c = 0; c < hog.cases.Length; c++)
		{
			BaseHOGManager.HOGCaseState state = hog.cases[c];
			state.predmetName = state.predmetImageName = rewards[c];
			var caseRoot = new GameObject("case" + (c + 1));
			caseRoot.transform.parent = hog.transform;
			for (int j = 0; j < state.objects.Length; j++)
			{
				BaseHOGManager.HOGObjState obj = state.objects[j];
				string key = "hog" + hog.id + "_case" + c + "_" + j;
				var at = new Vector3(112 + 200 * (j % 5) + 30 * c, 150 + 220 * (j / 5) + 30 * c, 0);
				UnityEngine.Object.DestroyImmediate(obj.goReserved);
				obj.goReserved = null;
				obj.go.name = key + "_picture";
				obj.go.transform.parent = caseRoot.transform;
				obj.go.transform.position = at;
				obj.go.transform.localScale = new Vector3(80, 80, 1);
				obj.go.AddComponent<MeshRenderer>();
				obj.collider.name = key;
				obj.collider.transform.parent = caseRoot.transform;
				obj.collider.transform.position = at;
				obj.collider.AddComponent<BoxCollider>();
				ClickForwardReflection click = obj.collider.AddComponent<ClickForwardReflection>();
				click.target = hog;
				click.methodName = "ClickObject";
				click.SetInt(j + 1, 0);
			}
		}
	}

	public static void Setup(string rootClass, GameObject go)
	{
		if (setups.TryGetValue(rootClass, out Action<GameObject> setup)) setup(go);
	}
}
