/*
 * Turns a mouse click on a GUITexture or GUIText object into a reflective method call on a
 * component of the target's GameObject. Arguments are stored by type in five-slot arrays. Each
 * array is paired with an index array that gives the argument position, and -1 marks a free slot;
 * the Set and Get methods create these arrays on first use. On click, an optional alpha test on
 * the texture pixel under the cursor filters out transparent areas. Click then finds methodName
 * and passes the arguments built by GetSortedObjectList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

public class ClickOnGUI : MonoBehaviour {
	public MonoBehaviour target;
	/// <summary>
	/// Index into all MonoBehaviours on the target's GameObject, which need not be the target
	/// component itself; Click invokes the method on that component.
	/// </summary>
	public int componentIndex;
	public string methodName;
	
	private GUITexture _guiTexture;
	private GUIText _guiText;
	
	[SerializeField]
	public string[] stringList;
	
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
	
	/// <summary>
	/// When on, and the object has a GUITexture, clicks count only where the pixel alpha is at
	/// least minAlpha.
	/// </summary>
	public bool calculateAlpha = true;
	public float minAlpha = 0.3f;
	
	/// <summary>
	/// Nulls every pair, so the next Set call rebuilds empty five-slot arrays.
	/// </summary>
	public void ClearLists() {
		stringList = null;
		stringIndexList = null;
		
		intList = null;
		intIndexList = null;
		
		floatList = null;
		floatIndexList = null;
		
		audioClipList = null;
		audioClipIndexList = null;
	}
	
	/// <summary>
	/// Starts with five placeholder zeros, writes each stored value at its argument position,
	/// counts them and returns the first count entries. Positions must therefore run without gaps
	/// from 0; for example, a string at 0 and an int at 1 give two arguments. Each non-empty index
	/// array is read at slots 0 to 4, so it needs five entries.
	/// </summary>
	public object[] GetSortedObjectList() {
		int count = 0;
		
		const int maximumArgs = 5;
		
		List<System.Object> sortedObjectList = new List<object> (maximumArgs);
		sortedObjectList.Add (0);
		sortedObjectList.Add (0);
		sortedObjectList.Add (0);
		sortedObjectList.Add (0);           
		sortedObjectList.Add (0);

		
		for (int i = 0; i < maximumArgs; i++) {
			if ((stringIndexList != null) && (stringIndexList.Length > 0)
				&& (stringIndexList[i] != -1)) {
				sortedObjectList[stringIndexList[i]] = stringList[i];
				count++;
			}
			if ((intIndexList != null) && (intIndexList.Length > 0)
				&& (intIndexList[i] != -1)) {
				sortedObjectList[intIndexList[i]] = intList[i];
				count++;
			}
			if ((floatIndexList != null) && (floatIndexList.Length > 0)
				&& (floatIndexList[i] != -1)) {
				sortedObjectList[floatIndexList[i]] = floatList[i];
				count++;
			}
			if ((audioClipIndexList != null) && (audioClipIndexList.Length > 0)
				&& (audioClipIndexList[i] != -1)) {
				sortedObjectList[audioClipIndexList[i]] = audioClipList[i];
				count++;
			}
		}
		
		object[] args = new object[count];
		sortedObjectList.CopyTo(0, args, 0, count);
		return args;
	}
	  
	/// <summary>
	/// Reuses the slot already bound to argIndex, or else takes the first free (-1) slot. A new
	/// argIndex needs one of the five slots to be free.
	/// </summary>
	public void SetString(string text, int argIndex) {
		TryBuildStrings();
		
		
		int i;
		int value = -1;
		for (i = 0; i < stringIndexList.Length; i++) {
			if (argIndex == stringIndexList[i]) {
				value = i;
				break;
			}
		}
		
		if (value == -1) {
			int emptyIndex = -1;
			for (i = 0; i < 5; i++) {
				if (stringIndexList[i] == -1) {
					emptyIndex = i;
					break;
				}
			}
			
			stringIndexList[emptyIndex] = argIndex;
			stringList[emptyIndex] = text;
		} else {
			stringList[value] = text;
		}
	}
	
	public string GetString(int argIndex) {
		TryBuildStrings();
		
		int i;
		int value = -1;
		for (i = 0; i < stringIndexList.Length; i++) {
			if (argIndex == stringIndexList[i]) {
				value = i;
				break;
			}
		}
		
		// A position with nothing bound returns an empty string.
		if (value == -1) {
			return string.Empty;
		} else {
			return stringList[value];
		}
	}
	
	private void TryBuildStrings() {
		if (stringIndexList == null) {
			stringIndexList = new int[5];
			stringList = new string[5];
			
			for (int i = 0; i < 5; i++) {
				stringIndexList[i] = -1;
				stringList[i] = string.Empty;
			}
		}
	}
	
	public void SetInt(int value, int argIndex) {
		TryBuildInts();
		
		int i;
		int index = -1;
		for (i = 0; i < intIndexList.Length; i++) {
			if (argIndex == intIndexList[i]) {
				index = i;
				break;
			}
		}
		
		if (index == -1) {
			int emptyIndex = -1;
			for (i = 0; i < 5; i++) {
				if (intIndexList[i] == -1) {
					emptyIndex = i;
					break;
				}
			}
			
			intIndexList[emptyIndex] = argIndex;
			intList[emptyIndex] = value;
		} else {
			intList[index] = value;
		}
	}
	
	public int GetInt(int argIndex) {
		TryBuildInts();
		
		int i;
		int value = -1;
		for (i = 0; i < intIndexList.Length; i++) {
			if (argIndex == intIndexList[i]) {
				value = i;
				break;
			}
		}
		
		// Returns -1 when nothing is bound, the same value as a stored -1.
		if (value == -1) {
			return -1;
		} else {
			return intList[value];
		}
	}
	
	/// <summary>
	/// Int slots start at -1 in both arrays, so unset slots read back as -1.
	/// </summary>
	private void TryBuildInts() {
		if (intIndexList == null) {
			intIndexList = new int[5];
			intList = new int[5];
			
			for (int i = 0; i < 5; i++) {
				intIndexList[i] = -1;
				intList[i] = -1;
			}
		}
	}
	
	
	public void SetFloat(float value, int argIndex) {
		TryBuildFloats();
		
		int i;
		int index = -1;
		for (i = 0; i < floatIndexList.Length; i++) {
			if (argIndex == floatIndexList[i]) {
				index = i;
				break;
			}
		}
		
		if (index == -1) {
			int emptyIndex = -1;
			for (i = 0; i < 5; i++) {
				if (floatIndexList[i] == -1) {
					emptyIndex = i;
					break;
				}
			}
			
			floatIndexList[emptyIndex] = argIndex;
			floatList[emptyIndex] = value;
		} else {
			floatList[index] = value;
		}
	}
	
	public float GetFloat(int argIndex) {
		TryBuildFloats();
		
		int i;
		int value = -1;
		for (i = 0; i < floatIndexList.Length; i++) {
			if (argIndex == floatIndexList[i]) {
				value = i;
				break;
			}
		}
		
		if (value == -1) {
			return -1;
		} else {
			return floatList[value];
		}
	}
	
	private void TryBuildFloats() {
		if (floatIndexList == null) {
			floatIndexList = new int[5];
			floatList = new float[5];
			
			for (int i = 0; i < 5; i++) {
				floatIndexList[i] = -1;
				floatList[i] = -1;
			}
		}
	}
	

	public void SetAudioClip(AudioClip value, int argIndex) {
		TryBuildAudioClips();
		
		int i;
		int index = -1;
		for (i = 0; i < audioClipIndexList.Length; i++) {
			if (argIndex == audioClipIndexList[i]) {
				index = i;
				break;
			}
		}
		
		if (index == -1) {
			int emptyIndex = -1;
			for (i = 0; i < 5; i++) {
				if (audioClipIndexList[i] == -1) {
					emptyIndex = i;
					break;
				}
			}
			
			audioClipIndexList[emptyIndex] = argIndex;
			audioClipList[emptyIndex] = value;
		} else {
			audioClipList[index] = value;
		}		
	}
	
	public AudioClip GetAudioClip(int argIndex) {
		TryBuildAudioClips();
		
		int i;
		int value = -1;
		for (i = 0; i < audioClipIndexList.Length; i++) {
			if (argIndex == audioClipIndexList[i]) {
				value = i;
				break;
			}
		}
		
		if (value == -1) {
			return null;
		} else {
			return audioClipList[value];
		}
	}
	
	private void TryBuildAudioClips() {
		if (audioClipIndexList == null) {
			audioClipIndexList = new int[5];
			audioClipList = new AudioClip[5];
			
			for (int i = 0; i < 5; i++) {
				audioClipIndexList[i] = -1;
				audioClipList[i] = null;
			}
		}
	}
	
	/// <summary>
	/// Caches whichever of GUITexture or GUIText the object has, preferring the texture, and logs
	/// an error if it has neither.
	/// </summary>
	public void RecalculateTextureAndText() {
		if (guiTexture) {
			_guiTexture = guiTexture;
			_guiText = null;
		} else {
			_guiText = guiText;
			_guiTexture = null;
		}
		if (_guiTexture == null && _guiText == null) {
			Debug.LogError("GameObject must have GUITexture or GUIText component.");
		}
	}
	
	void Start() {
		RecalculateTextureAndText();
	}
	
	void OnMouseDown() {
		// Clicks are ignored while the global AllowClick flag is off or while this component is
		// disabled.
		if (!AllowClick.allowClick) {
			return;
		}
		
		if (!this.enabled) {
			return;
		}
		
		if (calculateAlpha && guiTexture != null) {
			Rect screenRect = guiTexture.GetScreenRect();
			// The mouse position relative to the texture's screen rect is divided by the UI scale
			// factors to get a texture pixel; for example, mouse x 260, rect x 200 and factor 1.5
			// give pixel 40.
			int x = (int)((Input.mousePosition.x - screenRect.x) / Globals.ResizeUIFactorHor);
			int y = (int)((Input.mousePosition.y - screenRect.y) / Globals.ResizeUIFactorVert);
			
			try {
				// The texture is cast to Texture2D and read with GetPixel, so alpha testing needs
				// a Texture2D whose pixels can be read.
				Color color = ((Texture2D)guiTexture.texture).GetPixel(x, y);
				if (color.a >= minAlpha) {
					Click();
				}
			} catch (ExitGUIException ex) {
				Debug.Log ("Master mrde " + ex.Message);
			}
		} else {
			Click();
		}
	}

	private void Click() {
		// Methods are matched by name only, among the public methods; if several share the name,
		// the last one found is used.
		MonoBehaviour[] componentList = target.gameObject.GetComponents<MonoBehaviour>();
		Type targetType = componentList[componentIndex].GetType();
		MethodInfo[] methods = targetType.GetMethods();
		
		int methodIndex = -1;
		for (int i = 0; i < methods.Length; i++) {
			if (methods[i].Name == methodName) {
				methodIndex = i;
			}
		}
		
		if (methodIndex == -1) {
			Debug.LogError("methodName = " + methodName + "  ---very very bad");
			return;
		}
		
		MethodInfo myMethod = methods[methodIndex];
		object[] args = GetSortedObjectList();
		// No stored arguments means a call with no parameters.
		if (args.Length == 0) {
			myMethod.Invoke (componentList[componentIndex], null);
		} else {
			myMethod.Invoke(componentList[componentIndex], args);
		}
	}
}
