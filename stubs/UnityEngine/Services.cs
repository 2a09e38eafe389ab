// Stand-in for the Unity engine (UnityEngine): Time, Input, Screen, PlayerPrefs (kept in a file), Application,
// Resources, Debug, Physics, TouchScreenKeyboard, the immediate-mode GUI (draws nothing) and the attributes.
// Input, the pointer's collider and typed text are fed by the example program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's engine services for a program driven from outside: time advances through
	/// internal calls, and input is fed by the example, with EndFrame clearing the one-frame key
	/// and click flags and turning touches stationary. Raycasts, the on-screen keyboard and
	/// Resources answer from what the example supplies, and PlayerPrefs rewrites a text file on
	/// each change.
	/// </summary>
	public static class Time
	{
		static float levelStart;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
		internal static void Advance(float dt) { deltaTime = dt; time += dt; }
		internal static void LevelLoaded() { levelStart = time; }
		internal static void Reset() { time = deltaTime = levelStart = 0; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 in this stub, where Unity reports the real screen size.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None, F4 = 285 }

	public static class Input
	{
		static bool down, up;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static Touch[] fingers = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Only button 0 ever reports a press or release, whereas Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static Touch[] touches { get { return (Touch[])fingers.Clone(); } }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>The example's finger: Began presses, Moved drags, Ended lifts, for the next frame.</summary>
		public static void Pointer(Vector2 position, TouchPhase phase) { Pointers(phase, position); }

		/// <summary>The example's fingers (two for a pinch), all in the same phase; the first one is the mouse.</summary>
		public static void Pointers(TouchPhase phase, params Vector2[] positions)
		{
			mousePosition = positions[0];
			down = phase == TouchPhase.Began;
			up = phase == TouchPhase.Ended;
			fingers = new Touch[positions.Length];
			for (int i = 0; i < positions.Length; i++) fingers[i] = new Touch { fingerId = i, position = positions[i], phase = phase };
		}

		public static void Key(KeyCode key) { keysDown.Add(key); }

		internal static void EndFrame()
		{
			keysDown.Clear();
			down = false;
			if (up) { up = false; fingers = new Touch[0]; }
			else for (int i = 0; i < fingers.Length; i++) fingers[i].phase = TouchPhase.Stationary;
		}

		internal static void Reset() { down = up = false; fingers = new Touch[0]; keysDown.Clear(); mousePosition = Vector3.zero; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		internal Vector3 screenPoint;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; screenPoint = Vector3.zero; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>The collider that the example has put under the pointer.</summary>
		public static Collider UnderPointer;

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			RaycastHit[] hits = RaycastAll(ray, distance);
			hit = hits.FirstOrDefault();
			return hits.Length > 0;
		}

		/// <summary>
		/// Ignores the ray and the distance and hits only the collider set in UnderPointer, at its
		/// transform's position, where Unity casts the ray through the scene's colliders.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity)
		{
			Collider c = UnderPointer;
			if (!c || !c.enabled || !c.gameObject.activeInHierarchy) return new RaycastHit[0];
			return new[] { new RaycastHit { collider = c, point = c.transform.position } };
		}
	}

	public enum TouchScreenKeyboardType { Default, NamePhonePad }

	/// <summary>The device's on-screen keyboard; the example's 'type' command fills the open one.</summary>
	public class TouchScreenKeyboard
	{
		static TouchScreenKeyboard current;
		public static bool hideInput;
		public string text = string.Empty;
		public bool done;
		public bool active = true;

		public static bool visible { get { return current != null && current.active && !current.done; } }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type)
		{
			return current = new TouchScreenKeyboard { text = text ?? string.Empty };
		}

		public static void Type(string text)
		{
			if (current == null || !current.active) { Debug.Log("no keyboard is open"); return; }
			current.text = text;
			current.done = true;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Reload()
		{
			values = new Dictionary<string, string>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}

		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "\t" + kv.Value));
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); Save(); }
		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); Save(); }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); Save(); }

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}
	}

	public static class Application
	{
		/// <summary>From the environment variable GAME_DATA_PATH, so that each test and try has a folder of its own.</summary>
		public static string persistentDataPath
		{
			get { return Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "save"); }
		}

		/// <summary>
		/// Always false here, whereas Unity gives true inside its editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get { return Engine.LoadedLevel; } }
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		/// <summary>
		/// Only logs the address, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Resources
	{
		/// <summary>Where the game's Resources files (text data) are copied by the build.</summary>
		static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>The example's prefab for the path, a text file of the game's Resources, else a blank placeholder asset named after the path.</summary>
		public static Object Load(string path) { return Load(path, null); }

		public static Object Load(string path, Type type)
		{
			GameObject prefab = Engine.PrefabLoader == null ? null : Engine.PrefabLoader(path);
			if (prefab != null && (type == null || type == typeof(GameObject))) return prefab;
			if (type == typeof(GameObject) || (type == null && path.StartsWith("Prefabs/"))) return null;
			if (type == null || type == typeof(Texture)) type = typeof(Texture2D);
			var asset = (Object)Activator.CreateInstance(type);
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			if (asset is TextAsset text)
			{
				string file = Directory.Exists(Folder) ? Directory.GetFiles(Folder, path + ".*").FirstOrDefault() : null;
				if (file == null) return null;
				text.text = File.ReadAllText(file);
			}
			return asset;
		}

		public static void UnloadAsset(Object asset) { }
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		/// <summary>Where the log goes; the example and the tests read it.</summary>
		public static Action<string> Output = Console.WriteLine;
		public static void Log(object message) { Output(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Output("Warning: " + message); }
		public static void LogError(object message) { Output("Error: " + message); }
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background = new Texture2D();
	}

	[Serializable]
	public class GUIStyle
	{
		public Font font;
		public int fontSize = 16;
		public GUIStyleState normal = new GUIStyleState();
		/// <summary>
		/// Estimates the width as half the font size per character and ignores the font, where
		/// Unity measures the rendered text.
		/// </summary>
		public Vector2 CalcSize(GUIContent content) { return new Vector2(content.text.Length * fontSize * 0.5f, fontSize); }
	}

	/// <summary>Unity's immediate-mode GUI; nothing is drawn and no button is ever pressed through it.</summary>
	public static class GUI
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static void DrawTexture(Rect position, Texture image) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, string text) { }
		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
	}

	public static class GUILayoutUtility
	{
		public static Rect GetRect(GUIContent content, GUIStyle style)
		{
			Vector2 size = style.CalcSize(content);
			return new Rect(0, 0, size.x, size.y);
		}
	}

	public class ExitGUIException : Exception { }

	public class UnassignedReferenceException : Exception { }

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}

namespace UnityEngine
{
	/// <summary>A Java class of the Android device; there is none here, so a static call is only logged.</summary>
	public class AndroidJavaClass : IDisposable
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public void CallStatic(string methodName, params object[] args) { Debug.Log("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")"); }
		public void Dispose() { }
	}
}
