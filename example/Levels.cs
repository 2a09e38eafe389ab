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
		// ww36–ww50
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
		// ww36–ww50
		["Scene36Manager.demonHintsList"] = 1,
		["Scene36WindowPredaxranitel.bolti"] = 4,
		["Scene36WindowPredaxranitel.atvyorkaAnim"] = 4,
		["Scene37Manager.demonHintsList"] = 1,
		["Scene45WindowTainik.cifri0"] = 10,
		["Scene45WindowTainik.cifri1"] = 10,
		["Scene45WindowTainik.cifri2"] = 10,
		["Scene45WindowTainik.cifri3"] = 10,
		["Scene46WindowPalci.palec"] = 5,
		["Scene50Manager.ropes"] = 2,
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
		// a step of a step animation takes half a second (the scene files give each step its time)
		["RotateMoveStepByStep"] = go => Steps(go.GetComponent<RotateMoveStepByStep>(), go.GetComponent<RotateMoveStepByStep>().steps.Length),
		// the HUD's inventory closes the gap of a used item in half a second (the class's own 20 s would block the scene
		// after every used item, so that a window that closes itself after an item's animation is refused)
		["JacheikaContainer"] = go => go.GetComponent<JacheikaContainer>().jacheikaMoveHorTime = 0.5f,
		// ww36–ww50: windows whose drop targets hand the item to them, step animations with their steps
		["Scene36WindowAngelochek"] = go =>
		{
			Forward(go, "plaskakupciDraghandler");
			Steps(go.GetComponent<Scene36WindowAngelochek>().plaskakupci1, 4);
			Steps(go.GetComponent<Scene36WindowAngelochek>().plaskakupci2, 7);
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
			Place(window.rightKamenDragHandler, window, 1, "P_B38Kristal1", "P_B38Kristal2");
			Steps(window.rotates, 4);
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
			for (int i = 0; i < screws.Length; i++) Place(screws[i], window, i + 1, "P_B41Otvertka", "", "", "", "", "");
		},
		["Scene42WindowDoska"] = go => Forward(go, "listokDragHandler", "karandashDragHandler"),
		["Scene42WindowDver"] = go => Forward(go, "buttonDragHandler"),
		["Scene42WindowPol"] = go =>
		{
			Forward(go, "karandashDragHandler");
			Steps(go.GetComponent<Scene42WindowPol>().pincet1, 3);
		},
		["Scene43WindowElement"] = go =>
		{
			Forward(go, "nojDragHandler");
			Steps(go.GetComponent<Scene43WindowElement>().nojAnim, 5);
		},
		["Scene44Manager"] = go =>
		{
			Forward(go, "palkaDragHandler");
			Steps(go.GetComponent<Scene44Manager>().palkaAnim, 4);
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
			Steps(go.GetComponent<Scene47WindowShpric>().shpric, 3);
		},
		["Scene48WindowRagatka"] = go => Forward(go, "ragatkaDragHandler", "jgutDragHandler", "kamenDragHandler"),
		["Scene48WindowSapog"] = go => Forward(go, "mechDragHandler", "katushkaDragHandler"),
		["Scene48WindowZamok"] = go => Forward(go, "azotDragHandler", "molotokDragHandler"),
		["Scene49WindowLuk"] = go => Forward(go, "maslenicaDragHandler"),
		["Scene50WindowRichag"] = go => Forward(go, "richagDragHandler"),
		// the angel that flies through ww39: its own glow starts by itself, and the angel goes when it ends
		["Angel"] = go =>
		{
			var glow = new GameObject("glow");
			glow.transform.parent = go.transform;
			Angel angel = go.GetComponent<Angel>();
			angel.glow = glow.AddComponent<RotateMoveStepByStep>();
			angel.glow.target = glow.transform;
			Steps(angel.glow, 2);
			angel.glow.autoStart = true;
		},
	};

	/// <summary>A drop target that hands the dragged item to the window or scene.</summary>
	static void Forward(GameObject target, MonoBehaviour to)
	{
		target.GetComponent<DragHandler>().forwardGO = to;
	}

	/// <summary>The window's drop targets (its GameObject fields of those names) hand the dragged item to it.</summary>
	static void Forward(GameObject window, params string[] targets)
	{
		MonoBehaviour script = window.GetComponents<MonoBehaviour>().First(m => m is SceneWindow || m is BaseSceneManager);
		foreach (string target in targets) Forward((GameObject)script.GetType().GetField(target).GetValue(script), script);
	}

	/// <summary>A drop place whose handler hands the item to its window by place (ww38's stones, ww41's screws).</summary>
	static void Place(GameObject target, SceneWindow window, int pos, params string[] names)
	{
		DragHandler handler = target.GetComponent<DragHandler>();
		System.Reflection.FieldInfo manager = handler.GetType().GetField("manager");
		// the builder made the field's window anew inside the place: the place belongs to the window that holds it
		if (manager.GetValue(handler) is Component made) UnityEngine.Object.DestroyImmediate(made.gameObject);
		manager.SetValue(handler, window);
		handler.GetType().GetField("pos").SetValue(handler, pos);
		handler.predmetNames = names;
	}

	/// <summary>A step animation with that many steps of half a second (the first holds the start values).</summary>
	static void Steps(RotateMoveStepByStep animation, int length)
	{
		animation.steps = new RotateMoveStepByStep.StepByStep[length];
		for (int i = 0; i < length; i++) animation.steps[i] = new RotateMoveStepByStep.StepByStep { tr = animation.transform, time = 0.5f };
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
