/*
 * Detail window with two steps in fixed order. P_B24Videomagnitofon places the magnitafon, and
 * only then is the kaseta drag target enabled for P_B24Videozapis. The kaseta step marks the TV
 * broken, adds a journal page, closes the window and asks the manager for the demon death video.
 */
using UnityEngine;

public class Scene24WindowMagnitafon : SceneWindow
{
    public Scene24Manager sceneManager;
    
    public GameObject magnitafonDragHandler;
    public RotateMoveStepByStep magnitaforn;
    public AudioClip stavim_videomagnitofon;
    
    public RotateMoveStepByStep kaseta;
    public GameObject kasetaDragHandler;
    
    protected override void Start ()
    {	
		base.Start();
	}
	
	protected override void Update ()
    {
		base.Update();
	}
    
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
        
        if(zakrytieOknaAudio)
        {
            audio.PlayOneShot(zakrytieOknaAudio);
        }
        
        // Closing this window also hides the manager's hint animation.
        sceneManager.hint.HideAnimated();
        
        return true;
    }
    public override void DrawObjectByState()
    {
        target.gameObject.SetActive(true);
        back.SetActive(true);
        
        // kasetaDragHandler is active only while the magnitafon is present, which enforces the
        // step order. The placed magnitafon replaces its own drag handler.
        if(sceneManager.isMagnitafonPresent)
        {
            magnitaforn.gameObject.SetActive(true);
            magnitafonDragHandler.SetActive(false);
            kasetaDragHandler.SetActive(true);
        }
        else
        {
            magnitaforn.gameObject.SetActive(false);
            magnitafonDragHandler.SetActive(true);
            kasetaDragHandler.SetActive(false);
        }
        
        sceneManager.UpdateSceneObjectStates();
    }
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
        
        if(predmetName=="P_B24Videomagnitofon")
        {
            StartMagnitafonAnim();
            return true;
        }
        if(predmetName=="P_B24Videozapis")
        {
            StartKasetaAnim();
            return true;
        }
        
        return false;
    }
    
    
    /// <summary>
    /// The flag is saved first through MagnitafonVstavlen. The model starts fully transparent, and
    /// AfterMagnitafonAnim redraws, which turns on the kaseta target.
    /// </summary>
    void StartMagnitafonAnim()
    {
        _otherProcesses=true;
        sceneManager.MagnitafonVstavlen();
        audio.PlayOneShot(stavim_videomagnitofon);
        magnitafonDragHandler.SetActive(false);
        
        
        SetValueRecursively.SetAlpha(magnitaforn.transform,0f,true);
        magnitaforn.gameObject.SetActive(true);
        
        magnitaforn.callBack=AfterMagnitafonAnim;
        magnitaforn.StartCalculate();
    }
    void AfterMagnitafonAnim()
    {
        _otherProcesses=false;
        
        DrawObjectByState();
    }
    
    /// <summary>
    /// TVRazbit is saved before the animation, so the later DrawObjectByState hides the demon and
    /// shows the broken TV in the room.
    /// </summary>
    void StartKasetaAnim()
    {
        _otherProcesses=true;
        sceneManager.TVRazbit();
        
        kaseta.gameObject.SetActive(true);
        
        kaseta.callBack=AfyterKasetaAnim;
        kaseta.StartCalculate();
    }
    /// <summary>
    /// Order: journal page 56, redraw, clear _otherProcesses, hide, then the video. The flag is
    /// cleared before HideWindow, which starts with the manager's IsAllowOperation gate.
    /// </summary>
    void AfyterKasetaAnim()
    {
        sceneManager.hudManager.AddJournalPage(56,true);
        
        DrawObjectByState();
        
        _otherProcesses=false;
        
        HideWindow();
        
        sceneManager.StartDemonDiveVideo();
    }
}
