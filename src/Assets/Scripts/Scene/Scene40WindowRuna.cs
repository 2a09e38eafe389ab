/*
 * Close-up window that shows a rune and its collider while the scene manager reports
 * isRunaPresent. Clicking the rune calls the manager's VziatRuna and then redraws. Show and hide
 * are gated on IsAllowOperation, and every dropped item is refused.
 */
using UnityEngine;

public class Scene40WindowRuna : SceneWindow
{
	public Scene40Manager sceneManager = null;
	
	public GameObject runa = null;
	
	public GameObject runaCollider = null;
	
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
        if ( ! sceneManager.IsAllowOperation() )
        { return false; }
	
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

		// The rune and its collider are toggled together from the same flag, so they are never
		// shown apart.
		if (sceneManager.isRunaPresent)
		{
			runa.SetActive(true);
			runaCollider.SetActive(true);
		}
		else
		{
			runa.SetActive(false);
			runaCollider.SetActive(false);
		}
		
        sceneManager.UpdateSceneObjectStates();
    }


    public override void AfterFadeWindow(bool isFadeStartToEnd)
    {
        base.AfterFadeWindow(isFadeStartToEnd);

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
        return false;
    }
    
    /// <summary>
    /// This click has no IsAllowOperation check of its own. The manager call comes before the
    /// redraw, so DrawObjectByState reflects whatever state VziatRuna sets.
    /// </summary>
    public void ClickRuna()
    {
    	sceneManager.VziatRuna();
		DrawObjectByState();
    }
}
