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
		// ww21-ww35: drop targets of the windows and scenes
		["Scene21WindowKolba.flakonDragHandler"] = "DragHandler",
		["Scene21WindowSeif.molekuliDragHandler"] = "DragHandler",
		["Scene21WindowZerkalo.jitkostDragHandler"] = "DragHandler",
		["Scene21WindowZerkalo.stekloDragHandler"] = "DragHandler",
		["Scene22Manager.zerkaloDragHandler"] = "DragHandler",
		["Scene22WindowPolka.steklorezDragHandler"] = "DragHandler",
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
		// ww30-ww32: the angel that shows itself once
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
		// ww21-ww35: the hints a click on the demon picks from
		["Scene22Manager.demonHintsList"] = 1,
		["Scene24Manager.demonHintsList"] = 1,
		["Scene35Manager.demonHintsList"] = 1,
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
		// the inventory closes the gap of a used item in half a second (the code's 20 s would hold every scene that
		// waits for the inventory, as the windows do that close themselves after an item is used)
		["JacheikaContainer"] = go => go.GetComponent<JacheikaContainer>().jacheikaMoveHorTime = 0.5f,
		// ww30-ww32: the angel's glow starts by itself, shines a second and ends the angel; it is the prefab's own part,
		// which the builder leaves empty when the scene holds a RotateMoveStepByStep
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
			Lasts(angel.glow, 1);
		},
		// ww21-ww35: the drop targets hand the item to their window or scene
		["Scene21WindowKolba"] = DropTargets<Scene21WindowKolba>("flakonDragHandler"),
		["Scene21WindowSeif"] = DropTargets<Scene21WindowSeif>("molekuliDragHandler"),
		["Scene21WindowZerkalo"] = DropTargets<Scene21WindowZerkalo>("jitkostDragHandler", "stekloDragHandler"),
		["Scene22Manager"] = DropTargets<Scene22Manager>("zerkaloDragHandler"),
		["Scene22WindowPolka"] = DropTargets<Scene22WindowPolka>("steklorezDragHandler"),
		["Scene24WindowKlyuch"] = go =>
		{
			DropTargets<Scene24WindowKlyuch>("shlangDragHandler")(go);
			Lasts(go.GetComponent<Scene24WindowKlyuch>().shlang, 1);
		},
		["Scene24WindowMagnitafon"] = DropTargets<Scene24WindowMagnitafon>("magnitafonDragHandler", "kasetaDragHandler"),
		["Scene24WindowOkno"] = DropTargets<Scene24WindowOkno>("ruchkaDragHandler"),
		["Scene24WindowTumba"] = DropTargets<Scene24WindowTumba>("kluchDragHandler"),
		["Scene25Manager"] = DropTargets<Scene25Manager>("remenDragHandler"),
		["Scene26WindowDver"] = DropTargets<Scene26WindowDver>("kluchDragHandler"),
		["Scene26WindowOgnetushitel"] = go =>
		{
			DropTargets<Scene26WindowOgnetushitel>("molotokDragHandler", "nojDragHandler")(go);
			// the knife's place is behind the glass until the hammer breaks it
			go.GetComponent<Scene26WindowOgnetushitel>().nojDragHandler.SetActive(false);
			Steps(go.GetComponent<Scene26WindowOgnetushitel>().molotok, 5);
		},
		["Scene27Manager"] = DropTargets<Scene27Manager>("kasetObektivDragHandler", "sharDragHandler", "svechiDragHandler", "masloDragHandler", "ogonDraghandler"),
		["Scene28WindowAngel"] = go =>
		{
			DropTargets<Scene28WindowAngel>("arfaDragHandler")(go);
			Steps(go.GetComponent<Scene28WindowAngel>().svetAngela, 3);
		},
		["Scene29Manager"] = go =>
		{
			DropTargets<Scene29Manager>("toporDragHandler")(go);
			Steps(go.GetComponent<Scene29Manager>().topor, 7);
		},
		["Scene29WindowStol"] = DropTargets<Scene29WindowStol>("arbaletDragHandler", "kluchNaZamkeDragHandler"),
		["Scene31Manager"] = DropTargets<Scene31Manager>("lesnicaDragHandler"),
		["Scene32WindowStena"] = DropTargets<Scene32WindowStena>("molotokDragHandler"),
		["Scene33Manager"] = DropTargets<Scene33Manager>("mechDragHandler", "lampaDragHandler"),
		["Scene33WindowYashik"] = DropTargets<Scene33WindowYashik>("meshokDragHandler"),
		["Scene34Manager"] = DropTargets<Scene34Manager>("grablinDragHandler"),
		["Scene34WindowDver"] = go =>
		{
			DropTargets<Scene34WindowDver>("rightChashDragHandler", "leftVinoDragHandler", "rightVinoDragHandler", "angelSerdceDragHandler")(go);
			Lasts(go.GetComponent<Scene34WindowDver>().serdce, 1);
			Lasts(go.GetComponent<Scene34WindowDver>().angel, 1);
		},
		["Scene34WindowLesnica"] = go =>
		{
			DropTargets<Scene34WindowLesnica>("kusachkaDragHandler")(go);
			Steps(go.GetComponent<Scene34WindowLesnica>().kusachka, 7);
		},
		["Scene35WindowShkatulka"] = DropTargets<Scene35WindowShkatulka>("kuklaDragHandler"),
		["Scene35WindowSvechi"] = go =>
		{
			DropTargets<Scene35WindowSvechi>("svechiDragHandler", "ogniDragHandler", "butilkaDragHandler")(go);
			Lasts(go.GetComponent<Scene35WindowSvechi>().butilka, 1);
		},
		// the lift's fuse box: a drop target that no field names
		["Scene30WindowLift"] = go => NewDropTarget(go.GetComponent<Scene30WindowLift>(), "predohranitelDragHandler"),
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

	/// <summary>A drop target of the window that its code does not name, shown with the window's picture.</summary>
	static void NewDropTarget(SceneWindow window, string name)
	{
		var target = new GameObject(name);
		target.transform.parent = window.target;
		target.AddComponent<DragHandler>().forwardGO = window;
	}

	/// <summary>An animation that ends by closing its window takes its time (the builder's steps take none), so the
	/// inventory has closed the gap of the used item when the window asks to close.</summary>
	static void Lasts(RotateMoveStepByStep animation, float seconds)
	{
		foreach (RotateMoveStepByStep.StepByStep step in animation.steps) step.time = seconds / (animation.steps.Length - 1);
	}

	/// <summary>An animation with as many steps as the code hangs step callbacks on (the last index named + 1).</summary>
	static void Steps(RotateMoveStepByStep animation, int count)
	{
		var steps = new List<RotateMoveStepByStep.StepByStep>(animation.steps);
		while (steps.Count < count) steps.Add(new RotateMoveStepByStep.StepByStep());
		animation.steps = steps.ToArray();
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
