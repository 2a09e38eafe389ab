using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// Base for mini-game scenes. Subclasses supply loading, saving and the object refresh.
/// </summary>
public abstract class BaseMGManager : MonoBehaviour 
{
    public int id = -1;

	public HUDManager hudManager;
	public TopHint hint;
    public string[] panelTexts; // store panel names
    public string panelKey;

    protected abstract void LoadSceneStates();
    protected abstract void SaveSceneStates();

    public abstract void ClickBackButton();
    protected abstract void UpdateSceneObjectStates();

	protected bool isCustomOperation;
	protected bool isSceneFadeBlack;

    /// <summary>
    /// Localized panel text is split on this marker. Text without the marker yields a single
    /// element.
    /// </summary>
    protected static readonly string stringNewLineKey = "&#xA#";
    protected string[] GetPanelStrings()
    {
        print(panelKey);
        string panelText = LocalizationManager.Instance.GetKeyText(panelKey);

        string[] stringToShow = Regex.Split(panelText, stringNewLineKey);
        print("length = " + stringToShow.Length);
        return stringToShow;
    }

    public bool sceneElementInProcess
    {
        get;
        protected set;
    }

	protected virtual void Awake()
	{
        sceneElementInProcess = false;
		// State is loaded in Awake so it is in place before any Start runs, including this class's
		// Start.
		LoadSceneStates();
	}

	protected virtual void Start()
	{
		GSManager.Instance.SaveMeAsCurrentScene("MG"+id);
		hudManager.SetLevelName("MG", id.ToString());
		hudManager.SetHUDModeMG();
		BFG.logMiniGameStart(id.ToString());
	}

	protected virtual void SceneHideBlack()
	{
		isSceneFadeBlack = true;
		SceneFaderBlack.Instance.HideBlack(AfterSceneFadeBlack);
	}

	protected virtual void AfterSceneFadeBlack()
	{
		isSceneFadeBlack = false;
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

	protected virtual void OnDestroy()
	{
		// Saving on destroy means that leaving the scene persists progress.
		SaveSceneStates();
	}

	public virtual void ClickBackground()
	{
        if (!IsAllowOperation())
            return;

		CloseOpenedWindows();
	    hint.HideAnimated();
	}

    /// <summary>
    /// Unlike ShowHint, this ignores IsAllowOperation.
    /// </summary>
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

        // If the click closed a window, it is consumed and no hint is shown.
        if (CloseOpenedWindows())
            return;

        string txt = LocalizationManager.Instance.GetKeyText(text);
	    hint.ShowAnimated(txt, audio);
	}

    public virtual bool DragPredmetAndRemove(string name)
    {   
        return false;
    }

	/// <summary>
	/// Unlike the HOG manager, this also blocks while RateController is showing, and it does not
	/// check isSceneFadeBlack.
	/// </summary>
	public virtual bool IsAllowOperation()
	{
		if (!hudManager.IsAllowActions())
			return false;

		if(isCustomOperation)
			return false;

		if (RateController.Instance.isShowing)
			return false;

		return true;
	}

    public virtual bool IsAllowDragPredmet()
	{
		if (hudManager.IsUIShowing())
			return false;

		if(isCustomOperation)
			return false;

		return true;
	}

	protected virtual bool IsThereOpenedWindows()
	{
		return false;
	}
	
	protected virtual bool CloseOpenedWindows()
	{
		return false;
	}

	protected void MiniGameFinished()
	{
		BFG.logMiniGameFinished(id.ToString());
	}
	
	public virtual void ClickSkip()
	{
		BFG.logMiniGameSkipped(id.ToString());
	}
}
