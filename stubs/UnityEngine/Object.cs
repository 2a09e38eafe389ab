// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour and MonoBehaviour.
// Objects live in Engine's scene list; messages (Awake, OnEnable, Start, Update, OnDestroy, OnMouseDown, ...) are
// sent by name through reflection, as Unity does. Only the members that src/ calls, and the plumbing they need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's objects on top of Engine: each GameObject registers itself there and adds a
	/// Transform when built, which transform reads back as the first component. Component lookups
	/// skip components flagged destroyed, and a destroyed object compares equal to null. Lifecycle
	/// messages, invokes and coroutines are handed to Engine by name.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		static int nextId;
		readonly int id = ++nextId;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return id; }

		/// <summary>
		/// Writes the short type name, as "Cube (Transform)", where Unity writes the full one, as
		/// "Cube (UnityEngine.Transform)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.persistent = true;
		}

		public static Object Instantiate(Object original) { return Engine.Clone(original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Engine.Clone(original);
			Transform t = copy is GameObject go ? go.transform : (copy as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		/// <summary>
		/// Searches only components of active objects, so asking for typeof(GameObject) finds
		/// nothing, unlike Unity, which returns the active game objects themselves.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.Alive().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => !c.destroyed && type.IsInstanceOfType(c)).Cast<Object>().ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent, asset;
		bool isActive = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Engine.Register(this);
			AddComponent<Transform>();
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return isActive; } }
		public bool activeInHierarchy
		{
			get { return isActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (isActive == value) return;
			bool before = activeInHierarchy;
			isActive = value;
			if (before != activeInHierarchy) Engine.ActiveChanged(this, !before);
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
		}

		public T[] GetComponents<T>() where T : class
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>(false).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
		{
			var list = new List<T>();
			if (!includeInactive && !activeInHierarchy) return list.ToArray();
			list.AddRange(GetComponents<T>());
			foreach (Transform child in transform) list.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			return list.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					received |= Engine.Call(c, methodName, value == null ? null : new[] { value });
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				GameObject root = Find(parts[0]);
				Transform t = root == null ? null : root.transform.Find(string.Join("/", parts.Skip(1)));
				return t == null ? null : t.gameObject;
			}
			return Engine.Alive().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Alive().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		// a component's name is its object's name
		public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { if (gameObject != null) gameObject.name = value; else base.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }

		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public Camera camera { get { return gameObject.camera; } }
		public Collider collider { get { return gameObject.collider; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (gameObject.activeInHierarchy && awoken) Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}

		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Engine.CancelInvoke(this, null); }

		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			var routine = (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, value == null ? null : new[] { value });
			return Engine.StartCoroutine(this, routine, methodName);
		}

	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
