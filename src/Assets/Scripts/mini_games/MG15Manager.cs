/*
 * Runs a ring puzzle of twelve slots whose items are added by dragging inventory names onto the
 * scene; monetiDragHandler stays active until all twelve flags in monetiPresent are set.
 * monetiStates maps each slot to the index of the item shown there, and Update snaps every item to
 * its slot's position each frame except while a swap or the finish sequence animates. The ring can
 * be rotated one slot at a time or slots 4 and 6 exchanged, and CheckForFinish runs after every
 * completed move. When each slot holds its own index it starts the monetiAnims one after another,
 * then the svechenie effects, and finally returns to scene ww46. Presence flags and isMGDone are
 * loaded and saved through GSManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class MG15Manager : BaseMGManager
{
    public AudioClip vstavlyaem_monetku2;

    private bool isMGDone;
    /// <summary>
    /// One flag per slot index 0 to 11; true means that item is placed and visible. The flags are
    /// stored under keys "moneta0" to "moneta11".
    /// </summary>
    private bool[] monetiPresent = new bool[12];

    public GameObject monetiDragHandler;
    public Transform[] moneti;
    public Transform[] monetiPos = new Transform[12];
    public FrameAnimate[] monetiAnims;

    public Transform monetiCenter;
    /// <summary>
    /// monetiStates[i] is the index into moneti of the item drawn at slot i, and the puzzle is
    /// solved when monetiStates[i] == i for every i. SaveSceneStates does not write it, so the
    /// arrangement is not part of the saved state.
    /// </summary>
    public int[] monetiStates = new int[12];
    /// <summary>
    /// A rotation first slerps toward targetAngleSmooth, then back to targetAngleCorrect, and only
    /// then commits the one-slot shift; with the defaults the ring overshoots to 35 degrees and
    /// settles at 30.
    /// </summary>
    public float targetAngleSmooth = 35;
    public float targetAngleCorrect = 30;
    public float rotateSpeed = 1;

    public AudioClip najimaem_na_knopku_5;
    public AudioClip otpuskaem_knopku_5;

    private bool isRotatingLeft;
    private bool isRotatingRight;
    /// <summary>
    /// Holds targetAngleSmooth during the first phase of a rotation and targetAngleCorrect during
    /// the second.
    /// </summary>
    private float targetAngle;

    private bool isSwapping;
    private MG15MonetaSwap leftSwap, rightSwap;

    private bool isFinishAnim;
    public AudioClip vse_sobrano_pravilno2;
    /// <summary>
    /// Advances from 0 to 12 as StartMonetiRotate starts each monetiAnims entry.
    /// </summary>
    private int currentRotateIndex;
    public RotateMoveStepByStep[] svechenie;

    protected override void LoadSceneStates()
    {
        // A null StateList means nothing was saved for this id yet, so every slot starts empty; a
        // missing key is treated the same way for that one flag.
        StateList states = GSManager.Instance.GetMGState(id);
        if (states == null)
        {
            isMGDone = false;
            for (int i = 0; i < 12; i++)
            {
                monetiPresent[i] = false;
            }
        }
        else
        {
            if(!states.TryGetBoolValue("isMGDone", out isMGDone))
            {
                isMGDone = false;
                print("isMGDone state missing");
            }

            for (int i = 0; i < 12; i++)
            {
                if(!states.TryGetBoolValue("moneta"+i, out monetiPresent[i]))
                {
                    monetiPresent[i] = false;
                    print("moneta"+i+" state missing");
                }
            }
        }

        // DragPredmetAndRemove has no case that fills index 0 or 10 (names ending in 1 and 11 are
        // absent), so these two slots are marked present whatever was saved.
        monetiPresent[0] = true;
        monetiPresent[10] = true;
    }

    protected override void Start()
    {
        base.Start();

        // Skip is offered only when every slot is filled; otherwise the hint button is shown.
        if (IsVseMonetiNameste())
        {
            hudManager.SetVisibleSkip();
        }
        else
        {
            hudManager.SetVisibleHint();
        }

        UpdateSceneObjectStates();

        SceneHideBlack();
    }

    protected override void AfterSceneFadeBlack()
    {
        base.AfterSceneFadeBlack();

        // Same test as Start: with all items placed the HUD switches to the mini-game panel,
        // otherwise it animates up.
        if (IsVseMonetiNameste())
        {
            hudManager.SwitchToModeMG(GetPanelStrings());
            hudManager.SetVisibleSkip();
        }
        else
        {
            hudManager.AnimateToUp();
            hudManager.SetVisibleHint();
        }
    }

    protected override void SaveSceneStates()
    {
        StateList states = new StateList();

        states.Add("isMGDone", isMGDone);
        for (int i = 0; i < 12; i++)
        {
            // The key format must match LoadSceneStates; for example, slot 3 is stored as
            // "moneta3".
            states.Add("moneta"+i, monetiPresent[i]);
        }

        GSManager.Instance.SetMGState(id, states);
    }


    public override void ClickBackButton()
    {			
        SwitchToScene("ww46");		
    }


    public override void ClickBackground()
    {
        base.ClickBackground();

    }

    /// <summary>
    /// Returns true when the dragged name is handled, and false when dragging is blocked, a window
    /// is open or the name is unknown. Names are numbered from 1, so "P_B46Moneta12" fills index 11
    /// through VstavlenaMoneta.
    /// </summary>
    public override bool DragPredmetAndRemove(string name)
    {
        if (!IsAllowDragPredmet())
            return false;

        if (IsThereOpenedWindows())
            return false;

        switch (name)
        {
            case "P_B46Moneta2":
                VstavlenaMoneta(2);
                return true;
            case "P_B46Moneta3":
                VstavlenaMoneta(3);
                return true;
            case "P_B46Moneta4":
                VstavlenaMoneta(4);
                return true;
            case "P_B46Moneta5":
                VstavlenaMoneta(5);
                return true;
            case "P_B46Moneta6":
                VstavlenaMoneta(6);
                return true;
            case "P_B46Moneta7":
                VstavlenaMoneta(7);
                return true;
            case "P_B46Moneta8":
                VstavlenaMoneta(8);
                return true;
            case "P_B46Moneta9":
                VstavlenaMoneta(9);
                return true;
            case "P_B46Moneta10":
                VstavlenaMoneta(10);
                return true;
            case "P_B46Moneta12":
                VstavlenaMoneta(12);
                return true;
        }

        return false;
    }

    #region SpecificFunctions
    /// <summary>
    /// Both branches show each present item with its monetiAnims entry hidden and hide each absent
    /// item; they differ only in whether monetiDragHandler accepts further drops.
    /// </summary>
    protected override void UpdateSceneObjectStates()
    {
        bool isAllMonetiKruti = IsVseMonetiNameste();

        if (!isAllMonetiKruti)
        {
            monetiDragHandler.SetActive(true);

            for (int i = 0; i < 12; i++)
            {
                if (monetiPresent[i])
                {
                    moneti[i].gameObject.SetActive(true);
                    monetiAnims[i].gameObject.SetActive(false);
                }
                else
                {
                    moneti[i].gameObject.SetActive(false);
                }

            }
        }
        else
        {
            monetiDragHandler.SetActive(false);

            for (int i = 0; i < 12; i++)
            {
                if (monetiPresent[i])
                {
                    moneti[i].gameObject.SetActive(true);
                    monetiAnims[i].gameObject.SetActive(false);
                }
                else
                {
                    moneti[i].gameObject.SetActive(false);
                }
            }
        }



    }

    /// <summary>
    /// index is 1-based, matching the dragged name, so VstavlenaMoneta(5) sets monetiPresent[4].
    /// State is saved immediately, and the HUD switches to skip mode as soon as the last slot is
    /// filled.
    /// </summary>
    private void VstavlenaMoneta(int index)
    {
        audio.PlayOneShot(vstavlyaem_monetku2);

        monetiPresent[index-1] = true;

        SaveSceneStates();

        if (IsVseMonetiNameste())
        {
            hudManager.SwitchToModeMG(GetPanelStrings());
            hudManager.SetVisibleSkip();
        }

        UpdateSceneObjectStates();
    }

    public void ClickRotateLeft()
    {
        // A rotate or swap request is ignored while any other motion or the finish sequence is
        // running, so at most one move runs at a time.
        if (isRotatingLeft || isRotatingRight || isSwapping || isFinishAnim)
            return;

        targetAngle = targetAngleSmooth;
        isRotatingLeft = true;
        audio.PlayOneShot(otpuskaem_knopku_5);
    }

    public void ClickRotateRight()
    {
        if (isRotatingLeft || isRotatingRight || isSwapping || isFinishAnim)
            return;

        // Rotating right shares the two-phase angle logic with rotating left; Update tells them
        // apart by the flag and by measuring the angle as 360 minus targetAngle.
        targetAngle = targetAngleSmooth;
        isRotatingRight = true;
        audio.PlayOneShot(otpuskaem_knopku_5);
    }

    public void ClickSwap4With6()
    {
        if (isRotatingLeft || isRotatingRight || isSwapping || isFinishAnim)
            return;

        // Takes the items now in slots 6 and 4, lifts both on z and gives each an MG15MonetaSwap
        // aimed at the other's position, with opposite face vectors so they curve to opposite
        // sides.
        Transform t1 = moneti[monetiStates[6]];
        Transform t2 = moneti[monetiStates[4]];

        leftSwap = t1.gameObject.AddComponent<MG15MonetaSwap>();
        t1.position = t1.position + new Vector3(0, 0, -10);
        leftSwap.target = t2.position + new Vector3(0, 0, -10);
        leftSwap.face = new Vector3(1, 1, 0);
        // Only leftSwap carries the callback, so AfterSwapAnim runs when the item from slot 6
        // arrives.
        leftSwap.callBack = AfterSwapAnim;

        rightSwap = t2.gameObject.AddComponent<MG15MonetaSwap>();
        t2.position = t2.position + new Vector3(0, 0, -10);
        rightSwap.target = t1.position + new Vector3(0, 0, -10);
        rightSwap.face = new Vector3(-1, -1, 0);

        // While isSwapping is set, Update stops snapping items to slots, which leaves the swap
        // components free to move them.
        isSwapping = true;
        audio.PlayOneShot(otpuskaem_knopku_5);
    }

    /// <summary>
    /// Removes the other swap component if it has not finished, then exchanges slots 4 and 6 in
    /// monetiStates. Clearing isSwapping lets Update snap both items, z included, back to slot
    /// positions.
    /// </summary>
    private void AfterSwapAnim(MG15MonetaSwap me)
    {
        if(me == leftSwap)
        {
            if(rightSwap != null)
                Destroy(rightSwap);
        }
        else
        {
            if(leftSwap != null)
                Destroy(leftSwap);
        }

        int temp = monetiStates[6];
        monetiStates[6] = monetiStates[4];
        monetiStates[4] = temp;

        isSwapping = false;

        CheckForFinish(false);
    }

    private void Update()
    {
        if (isSwapping || isFinishAnim)
            return;

        // Runs every frame, so a change to monetiStates shows up at once.
        for (int i = 0; i < 12; i++)
        {
            moneti[monetiStates[i]].position = monetiPos[i].position;
        }

        if (isRotatingLeft)
        {
            // Slerping by Time.deltaTime * rotateSpeed approaches the target without ever reaching
            // it exactly, hence the 0.05 degree tolerance before each phase change.
            monetiCenter.localRotation = Quaternion.Slerp(monetiCenter.localRotation, Quaternion.AngleAxis(targetAngle, Vector3.forward), Time.deltaTime * rotateSpeed);
            if (Mathf.Abs(monetiCenter.localRotation.eulerAngles.z - targetAngle) < 0.05f && targetAngle == targetAngleSmooth)
            {
                targetAngle = targetAngleCorrect;
            }
            else if (Mathf.Abs(monetiCenter.localRotation.eulerAngles.z - targetAngle) < 0.05f && targetAngle == targetAngleCorrect)
            {
                // After settling, the pivot is reset to 0 and the turn is applied to monetiStates
                // instead; turning left changes [0,1,...,11] into [1,2,...,11,0].
                monetiCenter.localRotation = Quaternion.AngleAxis(0, Vector3.back);
                isRotatingLeft = false;

                int temp = monetiStates[0];
                for (int i = 0; i < 11; i++)
                {
                    monetiStates[i] = monetiStates[i + 1];
                }
                monetiStates[11] = temp;

                CheckForFinish(false);
            }
        }

        if (isRotatingRight)
        {
            // AngleAxis around Vector3.back makes eulerAngles.z read 360 minus the angle, so 35
            // reads as 325; that is why these checks compare against 360 - targetAngle.
            monetiCenter.localRotation = Quaternion.Slerp(monetiCenter.localRotation, Quaternion.AngleAxis(targetAngle, Vector3.back), Time.deltaTime * rotateSpeed);
            if (Mathf.Abs(monetiCenter.localRotation.eulerAngles.z - (360-targetAngle)) < 0.05f && targetAngle == targetAngleSmooth)
            {
                targetAngle = targetAngleCorrect;
            }
            else if (Mathf.Abs(monetiCenter.localRotation.eulerAngles.z - (360 - targetAngle)) < 0.05f && targetAngle == targetAngleCorrect)
            {
                monetiCenter.localRotation = Quaternion.AngleAxis(0, Vector3.back);
                isRotatingRight = false;

                // The right shift is the inverse of the left one: [0,1,...,11] becomes
                // [11,0,1,...,10].
                int temp = monetiStates[11];
                for (int i = 10; i >= 0; i--)
                {
                    monetiStates[i + 1] = monetiStates[i];
                }
                monetiStates[0] = temp;

                CheckForFinish(false);
            }
        }

    }
    
    /// <summary>
    /// Returns at the first slot that does not hold its own index. When called from a skip,
    /// MiniGameFinished is not called here. isFinishAnim then blocks rotate and swap clicks and
    /// stops Update's snapping for the rest of the scene.
    /// </summary>
    private void CheckForFinish(bool isFromSkip)
    {
        for (int i = 0; i < 12; i++)
        {
            if(monetiStates[i] != i)
               return;
        }

        isMGDone = true;

        if (!isFromSkip)
            MiniGameFinished();

        isFinishAnim = true;
        audio.PlayOneShot(vse_sobrano_pravilno2);
        StartMonetiRotate();
    }

    /// <summary>
    /// Starts one monetiAnims entry per call and reschedules itself by name every 0.3 seconds. With
    /// twelve entries the last one starts 3.3 seconds after the first, and StartSvechenie follows
    /// at once.
    /// </summary>
    private void StartMonetiRotate()
    {
        monetiAnims[currentRotateIndex].gameObject.SetActive(true);
        monetiAnims[currentRotateIndex].StartAnimate();

        currentRotateIndex++;
        if (currentRotateIndex >= 12)
        {
            StartSvechenie();
        }
        else
        {
            Invoke("StartMonetiRotate", 0.3f);
        }
    }

    private void StartSvechenie()
    {
        // All svechenie entries start together, but only the last one gets the callback, so it
        // alone decides when the scene exits.
        int lenght = svechenie.Length;

        svechenie[lenght-1].callBack = AfterSvechenieAnim;

        for (int i = 0; i < lenght; i++)
        {
            svechenie[i].gameObject.SetActive(true);
            svechenie[i].StartCalculate();
        }
        
    }

    private void AfterSvechenieAnim()
    {
        StartCoroutine(AfterSvechenieAnim1());
    }

    private IEnumerator AfterSvechenieAnim1()
    {
        // Disabling each FrameAnimate component stops its Update calls during the two-second pause
        // before returning to ww46.
        for (int i = 0; i < monetiAnims.Length; i++)
        {
            monetiAnims[i].enabled = false;
        }

        yield return new WaitForSeconds(2);

        SwitchToScene("ww46");
    }

    /// <summary>
    /// Returns false as soon as any slot is empty, and true only when all twelve are set.
    /// </summary>
    private bool IsVseMonetiNameste()
    {
        for (int i = 0; i < 12; i++)
        {
            if(!monetiPresent[i])
                return false;
        }
        return true;
    }
    #endregion

    /// <summary>
    /// Skip forces the solved arrangement and runs the same finish sequence; passing true keeps
    /// CheckForFinish from calling MiniGameFinished.
    /// </summary>
    public override void ClickSkip()
    {
        base.ClickSkip();

        for (int i = 0; i < 12; i++)
        {
            monetiStates[i] = i;
        }

        CheckForFinish(true);
    }

    
}
