// Does what Unity's scene and prefab files do: builds a level's root objects by the game's naming, and a prefab
// by its root class, then fills every serialized reference left empty with a fresh object of its type named after
// the field (re-using the level's own root objects where the field's type is one of them). What a level or prefab
// needs beyond that comes from the table in Levels.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class LevelBuilder
{
	static readonly List<Component> roots = new List<Component>();
	static int buildingPrefab;
	static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	public static Type GameType(string name) { return typeof(GSManager).Assembly.GetType(name); }

	/// <summary>What builds the level, or null when its root class is not in the build.</summary>
	public static Action Loader(string level)
	{
		Type main = GameType(Levels.RootClassName(level));
		return main == null ? null : (Action)(() => Build(level, main));
	}

	static void Build(string level, Type main)
	{
		Debug.Log("Level: " + level);
		roots.Clear();
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		new GameObject("GUI Camera").AddComponent<Camera>();
		foreach (Type type in Levels.Common.Concat(new[] { main }).Concat(Levels.ExtraRoots(level)))
		{
			var go = new GameObject(type.Name);
			go.AddComponent<AudioSource>();
			roots.Add(go.AddComponent(type));
		}
		SetId(roots.First(r => r.GetType() == main), level);
		foreach (Component root in roots.ToList()) Fill(root, 0);
		foreach (Component root in roots) Levels.Setup(root.GetType().Name, root.gameObject);
	}

	/// <summary>The level's number (ww5_1 → "5_1", HOG3 → 3), that its scene file gives the manager's id.</summary>
	static void SetId(Component manager, string level)
	{
		FieldInfo id = manager.GetType().GetField("id");
		string number = Regex.Replace(level, "^(ww|HOG|MG)", "");
		if (id == null || number == level) return;
		id.SetValue(manager, id.FieldType == typeof(int) ? (object)int.Parse(number) : number);
	}

	/// <summary>The prefab for a 'Prefabs/...' path (or a 'Class.field' that holds a prefab) from the table, built once.</summary>
	public static GameObject Prefab(string path)
	{
		if (prefabs.TryGetValue(path, out GameObject prefab) && prefab) return prefab;
		Type type = Levels.PrefabClass(path);
		if (type == null) return null;
		bool outer = Engine.BeginBatch();
		prefabs[path] = prefab = new GameObject(type.Name);
		Engine.MakeAsset(prefab);
		buildingPrefab++;
		try { AddScript(prefab, type, -1); }
		finally { buildingPrefab--; }
		if (outer) Engine.EndBatch();
		return prefab;
	}

	public static void Forget() { prefabs.Clear(); roots.Clear(); }

	static void Fill(object target, int depth, GameObject parent = null)
	{
		// a plain [Serializable] object's references are made under the object that holds it
		GameObject owner = (target as Component)?.gameObject ?? parent;
		foreach (FieldInfo field in Engine.SerializedFields(target.GetType()))
		{
			if (field.GetValue(target) is Array given && given.Length > 0)
			{
				// an array that the class sizes itself: its empty places are filled like single references
				for (int i = 0; i < given.Length; i++)
					if (given.GetValue(i) == null) given.SetValue(Make(given.GetType().GetElementType(), field.Name + i, owner, target.GetType().Name + "." + field.Name, depth), i);
				continue;
			}
			if (field.GetValue(target) != null && !(field.GetValue(target) is Array)) continue;
			object value = Make(field.FieldType, field.Name, owner, target.GetType().Name + "." + field.Name, depth);
			if (value != null) field.SetValue(target, value);
		}
	}

	static object Make(Type type, string name, GameObject owner, string key, int depth)
	{
		if (type == typeof(string)) return string.Empty;
		if (type.IsArray)
		{
			int length = Levels.ArrayLength(key);
			Array array = Array.CreateInstance(type.GetElementType(), length);
			for (int i = 0; i < length; i++) array.SetValue(Make(type.GetElementType(), name + i, owner, key, depth), i);
			return array;
		}
		if (type.IsGenericType && typeof(IList).IsAssignableFrom(type)) return Activator.CreateInstance(type);
		if (!typeof(UnityEngine.Object).IsAssignableFrom(type))
		{
			if (type.IsValueType || type.IsAbstract || !type.IsDefined(typeof(SerializableAttribute), false) || depth > 3) return null;
			// like Unity's serializer: a class without a parameterless constructor is made without calling one
			object plain = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			Fill(plain, depth + 1, owner);
			return plain;
		}
		if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
		{
			if (type.IsAbstract) return null;
			var asset = (UnityEngine.Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type);
			asset.name = name;
			return asset;
		}
		// the objects that every level reaches through Instance fill only fields of their own class
		Component root = roots.FirstOrDefault(r => r && type.IsInstanceOfType(r) && type.Namespace != "UnityEngine"
			&& (r.GetType() == type || !Levels.Common.Contains(r.GetType())));
		if (root != null) return root;
		if (type == typeof(GameObject) && Levels.PrefabClass(key) != null) return Prefab(key);
		// a prefab cannot point into the scene: the game's code hands it the scene's script
		if (buildingPrefab > 0 && type.Namespace != "UnityEngine" && UnityEngine.Object.FindObjectOfType(type) != null) return null;
		if (depth > 3 || type.IsAbstract) return null;
		var go = new GameObject(name);
		if (owner != null) go.transform.parent = owner.transform;
		object made;
		if (type == typeof(GameObject) || type == typeof(Transform))
		{
			Type script = Levels.FieldClass(key);
			if (script != null && script.Namespace == "UnityEngine") go.AddComponent(script);
			else if (script != null) AddScript(go, script, depth);
			made = type == typeof(GameObject) ? (object)go : go.transform;
		}
		else if (type.Namespace == "UnityEngine") made = go.AddComponent(type == typeof(Renderer) ? typeof(MeshRenderer) : type);
		else made = AddScript(go, type, depth);
		Levels.Field(key, go);
		return made;
	}

	/// <summary>A script's object, with the AudioSource that the game's scripted objects carry.</summary>
	static Component AddScript(GameObject go, Type type, int depth)
	{
		if (go.audio == null) go.AddComponent<AudioSource>();
		Component component = go.AddComponent(type);
		Fill(component, depth + 1);
		Levels.Setup(type.Name, go);
		return component;
	}
}
