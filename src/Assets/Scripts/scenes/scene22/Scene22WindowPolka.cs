/*
 * Controls the polka close-up window. While the manager's isStekloNameste is true, steklo covers
 * the bottles: they are drawn but their colliders are off, and only the cutter drop target is
 * active. Dropping "P_B22Steklorez" runs four steklorez animations one after another through
 * callbacks, and then the manager hands out steklo and the redraw makes the remaining bottles
 * clickable. Clicking a bottle asks the manager to take it and then redraws.
 */
using UnityEngine;

public class Scene22WindowPolka : SceneWindow {

    public Scene22Manager sceneManager;
    public GameObject steklo;
    public GameObject steklorezDragHandler;
    public GameObject redWine;
    public GameObject redWineCollider;
    public GameObject whiteWine;
    public GameObject whiteWineCollider;

    public AudioClip srezaem_steklorezom_steklo;
    public RotateMoveStepByStep steklorez1;
    public RotateMoveStepByStep steklorez2;
    public RotateMoveStepByStep steklorez3;
    public RotateMoveStepByStep steklorez4;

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
        this.target.gameObject.SetActive(true);
        this.back.SetActive(true);
        // With steklo in place both bottles show but cannot be clicked; once it is cut, each
        // bottle and its collider follow their own flag, e.g. red taken leaves only whiteWine and
        // its collider active.
        if (this.sceneManager.isStekloNameste)
        {
            this.steklo.SetActive(true);
            this.steklorezDragHandler.SetActive(true);

            this.redWine.SetActive(true);
            this.redWineCollider.SetActive(false);
            this.whiteWine.SetActive(true);
            this.whiteWineCollider.SetActive(false);
        }
        else
        {
            this.steklo.SetActive(false);
            this.steklorezDragHandler.SetActive(false);

            if (this.sceneManager.isRedWineNameste)
            {
                this.redWine.SetActive(true);
                this.redWineCollider.SetActive(true);
            }
            else
            {
                this.redWine.SetActive(false);
                this.redWineCollider.SetActive(false);
            }
            if (this.sceneManager.isWhiteWineNameste)
            {
                this.whiteWine.SetActive(true);
                this.whiteWineCollider.SetActive(true);
            }
            else
            {
                this.whiteWine.SetActive(false);
                this.whiteWineCollider.SetActive(false);
            }
        }

        this.sceneManager.UpdateSceneObjectStates();
    }
    public override void AfterFadeWindow(bool isFadeStartToEnd)
    {
        base.AfterFadeWindow(isFadeStartToEnd);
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
        print("ddd");
        if (!this.sceneManager.IsAllowDragPredmet())
        {
            return false;
        }
        print("aa");

        // Only the cutter is accepted; every other item name returns false.
        if(predmetName=="P_B22Steklorez"){
            this.StekloRezat();
            return true;
        }

        return false;
    }

    public void ClickRedWine()
    {
        if (!this.sceneManager.IsAllowOperation())
        {
            return;
        }

        // The manager saves the flag and adds the item first, so the redraw then hides this
        // bottle.
        this.sceneManager.VziatRedWine();
        this.DrawObjectByState();
    }

    public void ClickWhiteWine()
    {
        if (!this.sceneManager.IsAllowOperation())
        {
            return;
        }

        this.sceneManager.VziatWhiteWine();
        this.DrawObjectByState();
    }

    private void StekloRezat()
    {
        // Stays set for the whole four-step chain and is cleared only in AfterSteklorez4Anim.
        this._otherProcesses = true;

        // isStekloNameste is saved as false before the animation, so if the scene is left
        // mid-chain, the manager's AfterSceneFadeBlack hands out steklo on the next load.
        this.sceneManager.VstavilSteklorez();
        this.steklorez1.gameObject.SetActive(true);
        // Each step sets its callback before StartCalculate; each callback hides the finished
        // object and starts the next one.
        this.steklorez1.callBack = new RotateMoveStepByStep.CallBackMethod(this.AfterSteklorez1Anim);
        this.steklorez1.StartCalculate();
        this.audio.PlayOneShot(this.srezaem_steklorezom_steklo);
    }
    private void AfterSteklorez1Anim()
    {
        this.steklorez1.gameObject.SetActive(false);
        this.steklorez2.gameObject.SetActive(true);
        this.steklorez2.callBack = new RotateMoveStepByStep.CallBackMethod(this.AfterSteklorez2Anim);
        this.steklorez2.StartCalculate();
    }
    private void AfterSteklorez2Anim()
    {
        this.steklorez2.gameObject.SetActive(false);
        this.steklorez3.gameObject.SetActive(true);
        this.steklorez3.callBack = new RotateMoveStepByStep.CallBackMethod(this.AfterSteklorez3Anim);
        this.steklorez3.StartCalculate();
    }

    private void AfterSteklorez3Anim()
    {
        this.steklorez3.gameObject.SetActive(false);
        this.steklorez4.gameObject.SetActive(true);
        this.steklorez4.callBack = new RotateMoveStepByStep.CallBackMethod(this.AfterSteklorez4Anim);
        this.steklorez4.StartCalculate();
    }

    private void AfterSteklorez4Anim()
    {
        // After the last step the manager gives steklo, and the redraw hides the glass and turns
        // on the colliders of the bottles that are still present.
        this._otherProcesses = false;
        this.steklorez4.gameObject.SetActive(false);
        this.sceneManager.VziatSteklo();
        this.DrawObjectByState();
    }


}
