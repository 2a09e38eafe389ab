/*
 * Close-up window with a drag target that stays active until the scene manager records
 * isPlamiaVzeta. Showing and hiding both refuse while the manager disallows operations. Showing
 * draws the objects from the manager's flags before the base window opens. Dropping the item named
 * P_B40Lampada calls VziialLampaPlamya, redraws the window and plays a clip.
 */
using UnityEngine;

public class Scene40WindowLampa : SceneWindow
{
	public Scene40Manager sceneManager = null;

	public AudioClip nabiraem_vechnoe_plamya = null;

	public GameObject lampaDragHandler = null;

    protected override void Start()
    {
        base.Start();
    }

    // можно добавить обработку событий, инициированных в потомке
    protected override void Update()
    {
        base.Update();
    }

	public override bool ShowWindow()
    {
        // Returns false without drawing anything, so a caller can tell the window did not open.
        if ( ! sceneManager.IsAllowOperation() )
        { return false; }

		// Drawing comes before the base show, so the window opens with its objects already
		// matching the manager's flags.
		DrawObjectByState();

        base.ShowWindow();

		return true;
    }

    // возвращает true если операция была выполнена успешно
	public override bool HideWindow()
    {
        if ( ! sceneManager.IsAllowOperation() )
        { return false; }
		
		base.HideWindow();
		
        if (zakrytieOknaAudio) audio.PlayOneShot(zakrytieOknaAudio);

		return true;
	}
    
    public override void DrawObjectByState()
    {
        target.gameObject.SetActive(true);
		back.SetActive(true);
		
		// While isPlamiaVzeta is true the drag handler is off, so the window no longer shows a
		// drop target.
		if (sceneManager.isPlamiaVzeta)
		{  lampaDragHandler.SetActive(false);	}
		else
		{  lampaDragHandler.SetActive(true);	}
		
        sceneManager.UpdateSceneObjectStates();
    }


    public override void AfterFadeWindow(bool isFadeStartToEnd)
    {
        base.AfterFadeWindow(isFadeStartToEnd);

        // A fade with isFadeStartToEnd false ends with the target deactivated once the base
        // handling has run.
        if (isFadeStartToEnd) // был стрелочный режим
        {
        }
        else // был режим полного экрана
        {
            // скрыть target
            target.gameObject.SetActive(false);
        }
    }
    
    public override bool DragPredmetAndRemove(string predmetName)
    {
        if (! sceneManager.IsAllowDragPredmet())
        { return false; }

		if (predmetName == "P_B40Lampada")
        {
			StartLampaAnim();
            return true;
        }
        
        return false;
    }
    
    private void StartLampaAnim()
    {
		// The manager call comes first so the redraw that follows reads its updated flag.
		sceneManager.VziialLampaPlamya();
	
		DrawObjectByState();
		
		audio.PlayOneShot(nabiraem_vechnoe_plamya);
    }
}
