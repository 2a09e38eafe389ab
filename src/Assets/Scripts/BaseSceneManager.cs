using UnityEngine;

/// <summary>
/// Base of the exploration scenes wwN: loads and saves the scene's state, sets the HUD to scene mode,
/// fades the scene in and out, validates the player's actions and keeps the morph collectible of the scene.
/// </summary>
public abstract class BaseSceneManager : MonoBehaviour
{
	public string id;

	public HUDManager hudManager;
	public TopHint hint;
	public BleskManager bleskManager;

	// morph collectible of the scene
	public GameObject morf;
	protected bool isMorfTaken;
	protected bool isMorfVisible;

	protected bool isCustomOperation;
	protected bool isSceneFadeBlack;

	public bool sceneElementInProcess
	{
		get;
		protected set;
	}

	protected abstract void LoadSceneStates();
	protected abstract void SaveSceneStates();
	public virtual void UpdateSceneObjectStates()
	{
		UpdateMorf();
	}
	public abstract void ClickBackButton();

	protected virtual void Awake()
	{
		sceneElementInProcess = false;
		LoadSceneStates();
	}

	protected virtual void Start()
	{
		GSManager.Instance.SaveMeAsCurrentScene("ww" + id);
		hudManager.SetLevelName("ww", id);
		hudManager.SetHUDModeScene();
		UpdateMorf();
	}

	protected virtual void OnDestroy()
	{
	}

	/// <summary>
	/// Reads the morph collectible's state from the scene's saved state.
	/// </summary>
	protected void LoadSceneStatesForMorf(StateList state)
	{
		if (state == null)
		{
			isMorfTaken = false;
			isMorfVisible = true;
			return;
		}
		if (!state.TryGetBoolValue("isMorfTaken", out isMorfTaken))
		{
			isMorfTaken = false;
		}
		if (!state.TryGetBoolValue("isMorfVisible", out isMorfVisible))
		{
			isMorfVisible = true;
		}
	}

	private void UpdateMorf()
	{
		if (morf != null)
			morf.SetActive(isMorfVisible && !isMorfTaken);
	}

	public virtual void ClickMorf()
	{
		if (!IsAllowOperation())
			return;
		if (isMorfTaken || !isMorfVisible)
			return;
		isMorfTaken = true;
		SaveSceneStates();
		UpdateMorf();
		hudManager.GetOneMoreMorf();
	}

	protected virtual void SceneHideBlack()
	{
		isSceneFadeBlack = true;
		SceneFaderBlack.Instance.HideBlack(AfterSceneFadeBlack);
	}

	protected virtual void AfterSceneFadeBlack()
	{
		isSceneFadeBlack = false;
		hudManager.AfterSceneFadeBlack();
	}

	protected virtual void SwitchToScene(string SceneName, float zoomSpeed, Vector2 dir)
	{
		isSceneFadeBlack = true;
		SceneFaderBlack.Instance.SwitchToScene(SceneName, zoomSpeed, dir);
	}

	protected virtual void SwitchToScene(string SceneName)
	{
		isSceneFadeBlack = true;
		SceneFaderBlack.Instance.SwitchToScene(SceneName);
	}

	/// <summary>
	/// The device's video player calls this when the scene's video has been played.
	/// </summary>
	public virtual void AndroidVideoPlayBackFinish(string videoFileName)
	{
	}

	public static void StopAudioSoundManager()
	{
		GameObject obj = GameObject.FindGameObjectWithTag("SoundManager");
		if (obj != null && obj.audio != null)
			obj.audio.Stop();
	}

	public static void PlayAudioSoundManager()
	{
		GameObject obj = GameObject.FindGameObjectWithTag("SoundManager");
		if (obj != null && obj.audio != null)
			obj.audio.Play();
	}

	public virtual bool IsAllowOperation()
	{
		if (!hudManager.IsAllowActions())
			return false;

		if (isCustomOperation || isSceneFadeBlack)
			return false;

		if (RateController.Instance.isShowing)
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

	/// <summary>
	/// Nothing may be done at all: the scene is fading or runs its own operation.
	/// </summary>
	public bool IsBlockedFull()
	{
		return isCustomOperation || isSceneFadeBlack;
	}

	protected virtual bool IsThereOpenedWindows()
	{
		return false;
	}

	public virtual bool CloseOpenedWindows()
	{
		return false;
	}

	public virtual void ClickBackground()
	{
		if (!IsAllowOperation())
			return;

		CloseOpenedWindows();
		hint.HideAnimated();
	}

	public virtual bool DragPredmetAndRemove(string name)
	{
		return false;
	}

	public void ShowHintAlways(string text, AudioClip audio = null)
	{
		string txt = LocalizationManager.Instance.GetKeyText(text);
		hint.ShowAnimated(txt, audio);
	}

	public void ShowHint(string text, AudioClip audio = null)
	{
		if (!IsAllowOperation())
			return;

		string txt = LocalizationManager.Instance.GetKeyText(text);
		hint.ShowAnimated(txt, audio);
	}

	public void ShowHintCloseWindow(string text, AudioClip audio = null)
	{
		if (!IsAllowOperation())
			return;

		if (CloseOpenedWindows())
			return;

		string txt = LocalizationManager.Instance.GetKeyText(text);
		hint.ShowAnimated(txt, audio);
	}
}
