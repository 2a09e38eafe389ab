/*
 * Detail window for the tumba. Dropping P_B24Kluch runs a chained animation: the key moves, a
 * frame animation plays, then the doors swap, with _otherProcesses held throughout. Once the tumba
 * is open, the kaseta can be clicked to take it. The flags live on the manager and are saved there
 * as each action starts, so DrawObjectByState alone decides what shows on reopen.
 */
using UnityEngine;

public class Scene24WindowTumba : SceneWindow
{
    public Scene24Manager sceneManager;
    public AudioClip otkryvaem_dvercu_pod_chasami;
    public RotateMoveStepByStep dverOpen;
    public RotateMoveStepByStep dverClose;
    public RotateMoveStepByStep kluchTransform;
    public GameObject kluchDragHandler;
    public GameObject kaseta;
    public GameObject kasetaCollider;
    public FrameAnimate kluchAnim;
    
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
        
        return true;
    }
    public override void DrawObjectByState()
    {
        target.gameObject.SetActive(true);
        back.SetActive(true);
        
        // Open tumba: the key target is gone, the open door shows, and the kaseta and its collider
        // appear only while the kaseta is inside. Closed tumba: the key target shows and there is
        // no kaseta.
        if(sceneManager.isTumbaOpen)
        {
            kluchDragHandler.SetActive(false);
            dverClose.gameObject.SetActive(false);
            dverOpen.gameObject.SetActive(true);
            if(sceneManager.isKasetaVTumbePresent)
            {
                kaseta.SetActive(true);
                kasetaCollider.SetActive(true);
            }
            else
            {
                kaseta.SetActive(false);
                kasetaCollider.SetActive(false);
            }
        }
        else
        {
            kaseta.SetActive(false);
            kasetaCollider.SetActive(false);
            kluchDragHandler.SetActive(true);
            dverOpen.gameObject.SetActive(false);
            dverClose.gameObject.SetActive(true);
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
        
        if(predmetName=="P_B24Kluch")
        {
            StartKluchAnim();
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Chain: kluchTransform, then kluchAnim, then dverOpen, each started from the previous
    /// callback. isTumbaOpen is saved at the start, so leaving mid-chain still loads the tumba as
    /// open.
    /// </summary>
    void StartKluchAnim()
    {
        _otherProcesses=true;
        audio.PlayOneShot(otkryvaem_dvercu_pod_chasami);
        sceneManager.TubmaOtkrit();
        kluchDragHandler.SetActive(false);
        
        SetValueRecursively.SetAlpha(kluchTransform.transform,0f,true);
        kluchTransform.gameObject.SetActive(true);
        
        kluchTransform.callBack=AfterKluchTransformAnim;
        kluchTransform.StartCalculate();
    }
    void AfterKluchTransformAnim()
    {
        kluchAnim.gameObject.SetActive(true);
        kluchAnim.callBack=AfterKluchAnim;
        kluchAnim.StartAnimate();
    }
    void AfterKluchAnim()
    {
        // Shows the kaseta before the door animation. Its collider comes on only in the final
        // DrawObjectByState.
        kaseta.SetActive(true);
        
        // dverClose has no callback; the end of the chain is tracked only through dverOpen.
        dverClose.StartCalculate();
        
        SetValueRecursively.SetAlpha(dverOpen.transform,0f,true);
        dverOpen.gameObject.SetActive(true);
        
        dverOpen.callBack=AfterDverOpenAnim;
        dverOpen.StartCalculate();
    }
    void AfterDverOpenAnim()
    {
        _otherProcesses=false;
        
        DrawObjectByState();
    }
    
    public void ClickKaseta()
    {
        sceneManager.VziatKasetaIzTumbi();
        
        // The redraw hides the kaseta and its collider, because isKasetaVTumbePresent is now
        // false.
        DrawObjectByState();
    }
}
