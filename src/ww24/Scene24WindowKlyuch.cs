/*
 * Detail window for the Klyuch spot, where the P_B24Shlang item is attached. A successful drop
 * saves the shlang flag and unlocks ww32 on the map. It then plays the shlang animation and hides
 * the window, after which the manager's fade callback switches to ww32.
 */
using UnityEngine;

public class Scene24WindowKlyuch : SceneWindow
{
    public Scene24Manager sceneManager;
    
    public GameObject shlangDragHandler;
    public RotateMoveStepByStep shlang;
    public AudioClip privyazyvaem_shlang;
    
    protected override void Start ()
    {	
		base.Start();
	}
	
	protected override void Update ()
    {
		base.Update();
	}
    
    /// <summary>
    /// Draws the state before the base show, so the content is right from the first faded-in frame.
    /// Returns false without opening while the manager refuses operations.
    /// </summary>
    public override bool ShowWindow()
    {
        if(!sceneManager.IsAllowOperation())
        {
            return false;
        }
        
        DrawObjectByState();
        
        base.ShowWindow();
        
        return true;
    }
    public override bool HideWindow()
    {
        if(!sceneManager.IsAllowOperation())
        {
            return false;
        }
        
        base.HideWindow();
        
        // The implicit bool check on the AudioClip skips the sound when no clip is assigned.
        if(zakrytieOknaAudio)
        {
            audio.PlayOneShot(zakrytieOknaAudio);
        }
        
        return true;
    }
    public override void DrawObjectByState()
    {
        target.gameObject.SetActive(true);
        back.SetActive(true);
        
        sceneManager.UpdateSceneObjectStates();
    }
    /// <summary>
    /// On fade-out the target is deactivated; fade-in needs nothing extra.
    /// </summary>
    public override void AfterFadeWindow(bool isFadeStartToEnd)
    {
        base.AfterFadeWindow(isFadeStartToEnd);
        
        if(isFadeStartToEnd)
        {
        
        }
        else
        {
            target.gameObject.SetActive(false);
        }
    }
    
    public override bool DragPredmetAndRemove(string predmetName)
    {
        if(!sceneManager.IsAllowDragPredmet())//Проверка диалогового окна,Прогресс анимации,Скрыть малюсенькое сообщение подсказки
        {
            return false;
        }
        
        if(predmetName=="P_B24Shlang")
        {
            StartShlangAnim();
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// _otherProcesses stays true until AfterShlangAnim. The shlang starts fully transparent, and
    /// its drag handler is switched off once the drop is accepted.
    /// </summary>
    public void StartShlangAnim()
    {
        _otherProcesses=true;
        sceneManager.VstavilShlang();
        sceneManager.hudManager.OpenMapLevel("ww32");
        audio.PlayOneShot(privyazyvaem_shlang);
        shlangDragHandler.SetActive(false);
        
        
        SetValueRecursively.SetAlpha(shlang.transform,0f,true);
        shlang.gameObject.SetActive(true);
        
        shlang.callBack=AfterShlangAnim;
        shlang.StartCalculate();
    }
    void AfterShlangAnim()
    {
        // Clears the flag, then hides the window; that hide is the fade that sends the manager to
        // ww32.
        _otherProcesses=false;
        
        HideWindow();
    }
}
