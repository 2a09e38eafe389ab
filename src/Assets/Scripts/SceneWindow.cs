/*
 * Base for fading pop-up windows. ShowWindow and HideWindow start the inherited fade together with
 * a backdrop fade and a sound. The completion callback AfterFadeWindow clears the busy flag, sets
 * isShow and passes the fade direction to callBackAfterFadeAnimated. Hint objects registered
 * through SetHintShower are destroyed once a hide finishes.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public abstract class SceneWindow : LinerTransRecFade 
{
    public delegate void CallBackAfterFadeAnimatedType(bool isFaceStartToEnd);
    public GameObject back;

    protected AudioClip otkrivanieOknaAudio;
    protected AudioClip zakrytieOknaAudio;

    public WindowsBackTransparence windowsBackTransparence;
    
    private bool _isInProcess;
    protected bool _otherProcesses;
    /// <summary>
    /// True while this window's fade, the backdrop animation or a subclass operation flagged by
    /// _otherProcesses runs; both show and hide refuse to start then.
    /// </summary>
    public bool isInProcess
    {
        get
        {
            return _isInProcess || windowsBackTransparence.isRunning || _otherProcesses;
        }
    }

    public bool isShow { get; private set; }

    public CallBackAfterFadeAnimatedType callBackAfterFadeAnimated;

    public abstract void DrawObjectByState();
    private List<GameObject> hints = new List<GameObject>();

    void Awake() 
    {
        // Resources.Load yields null for a missing clip, which is why each play is guarded.
        otkrivanieOknaAudio = Resources.Load("Audio/Otkrytie_okna", typeof(AudioClip)) as AudioClip;
        zakrytieOknaAudio = Resources.Load("Audio/Zakrytie_okna", typeof(AudioClip)) as AudioClip;
    }
	
    protected override void Start()
    {
        base.Start();

        _isInProcess = false;
        isShow = false;
        // Windows start hidden; only ShowWindow activates the target again through a subclass's
        // DrawObjectByState.
        target.gameObject.SetActive(false);
    }

    protected override void Update()
    {
        base.Update();
    }

    public virtual bool ShowWindow()
    {
        if (isInProcess)
            return false;

		windowsBackTransparence.FadeIn();

        _isInProcess = true;
        isShow = true;
        FadeStartToEnd(AfterFadeWindow);

        if (otkrivanieOknaAudio != null)
            audio.PlayOneShot(otkrivanieOknaAudio);
        return true;
    }

    /// <summary>
    /// Also refused while the rate dialog is showing. isShow remains true until AfterFadeWindow
    /// runs at the end of the fade-out.
    /// </summary>
    public virtual bool HideWindow()
    {
		if (isInProcess)
            return false;

		if (RateController.Instance.isShowing)
			return false;

        windowsBackTransparence.FadeOut();

        _isInProcess = true;
        isShow = true;
        FadeEndToStart(AfterFadeWindow);

        if (zakrytieOknaAudio != null)
            audio.PlayOneShot(zakrytieOknaAudio);
        return true;
    }

    /// <summary>
    /// Passed to the fade as its completion callback; isFadeStartToEnd is true after showing and
    /// false after hiding.
    /// </summary>
    public virtual void AfterFadeWindow(bool isFadeStartToEnd)
    {
        _isInProcess = false;
        if (isFadeStartToEnd)
        {
            isShow = true;
        }
        else
        {
            isShow = false;
            foreach (var h in hints)
                Destroy(h);
            hints.Clear();
        }

        if (callBackAfterFadeAnimated != null)
            callBackAfterFadeAnimated (isFadeStartToEnd);
    }

	public virtual bool DragPredmetAndRemove (string name)
	{
		return false;
	}

    public void SetHintShower(GameObject hint)
    {
        hints.Add(hint);
    }
}
