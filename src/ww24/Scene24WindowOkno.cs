/*
 * Detail window where P_B24Ruchka is fitted. The drop saves isOknoOtkrito and animates the two
 * ruchka parts. It then shows the ruchka in the room and hides the window, and the manager's
 * AfterOknoFadeWindow runs the okno opening.
 */
using UnityEngine;

public class Scene24WindowOkno : SceneWindow
{
    public Scene24Manager sceneManager;
    
    public GameObject ruchkaDragHandler;
    public RotateMoveStepByStep ruchka1;
    public RotateMoveStepByStep ruchka2;
    
    public AudioClip vstavlyaem_okonnuyu_ruchku;
    
    protected override void Start ()
    {	
		base.Start();
	}
	
	protected override void Update ()
    {
		base.Update();
	}
    
    /// <summary>
    /// Refuses with false while the manager blocks operations; otherwise the window is drawn before
    /// the base show starts.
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
        
        if(predmetName=="P_B24Ruchka")
        {
            StartRuchkaAnim();
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// ruchka1 and ruchka2 animate together from alpha 0, but only ruchka1 has a callback. The
    /// sequence therefore ends when ruchka1 finishes, whatever state ruchka2 is in.
    /// </summary>
    public void StartRuchkaAnim()
    {
        _otherProcesses=true;
        audio.PlayOneShot(vstavlyaem_okonnuyu_ruchku);
        sceneManager.VstavilOknoRuchka();
        
        SetValueRecursively.SetAlpha(ruchka1.transform,0f,true);
        ruchka1.gameObject.SetActive(true);
        
        ruchka1.callBack=AfterRuchka1Anim;
        ruchka1.StartCalculate();
        
        SetValueRecursively.SetAlpha(ruchka2.transform,0f,true);
        ruchka2.gameObject.SetActive(true);
        
        ruchka2.StartCalculate();
    }
    /// <summary>
    /// Hiding starts the fade. The callback set by ClickOknoWindow then finds isOknoOtkrito true
    /// and animates the okno open.
    /// </summary>
    void AfterRuchka1Anim()
    {
        _otherProcesses=false;
        
        sceneManager.ShowRuchkaNaOkne();
        
        HideWindow();
    }
}
