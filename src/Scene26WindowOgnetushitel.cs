/*
 * Shows a window that advances through three stages kept in Scene26Manager: whole glass, broken
 * glass with the hose attached, and the hose cut. Dropping "P_B26Molotochek" or "P_B26Noj" sets
 * the matching manager flag first. Each drop then runs a RotateMoveStepByStep animation, and its
 * callback redraws the window from the flags. ClickShlang hands the hose to the manager, which
 * removes it from the scene and adds it as an item. While an animation runs, _otherProcesses is
 * true.
 */
using UnityEngine;

public class Scene26WindowOgnetushitel : SceneWindow
{
    public Scene26Manager sceneManager;

    public GameObject stekloCeloe;

    public GameObject molotokDragHandler;
    public RotateMoveStepByStep molotok;
    public AudioClip molotkom_razbivaem_steklo;

    public GameObject stekloRazbitoe;

    public GameObject nojDragHandler;
    public RotateMoveStepByStep noj;
    public AudioClip nojom_otrezaem_shlang;

    public GameObject shlandCollider;
    public GameObject shlang;




    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }

    public override bool ShowWindow()
    {
        if (!sceneManager.IsAllowOperation())
        {
            return false;
        }
        DrawObjectByState();
        base.ShowWindow();
        return true;
    }

    public override bool HideWindow()
    {
        if (!sceneManager.IsAllowOperation())
        {
            return false;
        }
        base.HideWindow();
        if (zakrytieOknaAudio)
        {
            audio.PlayOneShot(zakrytieOknaAudio);
        }
        return true;
    }

    public override void DrawObjectByState()
    {
        target.gameObject.SetActive(true);
        back.SetActive(true);
        // The hose visibility set here is overridden below when the glass is still whole.
        if (sceneManager.isShlangPresent)
        {
            shlang.SetActive(true);
        }
        else
        {
            shlang.SetActive(false);
        }
        // Stage order: the molotok handler shows while the glass is whole. The noj handler shows
        // once the glass is broken and the hose is uncut. shlandCollider shows once the hose is
        // cut.
        if (sceneManager.isStekloRazbit)
        {
            stekloCeloe.SetActive(false);
            molotokDragHandler.SetActive(false);
            stekloRazbitoe.SetActive(true);
            if (sceneManager.isShlangPresent)
            {
                if (sceneManager.isShlandRazrezon)
                {
                    nojDragHandler.SetActive(false);
                    shlandCollider.SetActive(true);
                }
                else
                {
                    nojDragHandler.SetActive(true);
                    shlandCollider.SetActive(false);
                }
            }
            else
            {
                // After the hose is taken, both the hose and its collider stay hidden.
                shlang.SetActive(false);
                shlandCollider.SetActive(false);
            }
        }
        else
        {
            stekloCeloe.SetActive(true);
            molotokDragHandler.SetActive(true);
            stekloRazbitoe.SetActive(false);
        }
        sceneManager.UpdateSceneObjectStates();
    }

    public override void AfterFadeWindow(bool isFadeStartToEnd)
    {
        base.AfterFadeWindow(isFadeStartToEnd);
        if (isFadeStartToEnd)
        {

        }
        else
        {
            target.gameObject.SetActive(false);
        }
    }

    public override bool DragPredmetAndRemove(string predmetName)
    {
        if (!sceneManager.IsAllowDragPredmet()) return false;

        if (predmetName == "P_B26Molotochek")
        {
            StartMolotokAnim();
            return true;
        }
        if (predmetName == "P_B26Noj")
        {
            StartNojAnimate();
            return true;
        }


        return false;
    }

    private void StartMolotokAnim()
    {
        // The flag is saved before the animation, so a redraw at any time shows broken glass.
        sceneManager.VstavilMolotok();

        molotok.gameObject.SetActive(true);
        molotok.callBack = AfterMolotokAnim;
        // The callback at step 4 swaps the glass while the animation is still running, before
        // AfterMolotokAnim.
        molotok.SetStepCallBack(4, AfterMolotokRazbilSteklo);
        molotok.StartCalculate();
        _otherProcesses = true;
        audio.PlayOneShot(molotkom_razbivaem_steklo);
    }

    private void AfterMolotokRazbilSteklo()
    {
        shlang.SetActive(true);
        stekloRazbitoe.SetActive(true);
        stekloCeloe.SetActive(false);
    }

    private void AfterMolotokAnim()
    {
        // The hammer object is hidden before redrawing, and DrawObjectByState never re-enables it.
        molotok.gameObject.SetActive(false);
        DrawObjectByState();
        _otherProcesses = false;
    }

    private void StartNojAnimate()
    {
        // The cut is set before the animation, but that call does not save it.
        sceneManager.ShlangRezan();
        noj.gameObject.SetActive(true);
        noj.callBack = AfterNojAnim;
        noj.StartCalculate();
        _otherProcesses = true;
        audio.PlayOneShot(nojom_otrezaem_shlang);
    }

    private void AfterNojAnim()
    {
        DrawObjectByState();
        _otherProcesses = false;
    }

    public void ClickShlang()
    {
        // VzialShlang clears isShlangPresent, saves, and adds the item; the redraw then hides the
        // hose and its collider.
        sceneManager.VzialShlang();
        DrawObjectByState();
    }
}
