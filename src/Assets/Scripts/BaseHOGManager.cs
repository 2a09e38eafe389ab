/*
 * Runs a hidden-object scene in which each case holds 15 findable objects. Their found flags, the
 * action flags and eight panel slots are read from the saved state store in Start. They are
 * written back after each accepted find and again in OnDestroy. An object click passes
 * IsAllowOperation and is checked by the text container. An accepted click removes the object and
 * saves; a rejected one goes to the penalty click. When no flag of the active case is left true,
 * the case is marked done, its item is awarded and activeCaseIndex becomes -1, which
 * CheckForFinish treats as the signal to leave for backName.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class BaseHOGManager : MonoBehaviour
{
	[HideInInspector]
	public int[] panelStates = new int[8];

	[System.Serializable]
	public class HOGObjState
	{
		public GameObject go;
		public GameObject goReserved;
		public GameObject collider;
		public GameObject[] mebels;
		public string name = string.Empty;

		[HideInInspector]
		private bool _isPresent;
		/// <summary>
		/// Setting this shows or hides go, collider and every entry of mebels together; go and
		/// collider must be assigned, while mebels may be null.
		/// </summary>
		public bool isPresent {
			get {
				return _isPresent;
			}

			set {
				_isPresent = value;
				go.SetActive(_isPresent);
				collider.SetActive(_isPresent);
				
				if (mebels != null) {
					foreach (var mebel in mebels) {
						mebel.SetActive(_isPresent);
					}
				}
			}
		}
	}

	[System.Serializable]
	public class HOGCaseState
	{
		[HideInInspector]
		public bool[] objectState = new bool[15];
		public HOGObjState[] objects = new HOGObjState[15];
		/// <summary>
		/// The object at this index is shown only while isActionActive is true; -1 matches no slot,
		/// so no object gets that treatment.
		/// </summary>
		public int actionIndex = -1;
		[HideInInspector]
		public bool isActionActive;
		[HideInInspector]
		public bool isDone;

		public string predmetName = string.Empty;
		public string predmetImageName = string.Empty;
	}

	public HOGCaseState[] cases;
	public int id;
	public HUDManager hudManager;
	public HOGTextContainer textContainer;

	public TopHint hint;
	public HOGCameraGestures hogCameraGestures;
	public Transform objectZTarget;

	/// <summary>
	/// Stays -1 until LoadSceneStates runs and is reset to -1 once a case finishes; the per-case
	/// getters below index cases with it, so they fail while it is -1.
	/// </summary>
	protected int activeCaseIndex = -1;

	public string backName = "ww";

	protected bool isCustomOperation;
	protected bool isSceneFadeBlack;

	public AudioClip klik_po_iskomomu_obektu;

	/// <summary>
	/// Every gate must pass: HUD allows actions, no custom operation or fade in progress, camera
	/// gestures not blocking, and no penalty running.
	/// </summary>
	public virtual bool IsAllowOperation()
	{
		if (!hudManager.IsAllowActions())
			return false;
		
		if (isCustomOperation || isSceneFadeBlack)
			return false;
		
		if (hogCameraGestures != null && hogCameraGestures.BlockEvents)
			return false;
		
		if (Shtraf.Instance.IsInShtraf)
			return false;
		
		return true;
	}

	public virtual bool IsAllowDragPredmet()
	{
		if (hudManager.IsUIShowing())
			return false;
		
		if (isCustomOperation)
			return false;
		
		return true;
	}

	protected void StartActionHOGCameraGesture()
	{
		hogCameraGestures.StartActionHOGCameraGesture();
	}

	protected void EndActionHOGCameraGesture()
	{
		hogCameraGestures.EndActionHOGCameraGesture();
	}

	/// <summary>
	/// LoadSceneStates must come first because LoadActiveCasesObjectsNames indexes cases by the
	/// activeCaseIndex it sets.
	/// </summary>
	protected virtual void Start()
	{
		isCustomOperation = false;
		LoadSceneStates();

		LoadActiveCasesObjectsNames();
		textContainer.ReconstructView(false);
		
		GSManager.Instance.SaveMeAsCurrentScene("HOG"+id);
		hudManager.SetLevelName("HOG", id.ToString());
		hudManager.SetHUDModeHOG();
		BFG.logHOGStart(id.ToString());
	}

	protected virtual void LoadActiveCasesObjectsNames()
	{
        // The returned array must hold at least 15 names, one per object slot of the active case.
        string[] objectNames = LocalizationManager.Instance.GetHogCaseNames(id, activeCaseIndex);
        for (int i = 0; i < 15; i++)
           cases[activeCaseIndex].objects[i].name = objectNames[i];
	}

	protected virtual void SceneHideBlack()
	{
		isSceneFadeBlack = true;
		SceneFaderBlack.Instance.HideBlack(AfterSceneFadeBlack);
	}

	protected virtual void AfterSceneFadeBlack()
	{
		isSceneFadeBlack = false;
		hudManager.AnimateToDown();
	}

	protected virtual void SwitchToScene(string SceneName)
	{
		isSceneFadeBlack = true;
		SceneFaderBlack.Instance.SwitchToScene(SceneName);
	}
	
	public void GoToMainMenu() {
		SwitchToScene("MainMenu");
	}

	/// <summary>
	/// With no saved list, all objects start present, both flags are false, all panels are empty
	/// and case 0 becomes active. With a list, each missing key falls back separately; for example,
	/// a stored "case0_3" of false marks object 3 of case 0 as found.
	/// </summary>
	protected virtual StateList LoadSceneStates()
	{
		StateList sl = GSManager.Instance.GetHOGState(id);

		if (sl == null)
		{
			for (int i = 0; i < cases.Length; i++)
			{
				cases[i].objectState = new bool[15];
				for (int j = 0; j < 15; j++)
				{
					cases[i].objectState[j] = true;
				}

				cases[i].isActionActive = false;
				cases[i].isDone = false;
			}

			for (int i = 0; i < 8; i++)
				panelStates[i] = -1;

			Debug.LogWarning("always must be set activecaseindex");
		}
		else
		{
			for (int i = 0; i < cases.Length; i++)
			{
				cases[i].objectState = new bool[15];

				for (int j = 0; j < 15; j++)
				{
					if (!sl.TryGetBoolValue("case" + i + "_" + j, out cases[i].objectState[j]))
						cases[i].objectState[j] = true;
				}
				
				if (!sl.TryGetBoolValue("case" + i + "_isActionActive", out cases[i].isActionActive))
					cases[i].isActionActive = false;

				if (!sl.TryGetBoolValue("case" + i + "_done", out cases[i].isDone))
					cases[i].isDone = false;
			}

			for (int i = 0; i < 8; i++)
			{
				// A single missing panel key clears all eight slots and stops reading, so saved
				// and default panel values are never mixed.
				if (!sl.TryGetIntValue("panelState" + i, out panelStates[i]))
				{
					for (int j = 0; j < 8; j++)
						panelStates[j] = -1;

					break;
				}
			}

		}

		if (sl == null)
		{
			activeCaseIndex = 0;
		}
		else
		{
			// The list is returned so overrides can read their own extra keys from it.
			if (!sl.TryGetIntValue("activeCaseIndex", out activeCaseIndex))
			{
				Debug.LogWarning("this must always be set");
				activeCaseIndex = 0;
			}
		}

		return sl;
	}

	protected virtual void SaveSceneState(StateList sl)
	{
		// Passing null builds a fresh list; every key is then rewritten, in forms such as
		// "case1_7", "case1_done", "panelState4" and "activeCaseIndex".
		if (sl == null)
			sl = new StateList();

		for (int i = 0; i < cases.Length; i++)
		{
			for (int j = 0; j < 15; j++)
			{
				sl.Add("case" + i + "_" + j, cases[i].objectState[j]);
			}
			sl.Add("case" + i + "_isActionActive", cases[i].isActionActive);
			sl.Add("case" + i + "_done", cases[i].isDone);
		}

		for (int i = 0; i < 8; i++)
			sl.Add("panelState" + i, panelStates[i]);

		sl.Add("activeCaseIndex", activeCaseIndex);

		GSManager.Instance.SetHOGState(id, sl);
	}
	
	public virtual void ClickBackButton()
	{
        if (!IsAllowOperation())
            return;
	
		SwitchToScene(backName);
	}
	
	public virtual void ClickBackground()
	{
        if (!IsAllowOperation())
            return;

		Shtraf.Instance.Click();
	}
	
	/// <summary>
	/// Only the in-memory flag is set here; the SaveSceneState call in OnDestroy writes it to the
	/// store.
	/// </summary>
	public virtual void LevelCompleted()
	{
		cases[activeCaseIndex].isDone = true;
		SceneFaderBlack.Instance.SwitchToScene(backName);
	}

	protected virtual void OnDestroy()
	{
		SaveSceneState(null);

		BFG.logHOGFinished(id.ToString());
	}

	public void ShowHint(string text, AudioClip audio)
	{
		hint.ShowAnimated(text, audio);
	}
	
	//Include moving mebels!!!
	protected virtual void UpdateSceneObjectStates()
	{
		for (int i = 0; i < cases.Length; i++)
		{
			if (i == activeCaseIndex)
			{
				for (int j = 0; j < 15; j++)
				{
					if (j == cases[i].actionIndex)
					{
						if (cases[i].isActionActive && cases[i].objectState[j])
							cases[i].objects[j].isPresent = true;
						else
							cases[i].objects[j].isPresent = false;
					}
					else
					{
						cases[i].objects[j].isPresent = cases[i].objectState[j];
					}
				}
			}
			else
			{
				for (int j = 0; j < 15; j++)
				{
					cases[i].objects[j].collider.SetActive(false);
				}
			}
		}
	}

	public virtual bool DragPredmetAndRemove(string name)
	{
		return false;
	}

	public virtual void ClickObject(int index)
	{
        if (!IsAllowOperation())
            return;

		// Callers pass 1-based numbers, so clicking 1 selects slot 0.
		index--;
		
		bool accepted = textContainer.TryClickObject(index);
		
		if (accepted)
		{
			GameObject searchGo = null;
			// goReserved, when set, supplies the texture and position for the fly-out animation in
			// place of go.
			searchGo = cases[activeCaseIndex].objects[index].goReserved;
			
			if (searchGo == null)
				searchGo = cases[activeCaseIndex].objects[index].go;
			
			Texture2D tex = searchGo.renderer.material.mainTexture as Texture2D;
			Transform tr = searchGo.transform;
			Vector3 p = Camera.main.WorldToScreenPoint(searchGo.transform.position);
			// Screen Y is flipped, because WorldToScreenPoint counts from the bottom while the
			// rect counts from the top; width and height come from the object's localScale.
			Rect animRect = new Rect(p.x, Screen.height - p.y - tr.localScale.y, tr.localScale.x, tr.localScale.y);
			string nameToAdd = cases[activeCaseIndex].objects[index].name;
			
			// State is cleared and saved only when the container accepts the removal, but the
			// sound and the finish check run either way.
			if (textContainer.RemoveAnimatedObj(tex, nameToAdd, animRect, index))
			{
				cases[activeCaseIndex].objectState[index] = false;
				cases[activeCaseIndex].objects[index].isPresent = false;
				textContainer.ReconstructView(true);
				SaveSceneState(null);
			}

			audio.PlayOneShot(klik_po_iskomomu_obektu);
			CheckCaseFinish();
		}
		else 
		{
			Shtraf.Instance.Click();
		}
	}


	/// <summary>
	/// Returns at the first object still to be found. Otherwise it runs the CaseFinished hook
	/// first, then awards the case's item, marks the case done and sets the index to -1.
	/// </summary>
	void CheckCaseFinish()
	{
		for (int i = 0; i < 15; i++)
		{
			if (cases[activeCaseIndex].objectState[i])
				return;
		}
		
		CaseFinished();
		
		GSManager.Instance.AddPredmetFromHOS(cases[activeCaseIndex].predmetName, cases[activeCaseIndex].predmetImageName);
		cases[activeCaseIndex].isDone = true;
		
		activeCaseIndex = -1;
	}

	/// <summary>
	/// Leaves the scene only after CheckCaseFinish has cleared the active case.
	/// </summary>
	public void CheckForFinish()
	{
		if (activeCaseIndex == -1)
		{
			SceneFaderBlack.Instance.SwitchToScene(backName);
		}
	}
	
	protected virtual void CaseFinished()
	{
		
	}

	public string GetObjectName(int index)
	{
		return cases[activeCaseIndex].objects[index].name;
	}

	public bool GetObjectState(int index)
	{
		return cases[activeCaseIndex].objectState[index];
	}

	public int GetActionIndex()
	{
		return cases[activeCaseIndex].actionIndex;
	}

	public bool GetIsActionActive()
	{
		return cases[activeCaseIndex].isActionActive;
	}

	public int GetCaseIndex()
	{
		return activeCaseIndex;
	}

	/// <summary>
	/// Lists the non-empty slots in order, leaving out the action object's slot unless its action
	/// is active. For example, with panelStates {3,-1,5,...}, actionIndex 5 and the action
	/// inactive, the result is [3].
	/// </summary>
	public int[] GetActiveIndexes()
	{
		List<int> activeIndexes = new List<int>();
		for (int i = 0; i < 8; i++)
		{
			if (panelStates[i] != -1)
			{
				if (panelStates[i] == GetActionIndex())
				{
					if (GetIsActionActive())
						activeIndexes.Add(panelStates[i]);
					else
						continue;
				}
				else
				{
					activeIndexes.Add(panelStates[i]);
				}
			}
		}

		return activeIndexes.ToArray();
	}
}
