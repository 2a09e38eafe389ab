// Unity's part of running the game: starts the engine stand-in at a level, runs frames, and turns the typed
// commands (press, click, drag, type, wait, list) into what a player's finger and keyboard would do.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Player
{
	public const float FrameTime = 1f / 30f;

	/// <summary>Starts the game anew at the level: a fresh engine, with the level loader and prefabs of the table.</summary>
	public static void Start(string level = "MainMenu")
	{
		// The table's loaders are set before the level loads, and the level runs one frame before
		// returning.
		Engine.LevelLoader = LevelBuilder.Loader;
		Engine.PrefabLoader = LevelBuilder.Prefab;
		LevelBuilder.Forget();
		Engine.Reset();
		Engine.LoadLevel(level);
		Frames(FrameTime);
	}

	public static void Frames(float seconds)
	{
		// The 1e-4 slack stops float rounding from adding a frame: wait 1 runs 30 frames, not 31.
		// Any time under one frame, including zero or less, runs none.
		for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Engine.Frame(FrameTime);
	}

	/// <summary>The active object of that name, or of that path of names ('windowPol/karandashDragHandler', for objects of
	/// the same name); a window made from a prefab may be named without '(Clone)'.</summary>
	public static GameObject Find(string name)
	{
		string[] path = name.Split('/');
		// Exact names are tried first over all active objects, and only then names with "(Clone)".
		// An object named exactly always wins over a clone.
		return Engine.Alive().Where(g => g.activeInHierarchy).FirstOrDefault(g => Named(g.transform, path, ""))
			?? Engine.Alive().Where(g => g.activeInHierarchy).FirstOrDefault(g => Named(g.transform, path, "(Clone)"));
	}

	static bool Named(Transform t, string[] path, string clone)
	{
		// The path is matched from its last name up through the parents. It need not reach the
		// root, so 'a/b' finds a b under any a.
		for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
			if (t == null || (t.gameObject.name != path[i] && t.gameObject.name != path[i] + clone)) return false;
		return true;
	}

	static GameObject Need(string name)
	{
		GameObject go = Find(name);
		if (go == null) Debug.Log("no active object '" + name + "'");
		return go;
	}

	/// <summary>What only the store's billing plug-in and the offer wall call back: no button of the game calls it.</summary>
	static readonly string[] pluginCallbacks = { "PurchaseSucceeded", "PurchaseRestoredSucceded", "androidNotificationPurchaseSucceded",
		"androidNotificationPurchaseFailed", "androidNotificationRestoreSucceded", "androidNotificationRestoreFailed", "EarchSuccessed" };

	/// <summary>Why a finger cannot press it, or null.</summary>
	static string Refused(MonoBehaviour target, string method)
	{
		if (pluginCallbacks.Contains(method)) return method + " is called back only by the store or the offer wall";
		if (target is HUDManager hud && method == "ClickStrategyGuide" && !hud.strategyGuideBtn) return "the strategy guide button is gone";
		// the offered item's button is drawn only while the item is shown
		if (target is PredmetAdder adder && method == "PredmetMoveToJacheika" && (!adder.IsShow || adder.IsWorking)) return "no item is offered";
		return null;
	}

	/// <summary>A button: calls the method on the object's script, as ClickOnGUI or ClickForward would.</summary>
	public static void Press(string name, string method, string argument = null)
	{
		GameObject go = Need(name);
		if (go == null) return;
		MonoBehaviour target = go.GetComponents<MonoBehaviour>().FirstOrDefault(m => Engine.Method(m.GetType(), method) != null);
		if (target == null) { Debug.Log(name + " has no method " + method); return; }
		string refused = Refused(target, method);
		if (refused != null) { Debug.Log("press refused: " + refused); return; }
		ParameterInfo[] parameters = Engine.Method(target.GetType(), method).GetParameters();
		// Only the first parameter is filled, and an argument for a method with none is dropped.
		// Text that cannot convert throws, and numbers take a dot in the invariant culture.
		object[] args = argument == null || parameters.Length == 0 ? null
			: new[] { Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
		Engine.Call(target, method, args);
		Frames(FrameTime);
	}

	static Vector2 ScreenPoint(GameObject go)
	{
		if (go.guiTexture) return go.guiTexture.GetScreenRect().center;
		return Camera.main ? (Vector2)Camera.main.WorldToScreenPoint(go.transform.position) : Vector2.zero;
	}

	static Collider PutUnderPointer(GameObject go)
	{
		// An object without a collider gets a BoxCollider so the pointer can hit it. The added
		// collider stays on the object.
		Collider collider = go.collider ?? go.AddComponent<BoxCollider>();
		Physics.UnderPointer = collider;
		return collider;
	}

	/// <summary>A mouse press on the object's collider, then the release.</summary>
	public static void Click(string name)
	{
		GameObject go = Need(name);
		if (go == null) return;
		PutUnderPointer(go);
		Input.Pointer(ScreenPoint(go), TouchPhase.Began);
		go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		Frames(FrameTime);
		Input.Pointer(ScreenPoint(go), TouchPhase.Ended);
		Frames(FrameTime);
		Physics.UnderPointer = null;
	}

	/// <summary>The object, or the inventory cell that holds the item of that name.</summary>
	static GameObject Item(string item)
	{
		// An inventory cell holding the item wins over an object of that name.
		Jacheika cell = UnityEngine.Object.FindObjectsOfType(typeof(Jacheika)).Cast<Jacheika>().FirstOrDefault(j => j.predmetName == item);
		return cell != null ? cell.gameObject : Need(item);
	}

	/// <summary>The finger takes the inventory item (or presses the object, as a mouse press on its collider) and lets it
	/// go over the target object, or at the target's screen point 'x,y'.</summary>
	public static void Drag(string item, string target)
	{
		Match point = Regex.Match(target, @"^(-?\d+),(-?\d+)$");
		GameObject from = Item(item);
		if (from == null) return;
		Vector2 start = ScreenPoint(from);
		Input.Pointer(start, TouchPhase.Began);
		if (from.GetComponent<Jacheika>() == null)
		{
			PutUnderPointer(from);
			from.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		}
		Frames(FrameTime);
		// the target is looked for under the finger that holds the object: a hidden-object level's tool shows its place when taken
		GameObject to = point.Success ? null : Need(target);
		// If the target is not found, the end falls back to the start and the item is let go where
		// it was taken.
		Vector2 end = point.Success ? new Vector2(int.Parse(point.Groups[1].Value), int.Parse(point.Groups[2].Value)) : to != null ? ScreenPoint(to) : start;
		// Five moves, one frame each: from 0,0 to 100,50 the finger passes 20,10, then 40,20, and
		// on to the end.
		for (int i = 1; i <= 5; i++)
		{
			Input.Pointer(Vector2.Lerp(start, end, i / 5f), TouchPhase.Moved);
			Frames(FrameTime);
		}
		// The drop target is put under the pointer just before the release, so the release hits
		// it. A screen point leaves nothing under it.
		if (to != null) PutUnderPointer(to); else Physics.UnderPointer = null;
		Input.Pointer(end, TouchPhase.Ended);
		Frames(FrameTime);
		Physics.UnderPointer = null;
	}

	/// <summary>Two fingers on the middle of the screen move apart by that many pixels (together when negative), then lift.</summary>
	public static void Pinch(float pixels)
	{
		Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
		float gap = 100 + Math.Abs(pixels);
		for (int i = 0; i <= 6; i++)
		{
			// The gap starts at 100 + |pixels|, so negative pixels never cross the fingers. With
			// -60 they go from 160 apart to 100. Step 0 is Began and step 6 Ended, both at the
			// final gap.
			float half = (gap + pixels * Math.Min(i, 5) / 5f) / 2;
			Input.Pointers(i == 0 ? TouchPhase.Began : i == 6 ? TouchPhase.Ended : TouchPhase.Moved, centre - new Vector2(half, 0), centre + new Vector2(half, 0));
			Frames(FrameTime);
		}
	}

	public static void Type(string text)
	{
		TouchScreenKeyboard.Type(text);
		Frames(FrameTime);
	}

	/// <summary>The level's active objects, as a tree.</summary>
	public static string List()
	{
		var text = new System.Text.StringBuilder();
		foreach (GameObject go in Engine.Alive().Where(g => g.transform.parent == null && g.activeInHierarchy)) List(go.transform, 0, text);
		return text.ToString();
	}

	static void List(Transform t, int depth, System.Text.StringBuilder text)
	{
		// An inactive object is skipped with its whole subtree.
		if (!t.gameObject.activeSelf) return;
		text.Append(new string(' ', depth * 2)).Append(t.gameObject.name);
		if (t.gameObject.guiText) text.Append(" \"").Append(t.gameObject.guiText.text).Append('"');
		// an inventory cell shows the picture of the item it holds
		if (t.gameObject.GetComponent<Jacheika>() is Jacheika cell && !string.IsNullOrEmpty(cell.predmetName)) text.Append(" holds ").Append(cell.predmetName);
		if (t.gameObject.camera) text.Append(" at ").Append(t.position.x.ToString("0", CultureInfo.InvariantCulture)).Append(',').Append(t.position.y.ToString("0", CultureInfo.InvariantCulture))
			.Append(" size ").Append(t.gameObject.camera.orthographicSize.ToString("0.#", CultureInfo.InvariantCulture));
		text.Append('\n');
		foreach (Transform child in t) List(child, depth + 1, text);
	}

	/// <summary>Runs one command line; false for quit.</summary>
	public static bool Command(string line)
	{
		// The line is split into at most four words, so a press argument keeps its inner spaces.
		string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		switch (words[0])
		{
			case "press" when words.Length >= 3: Press(words[1], words[2], words.Length > 3 ? words[3] : null); break;
			case "click" when words.Length == 2: Click(words[1]); break;
			case "drag" when words.Length == 3: Drag(words[1], words[2]); break;
			// A number that does not parse throws out of Command.
			case "pinch" when words.Length == 2: Pinch(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			// The text is the trimmed line after its first five characters, "type ", so the spaces
			// inside it are kept.
			case "type": Type(line.Trim().Length > 5 ? line.Trim().Substring(5) : string.Empty); break;
			case "wait" when words.Length == 2: Frames(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			case "list": Console.Write(List()); break;
			case "quit": return false;
			default: Console.WriteLine("commands: press <object> <method> [argument] | click <object> | drag <item or object> <object or x,y> | pinch <pixels> | type <text> | wait <seconds> | list | quit"); break;
		}
		return true;
	}
}
