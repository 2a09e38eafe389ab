/*
 * Invokes a named public method on one component of target's GameObject when this object is
 * clicked, passing up to five arguments of mixed types set in the editor or through the Set
 * methods. Each type keeps a value array and a parallel index array giving each value's argument
 * position, with -1 marking a free slot. Both arrays are serialized so the setup persists. Click
 * finds the method by reflection, and GetSortedObjectList assembles the arguments in position
 * order.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class ClickForwardReflection : MonoBehaviour
{
	[SerializeField]
	public MonoBehaviour
		target;
	
	/// <summary>
	/// This is an index into target.gameObject.GetComponents&lt;MonoBehaviour&gt;(), not into
	/// target itself, so it depends on the order of components on that GameObject.
	/// </summary>
	[SerializeField]
	public int
		componentIndex;
	
	[SerializeField]
	public string
		methodName;
	
	[SerializeField]
	public string[] stringList;
	/// <summary>
	/// stringIndexList[i] is the argument position of stringList[i], or -1 if slot i is unused. The
	/// other index lists work the same way.
	/// </summary>
	[SerializeField]
	public int[] stringIndexList;
	
	[SerializeField]
	public int[] intList;
	[SerializeField]
	public int[] intIndexList;
	[SerializeField]
	public float[] floatList;
	[SerializeField]
	public int[] floatIndexList;
	[SerializeField]
	public AudioClip[] audioClipList;
	[SerializeField]
	public int[] audioClipIndexList;
	[SerializeField]
	public GameObject[] gameObjectList;
	[SerializeField]
	public
		int[]
		gameObjectIndexList;
	
	
	/// <summary>
	/// Null lists mean no arguments of that type; the next Set or Get call for that type rebuilds
	/// five free slots.
	/// </summary>
	public void ClearLists ()
	{
		stringList = null;
		stringIndexList = null;
		intList = null;
		intIndexList = null;
		floatList = null;
		floatIndexList = null;
		audioClipList = null;
		audioClipIndexList = null;
		gameObjectList = null;
		gameObjectIndexList = null;
	}
	
	/// <summary>
	/// Returns the stored values ordered by argument position, ready for MethodInfo.Invoke.
	/// </summary>
	public object[] GetSortedObjectList ()
	{
		int objectCount = 0;
		// Five placeholder entries let values be written straight to their argument position.
		System.Collections.Generic.List <object> list = new System.Collections.Generic.List<object> (5) { 0, 0, 0, 0, 0 };
		// Reads slots 0 to 4 of every non-empty index list, so each must hold at least five
		// entries, as the TryBuild methods make them.
		for (int i = 0; i < 5; i++) {
			if (stringIndexList != null && stringIndexList.Length > 0) {
				if (stringIndexList [i] != -1) {
					list [stringIndexList [i]] = stringList [i];
					objectCount++;
				}
			}
			if (intIndexList != null && intIndexList.Length > 0) {
				if (intIndexList [i] != -1) {
					list [intIndexList [i]] = intList [i];
					objectCount++;
				}
			}
			if (floatIndexList != null && floatIndexList.Length > 0) {
				if (floatIndexList [i] != -1) {
					list [floatIndexList [i]] = floatList [i];
					objectCount++;
				}
			}
			if (audioClipIndexList != null && audioClipIndexList.Length > 0) {
				if (audioClipIndexList [i] != -1) {
					list [audioClipIndexList [i]] = audioClipList [i];
					objectCount++;
				}
			}
			if (gameObjectIndexList != null && gameObjectIndexList.Length > 0) {
				if (gameObjectIndexList [i] != -1) {
					list [gameObjectIndexList [i]] = gameObjectList [i];
					objectCount++;
				}
			}
		}
		
		
		// Only the first objectCount positions are copied, so positions must run from 0 without
		// gaps. For example, a string at 0 and an int at 1 give {text, value}.
		object[] res = new object[objectCount];
		list.CopyTo (0, res, 0, objectCount);
		return res;
	}
	
	public void SetString (string text, int argIndex)
	{
		TryBuildStrings ();
		int forChangeIndex = -1;
		// An existing slot with the same argument position is overwritten; otherwise the first
		// free slot is taken. At most five distinct positions can be stored per type.
		for (int i = 0; i < stringIndexList.Length; i++) {
			if (argIndex == stringIndexList [i]) {
				forChangeIndex = i;
				break;
			} 
		}
		if (forChangeIndex == -1) {
			int curIndex = -1;
			for (int i = 0; i < 5; i++) {
				if (stringIndexList [i] == -1) {
					curIndex = i;
					break;
				}
			}
			stringIndexList [curIndex] = argIndex;
			stringList [curIndex] = text;
		} else {
			stringList [forChangeIndex] = text;
		}
	}
	
	public string GetString (int argIndex)
	{
		TryBuildStrings ();
		int forChangeIndex = -1;
		for (int i = 0; i < stringIndexList.Length; i++) {
			if (argIndex == stringIndexList [i]) {
				forChangeIndex = i;
				break;
			}
		}
		// Falls back to string.Empty when no value is held for that position.
		if (forChangeIndex == -1) {
			return string.Empty;
		} else {
			return stringList [forChangeIndex];
		}
	}
	
	void TryBuildStrings ()
	{
		if (stringIndexList == null) {
			// Creates five slots, all marked free with -1.
			stringIndexList = new int[5];
			stringList = new string[5];
			for (int i = 0; i < 5; i++) {
				stringIndexList [i] = -1;
				stringList [i] = string.Empty;
			}
		}
	}
	
	public void SetInt (int value, int argIndex)
	{
		TryBuildInts ();
		int forChangeIndex = -1;
		for (int i = 0; i < intIndexList.Length; i++) {
			if (argIndex == intIndexList [i]) {
				forChangeIndex = i;
				break;
			}
		}
		if (forChangeIndex == -1) {
			int curIndex = -1;
			for (int i = 0; i < 5; i++) {
				if (intIndexList [i] == -1) {
					curIndex = i;
					break;
				}
			}
			intIndexList [curIndex] = argIndex;
			intList [curIndex] = value;
		} else {
			intList [forChangeIndex] = value;
		}
	}
	
	public int GetInt (int argIndex)
	{
		TryBuildInts ();
		int forChangeIndex = -1;
		for (int i = 0; i < intIndexList.Length; i++) {
			if (argIndex == intIndexList [i]) {
				forChangeIndex = i;
				break;
			}
		}
		// -1 is returned both for an unset position and for a stored -1.
		if (forChangeIndex == -1) {
			return -1;
		} else {
			return intList [forChangeIndex];
		}
	}
	
	void TryBuildInts ()
	{
		if (intIndexList == null) {
			intIndexList = new int[5];
			intList = new int[5];
			for (int i = 0; i < 5; i++) {
				intIndexList [i] = -1;
				intList [i] = -1;
			}
		}
	}
	
	public void SetFloat (float value, int argIndex)
	{
		TryBuildFloats ();
		int forChangeIndex = -1;
		for (int i = 0; i < floatIndexList.Length; i++) {
			if (argIndex == floatIndexList [i]) {
				forChangeIndex = i;
				break;
			}
		}
		if (forChangeIndex == -1) {
			int curIndex = -1;
			for (int i = 0; i < 5; i++) {
				if (floatIndexList [i] == -1) {
					curIndex = i;
					break;
				}
			}
			floatIndexList [curIndex] = argIndex;
			floatList [curIndex] = value;
		} else {
			floatList [forChangeIndex] = value;
		}
	}
	
	public float GetFloat (int argIndex)
	{
		TryBuildFloats ();
		int forChangeIndex = -1;
		for (int i = 0; i < floatIndexList.Length; i++) {
			if (argIndex == floatIndexList [i]) {
				forChangeIndex = i;
				break;
			}
		}
		if (forChangeIndex == -1) {
			return -1;
		} else {
			return floatList [forChangeIndex];
		}
	}
	
	void TryBuildFloats ()
	{
		if (floatIndexList == null) {
			floatIndexList = new int[5];
			floatList = new float[5];
			for (int i = 0; i < 5; i++) {
				floatIndexList [i] = -1;
				floatList [i] = -1;
			}
		}
	}
	
	public void SetAudioClip (AudioClip value, int argIndex)
	{
		TryBuildAudioClips ();
		int forChangeIndex = -1;
		for (int i = 0; i < audioClipIndexList.Length; i++) {
			if (argIndex == audioClipIndexList [i]) {
				forChangeIndex = i;
				break;
			}
		}
		if (forChangeIndex == -1) {
			int curIndex = -1;
			for (int i = 0; i < 5; i++) {
				if (audioClipIndexList [i] == -1) {
					curIndex = i;
					break;
				}
			}
			audioClipIndexList [curIndex] = argIndex;
			audioClipList [curIndex] = value;
		} else {
			audioClipList [forChangeIndex] = value;
		}
	}
	
	public AudioClip GetAudioClip (int argIndex)
	{
		TryBuildAudioClips ();
		int forChangeIndex = -1;
		for (int i = 0; i < audioClipIndexList.Length; i++) {
			if (argIndex == audioClipIndexList [i]) {
				forChangeIndex = i;
				break;
			}
		}
		if (forChangeIndex == -1) {
			return null;
		} else {
			return audioClipList [forChangeIndex];
		}
	}
	
	void TryBuildAudioClips ()
	{
		if (audioClipIndexList == null) {
			audioClipIndexList = new int[5];
			audioClipList = new AudioClip[5];
			for (int i = 0; i < 5; i++) {
				audioClipIndexList [i] = -1;
				audioClipList [i] = null;
			}
		}
	}
	
	public void SetGameObject (GameObject value, int argIndex)
	{
		TryBuildGameObjects ();
		int forChangeIndex = -1;
		for (int i = 0; i < gameObjectIndexList.Length; i++) {
			if (argIndex == gameObjectIndexList [i]) {
				forChangeIndex = i;
				break;
			}
		}
		if (forChangeIndex == -1) {
			int curIndex = -1;
			for (int i = 0; i < 5; i++) {
				if (gameObjectIndexList [i] == -1) {
					curIndex = i;
					break;
				}
			}
			gameObjectIndexList [curIndex] = argIndex;
			gameObjectList [curIndex] = value;
		} else {
			gameObjectList [forChangeIndex] = value;
		}
	}
	
	public GameObject GetGameObject (int argIndex)
	{
		TryBuildGameObjects ();
		int forChangeIndex = -1;
		for (int i = 0; i < gameObjectIndexList.Length; i++) {
			if (argIndex == gameObjectIndexList [i]) {
				forChangeIndex = i;
				break;
			}
		}
		if (forChangeIndex == -1) {
			return null;
		} else {
			return gameObjectList [forChangeIndex];
		}
	}
	
	void TryBuildGameObjects ()
	{
		if (gameObjectIndexList == null) {
			gameObjectIndexList = new int[5];
			gameObjectList = new GameObject[5];
			for (int i = 0; i < 5; i++) {
				gameObjectIndexList [i] = -1;
				gameObjectList [i] = null;
			}
		}
	}
	
	
	
	/// <summary>
	/// Logs the object name on each mouse-down before handling the click.
	/// </summary>
	void OnMouseDown ()
	{
		print("---- " + gameObject.name + " onmousedown");
		Click();
	}
	
	/// <summary>
	/// A touch beginning goes through the same Click path as a mouse-down.
	/// </summary>
	void FingerBegin (Touch evt)
	{
		Click();
	}
	
	private void Click()
	{
		if(!AllowClick.allowClick){
			return;
		}
		// The array holds every MonoBehaviour on target's GameObject, so componentIndex must match
		// their order there.
		MonoBehaviour[] scripts = target.gameObject.GetComponents <MonoBehaviour> ();
		Type type = scripts[componentIndex].GetType ();
		
		// Type.GetMethods() with no flags returns only public methods, so a non-public method is
		// never found.
		MethodInfo[] methods = type.GetMethods ();
		
		int forinvokeIndex = -1; /// тут будет метод, который нужно вызывать
		
		// There is no break, so if overloads share the name, the last one in the returned array is
		// invoked.
		for (int j = 0; j < methods.Length; j++) {
			if (methods [j].Name == methodName) {
				forinvokeIndex = j;
			}
		}
		if (forinvokeIndex == -1) {
			Debug.LogError ("methodName = " + methodName + "  ---very very bad");
			return;
		}
		MethodInfo methodInfo = methods [forinvokeIndex];
		
		// The argument count must match the chosen method's parameters or Invoke throws. With no
		// stored values the method is called with null arguments.
		object[] mass = GetSortedObjectList ();
		if (mass.Length == 0) {
			methodInfo.Invoke (scripts[componentIndex], null);
		} else {
			methodInfo.Invoke (scripts[componentIndex], mass);
		}
	}
	
}
