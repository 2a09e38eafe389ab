/*
 * Controls the bochka close-up window, whose only content is runa, drawn while
 * Scene22Manager.isRunaPresent is true. ClickRuna hands taking the runa to the manager's VziatRuna
 * and then redraws. Showing, hiding and clicks all go through the manager's IsAllowOperation, and
 * no dragged item is ever accepted here.
 */
using UnityEngine;

public class Scene22WindowBochka : SceneWindow {

    public Scene22Manager sceneManager;
    public GameObject runa;
    public GameObject runaCollider;
    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }

    //Переопределяем
    public override bool ShowWindow()
    {
        if (!this.sceneManager.IsAllowOperation())
        {
            return false;
        }
        this.DrawObjectByState();

        base.ShowWindow();
        return true;
    }
    //Переопределяем
    public override bool HideWindow()
    {
        if (!this.sceneManager.IsAllowOperation())
        {
            return false;
        }

        base.HideWindow();
        return true;
    }

    //переопределяем
    public override void DrawObjectByState()
    {
        // target and back are switched on before base.ShowWindow; AfterFadeWindow switches target
        // off again after the closing fade.
        this.target.gameObject.SetActive(true);
        this.back.SetActive(true);
        if (this.sceneManager.isRunaPresent)
        {
            
            this.runa.SetActive(true);
            this.runaCollider.SetActive(true);
        }
        else
        {
            this.runa.SetActive(false);
            this.runaCollider.SetActive(false);
        }

    
        // The scene behind the window is refreshed as well, so both views follow the same flags.
        this.sceneManager.UpdateSceneObjectStates();
    }
    public override void AfterFadeWindow(bool isFadeStartToEnd)
    {
        base.AfterFadeWindow(isFadeStartToEnd);
        // Only the closing fade, with isFadeStartToEnd false, needs work: it deactivates target.
        if (isFadeStartToEnd)
        {
        }
        else
        {
            this.target.gameObject.SetActive(false);
        }
    }

    //переопределяем
    public override bool DragPredmetAndRemove(string predmetName)
    {
        // Every path returns false.
        if (!this.sceneManager.IsAllowDragPredmet())
        {
            return false;
        }

        //блокировать во время проигрывания анимации
        if (this._otherProcesses)
        {
            return false;
        }

        return false;
    }

    //Обработка клика выбора руны
    public void ClickRuna()
    {
        if (!this.sceneManager.IsAllowOperation())
        {
            return;
        }

        // VziatRuna clears isRunaPresent first, so the redraw hides runa and its collider; the
        // window itself closes through the callback VziatRuna passes to AddPredmet.
        this.sceneManager.VziatRuna();
        DrawObjectByState();
    }
}
