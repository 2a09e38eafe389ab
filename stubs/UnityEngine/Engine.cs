// Stand-in for the Unity engine's player loop (what Unity itself does between the game's scripts): the scene's
// objects, the MonoBehaviour messages, Invoke, coroutines, Destroy at the end of the frame, level loading and
// Instantiate. The example program and the tests drive it with Engine.Frame and hand it the level loader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Behaviour> pendingAwake;
		static string pendingLevel;

		/// <summary>Gives what builds the named level's objects (set by the example), or null for a level not in the build.</summary>
		public static Func<string, Action> LevelLoader;

		/// <summary>Gives the prefab for a 'Prefabs/...' path, or null (set by the example).</summary>
		public static Func<string, GameObject> PrefabLoader;

		public static string LoadedLevel { get; private set; }

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float time, repeat;
		}

		/// <summary>Forgets every object and every pending call, as a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
			objects.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear();
			pendingAwake = null; pendingLevel = null; LoadedLevel = null;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		/// <summary>The scene's objects; a prefab (an asset) is not one of them.</summary>
		public static IEnumerable<GameObject> Alive() { return objects.Where(g => !g.destroyed && !g.transform.root.gameObject.asset).ToList(); }

		/// <summary>Makes the object a prefab: it stays out of the scene and only its copies (Instantiate) live.</summary>
		public static void MakeAsset(GameObject go) { go.asset = true; }

		/// <summary>Objects created inside a batch wake only when the batch ends, after their fields are set.
		/// Returns false when a batch is already open: only its opener ends it.</summary>
		public static bool BeginBatch()
		{
			if (pendingAwake != null) return false;
			pendingAwake = new List<Behaviour>();
			return true;
		}

		public static void EndBatch()
		{
			List<Behaviour> list = pendingAwake;
			pendingAwake = null;
			foreach (Behaviour b in list)
				if (!b.destroyed && b.gameObject.activeInHierarchy && !b.transform.root.gameObject.asset) Awake(b);
		}

		internal static void ComponentAdded(Component c)
		{
			if (!(c is MonoBehaviour b)) return;
			if (pendingAwake != null) pendingAwake.Add(b);
			else if (c.gameObject.activeInHierarchy) Awake(b);
		}

		static void Awake(Behaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake", null);
			if (b.enabled && !b.destroyed) Call(b, "OnEnable", null);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.transform.root.gameObject.asset) return;
			foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (!b.gameObject.activeInHierarchy == nowActive) continue;
				if (nowActive)
				{
					if (!b.awoken) { if (pendingAwake == null) Awake(b); else if (!pendingAwake.Contains(b)) pendingAwake.Add(b); }
					else if (b.enabled) Call(b, "OnEnable", null);
				}
				else
				{
					if (b.awoken && b.enabled) Call(b, "OnDisable", null);
					coroutines.RemoveAll(c => c.owner == b);
				}
			}
		}

		public static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[key] = m;
		}

		/// <summary>Sends a message by name, as Unity does; an IEnumerator that it returns runs as a coroutine.</summary>
		public static bool Call(Component c, string name, object[] args)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return false;
			if (m.GetParameters().Length == 0) args = null;
			else if (args == null) args = new object[] { null };
			object result;
			try { result = m.Invoke(c, args); }
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return true;
			}
			if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine, name);
			return true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Any(i => i.owner == owner && i.method == method);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var co = new Coroutine { owner = owner, methodName = name };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static bool Ready(Coroutine co)
		{
			switch (co.waitFor)
			{
				case float until: return Time.time >= until;
				case Coroutine inner: return inner.done;
				default: return true;
			}
		}

		static void Step(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogError(e); more = false; co.stack.Clear(); break; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waitFor = y is WaitForSeconds w ? (object)(Time.time + w.seconds) : y as Coroutine;
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj != null) toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) DestroyNow(c);
				go.transform.parent = null;
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			if (obj is Behaviour b && b.awoken)
			{
				if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
				Call(b, "OnDestroy", null);
			}
			obj.destroyed = true;
			if (obj is MonoBehaviour mb)
			{
				coroutines.RemoveAll(c => c.owner == mb);
				invokes.RemoveAll(i => i.owner == mb);
			}
		}

		/// <summary>Asks for a level to be loaded at the end of this frame.</summary>
		internal static void RequestLevel(string name) { pendingLevel = name; }

		/// <summary>Replaces the scene by the named level now: what survives is only what DontDestroyOnLoad kept.</summary>
		public static bool LoadLevel(string name)
		{
			pendingLevel = null;
			Action build = LevelLoader == null ? null : LevelLoader(name);
			if (build == null)
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it is not in the build");
				return false;
			}
			foreach (GameObject go in Alive().Where(g => g.transform.parent == null && !g.persistent)) DestroyNow(go);
			LoadedLevel = name;
			Time.LevelLoaded();
			bool outer = BeginBatch();
			try { build(); }
			finally { if (outer) EndBatch(); }
			return true;
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return Alive().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(b => !b.destroyed && b.enabled && b.awoken).ToList();
		}

		/// <summary>Runs one frame: Start, Update, Invoke, coroutines, LateUpdate, OnGUI, then Destroy and level loading.</summary>
		public static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			foreach (MonoBehaviour b in Running())
				if (!b.started && !b.destroyed) { b.started = true; Call(b, "Start", null); }
			foreach (MonoBehaviour b in Running()) if (b.started && !b.destroyed) Call(b, "Update", null);
			foreach (InvokeEntry i in invokes.Where(x => x.time <= Time.time).ToList())
			{
				if (i.repeat > 0) i.time += i.repeat; else invokes.Remove(i);
				if (!i.owner.destroyed) Call(i.owner, i.method, null);
			}
			foreach (Coroutine co in coroutines.ToList())
				if (!co.done && !co.owner.destroyed && Ready(co)) Step(co);
			foreach (MonoBehaviour b in Running()) if (b.started && !b.destroyed) Call(b, "LateUpdate", null);
			foreach (MonoBehaviour b in Running()) if (b.started && !b.destroyed) Call(b, "OnGUI", null);
			foreach (var d in toDestroy.Where(x => x.Value <= Time.time).ToList())
			{
				toDestroy.Remove(d);
				DestroyNow(d.Key);
			}
			Input.EndFrame();
			if (pendingLevel != null) LoadLevel(pendingLevel);
		}

		/// <summary>Instantiate: copies the object's tree with its serialized fields; references inside it point to the copies.</summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<object, object>();
			bool outer = BeginBatch();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
			if (outer) EndBatch();
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.SetActive(source.activeSelf);
			map[source] = go;
			Transform t = go.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			t.parent = parent;
			map[source.transform] = t;
			foreach (Component c in source.components.Skip(1)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in source.transform) CloneTree(child.gameObject, t, map);
			return go;
		}

		public static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						&& !typeof(Delegate).IsAssignableFrom(f.FieldType))
						yield return f;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (value.GetType().IsDefined(typeof(SerializableAttribute), false) && !value.GetType().IsValueType)
			{
				// as Unity's serializer does, a class without a parameterless constructor is made without one
				object copy = value.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(value.GetType(), true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}
}
