/*
 * Runs a puzzle in which two sets of six books, Up and Down, are reordered by swapping pairs until
 * slot i of each set holds book i. statesUp and statesDown map each slot to the index of the book
 * standing there, and posUp and posDown give the slot positions where UpdateSceneObjectStates and
 * the swap callbacks place the books. Two books must first be dropped in from the inventory
 * through DragPredmetAndRemove; until both are present, the HUD offers a hint and the drag target
 * stays active. A second click on a different book starts a SwapAnimatedObjects animation on both
 * books and swaps their slots at once. The animation callback then re-snaps the set and calls
 * CheckForFinish, which activates that set's light object and leaves the scene once both sets are
 * solved.
 */
using UnityEngine;

public class MG18Manager : BaseMGManager
{
    private bool isMGDone;
    private bool isUpBookPresent;
    private bool isDownBookPresent;

    /// <summary>
    /// statesUp[slot] is the index in knigiUp of the book standing in that slot. It must hold each
    /// value from 0 to 5 exactly once, or the swap lookups cannot find both books.
    /// </summary>
    public int[] statesUp = new int[6];
    public Transform[] posUp = new Transform[6];
    public Transform[] knigiUp = new Transform[6];
    /// <summary>
    /// Book chosen by the first click, or -1 when no book is selected.
    /// </summary>
    private int clickedUpIndex = -1;

    /// <summary>
    /// Kept active while either inserted book is still missing.
    /// </summary>
    public GameObject knigaDragHandler;

    public int[] statesDown = new int[6];
    public Transform[] posDown = new Transform[6];
    public Transform[] knigiDown = new Transform[6];
    private int clickedDownIndex = -1;

    public AudioClip vstavlyaem_knigu_5;
    public AudioClip vydvigaem_knigu;
    public AudioClip zadvigaem_knigu;
    public AudioClip obmenivaem_dve_knigi;

    /// <summary>
    /// Animation components added for the current Up swap; the callback destroys both of them.
    /// </summary>
    private SwapAnimatedObjects clickedSwapUp;
    private SwapAnimatedObjects nextSwapUp;
    /// <summary>
    /// True while an Up swap is animating; clicks on the Up set are ignored until the callback
    /// clears it.
    /// </summary>
    private bool isCustomOperationUp = false;

    private SwapAnimatedObjects clickedSwapDown;
    private SwapAnimatedObjects nextSwapDown;
    private bool isCustomOperationDown = false;

    /// <summary>
    /// Latched once a set is solved: CheckForFinish stops re-testing that set and its clicks are
    /// ignored.
    /// </summary>
    public bool isUpCorrect = false;
    public bool isDownCorrect = false;
    public GameObject upSvet;
    public GameObject downSvet;

    public AudioClip knigi_zasvetilis;

    protected override void LoadSceneStates()
    {
        // Restores the done flag and whether each inserted book is present; no saved state, or a
        // missing key, counts as false.
        var state = GSManager.Instance.GetMGState(id);
        if (state == null)
        {
            isMGDone = false;
            isUpBookPresent = false;
            isDownBookPresent = false;
        }
        else
        {
            var isMGDoneExists = state.TryGetBoolValue("isMGDone", out isMGDone);
            if (!isMGDoneExists)
            {
                isMGDone = false;
                print("isMGDone state missing");
            }

            var isUpBookExists = state.TryGetBoolValue("isUpBookPresent", out isUpBookPresent);
            if (!isUpBookExists)
            {
                isUpBookPresent = false;
                print("isUpBookPresent state missing");
            }

            var isDownBookExists = state.TryGetBoolValue("isDownBookPresent", out isDownBookPresent);
            if (!isDownBookExists)
            {
                isDownBookPresent = false;
                print("isDownBoolPresent state missing");
            }
        }
    }


    protected override void Start()
    {
        base.Start();

        // Until both books are inserted, the HUD offers a hint rather than a skip.
        if (isUpBookPresent && isDownBookPresent)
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

        if (isUpBookPresent && isDownBookPresent)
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
        var state = new StateList();
        state.Add("isMGDone", isMGDone);
        state.Add("isUpBookPresent", isUpBookPresent);
        state.Add("isDownBookPresent", isDownBookPresent);

        GSManager.Instance.SetMGState(id, state);
    }

    public override void ClickBackButton()
    {
        SwitchToScene("ww47");
    }

    public override void ClickBackground()
    {
        base.ClickBackground();
    }

    public override bool DragPredmetAndRemove(string name)
    {
        if (!IsAllowDragPredmet())
        {
            return false;
        }

        if (IsThereOpenedWindows())
        {
            return false;
        }

        if (name == "P_B47KnigaLev")
        {
            VstavlenBookUp();
            return true;
        }

        if (name == "P_B47KnigaScorp")
        {
            VstavlenBookDown();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Places each book at the slot its states array names, then shows book 4 of Up and book 1 of
    /// Down only once their insertion flags are set.
    /// </summary>
    protected override void UpdateSceneObjectStates()
    {
        for (int i = 0; i < 6; ++i)
        {
            knigiUp[statesUp[i]].position = posUp[i].position;
        }

        for (int i = 0; i < 6; ++i)
        {
            knigiDown[statesDown[i]].position = posDown[i].position;
        }

        if (isUpBookPresent)
        {
            knigiUp[4].gameObject.SetActive(true);
        }
        else
        {
            knigiUp[4].gameObject.SetActive(false);
        }

        if (isDownBookPresent)
        {
            knigiDown[1].gameObject.SetActive(true);
        }
        else
        {
            knigiDown[1].gameObject.SetActive(false);
        }

        if (isUpBookPresent && isDownBookPresent)
        {
            knigaDragHandler.SetActive(false);
        }
        else
        {
            knigaDragHandler.SetActive(true);
        }
    }
    
    /// <summary>
    /// Saves immediately, so the inserted book stays in place after leaving the scene. If this
    /// completes the pair, the HUD switches to puzzle mode with a skip button.
    /// </summary>
    private void VstavlenBookUp()
    {
        isUpBookPresent = true;
        SaveSceneStates();
        UpdateSceneObjectStates();

        if (isUpBookPresent && isDownBookPresent)
        {
            hudManager.SwitchToModeMG(GetPanelStrings());
            hudManager.SetVisibleSkip();
        }
        
        audio.PlayOneShot(vstavlyaem_knigu_5);
    }

    private void VstavlenBookDown()
    {
        isDownBookPresent = true;
        SaveSceneStates();
        UpdateSceneObjectStates();

        if (isUpBookPresent && isDownBookPresent)
        {
            hudManager.SwitchToModeMG(GetPanelStrings());
            hudManager.SetVisibleSkip();
        }
        
        audio.PlayOneShot(vstavlyaem_knigu_5);
    }

    /// <summary>
    /// The first click raises a book to scale 1.1, a second click on the same book lowers it, and a
    /// click on another book swaps the two.
    /// </summary>
    public void ClickBookUp(int index)
    {
        if (isCustomOperationUp || isUpCorrect)
        {
            return;
        }
        
        if (clickedUpIndex == -1)
        {
            clickedUpIndex = index;
            Transform tr = knigiUp[clickedUpIndex].transform;
            tr.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            audio.PlayOneShot(vydvigaem_knigu);
        }
        else if (clickedUpIndex == index)
        {
            Transform tr = knigiUp[clickedUpIndex].transform;
            tr.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            clickedUpIndex = -1;
            audio.PlayOneShot(zadvigaem_knigu);
        }
        else
        {
            isCustomOperationUp = true;
            audio.PlayOneShot(obmenivaem_dve_knigi);
            Transform trFirst = knigiUp[clickedUpIndex].transform;
            trFirst.localScale = new Vector3(1.00f, 1.00f, 1.00f);
            Transform trSecond = knigiUp[index].transform;
            // Each book animates toward the other's current position, and both animations use
            // AfterSwapUpAnim as their callback.
            clickedSwapUp = trFirst.gameObject.AddComponent<SwapAnimatedObjects>();
            clickedSwapUp.target = trSecond.position;
            clickedSwapUp.face = new Vector3(0, 0, 0);
            clickedSwapUp.callBack = AfterSwapUpAnim;
            clickedSwapUp.totalSpeed = 1.5f;
            clickedSwapUp.isCheckBeforeAfter = true;
            clickedSwapUp.StartAnimate();
            nextSwapUp = trSecond.gameObject.AddComponent<SwapAnimatedObjects>();
            nextSwapUp.target = trFirst.position;
            nextSwapUp.face = new Vector3(0, 0, 0);
            nextSwapUp.callBack = AfterSwapUpAnim;
            nextSwapUp.totalSpeed = 1.5f;
            nextSwapUp.isCheckBeforeAfter = true;
            nextSwapUp.StartAnimate();

            // The slot array is swapped at once by finding which slot holds each book. With
            // statesUp {2, 0, ...}, choosing book 2 and then book 0 gives b1 = 0 and b2 = 1, so
            // statesUp becomes {0, 2, ...}.
            int b1 = GetUpStateFromBookIndex(clickedUpIndex);
            int b2 = GetUpStateFromBookIndex(index);
            statesUp[b1] = index;
            statesUp[b2] = clickedUpIndex;

            clickedUpIndex = -1;
        }
    }

    /// <summary>
    /// Removes both animation components, snaps the Up books to their slots so positions match
    /// statesUp exactly, unblocks clicks and checks for a solve.
    /// </summary>
    private void AfterSwapUpAnim(SwapAnimatedObjects me)
    {
        Destroy(clickedSwapUp);
        Destroy(nextSwapUp);
        for (int i = 0; i < 6; ++i)
        {
            knigiUp[statesUp[i]].position = posUp[i].position;
        }

        isCustomOperationUp = false;
        CheckForFinish(false);
    }

    /// <summary>
    /// Same selection and swap logic as ClickBookUp, applied to the Down set and its own fields.
    /// </summary>
    public void ClickBookDown(int index)
    {
        if (isCustomOperationDown || isDownCorrect)
        {
            return;
        }
        if (clickedDownIndex == -1)
        {
            clickedDownIndex = index;
            Transform tr = knigiDown[clickedDownIndex].transform;
            tr.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            audio.PlayOneShot(vydvigaem_knigu);
        }
        else if (clickedDownIndex == index)
        {
            Transform tr = knigiDown[clickedDownIndex].transform;
            tr.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            clickedDownIndex = -1;
            audio.PlayOneShot(zadvigaem_knigu);
        }
        else
        {
            isCustomOperationDown = true;
            audio.PlayOneShot(obmenivaem_dve_knigi);
            Transform trFirst = knigiDown[clickedDownIndex].transform;
            trFirst.localScale = new Vector3(1.00f, 1.00f, 1.00f);
            Transform trSecond = knigiDown[index].transform;
            clickedSwapDown = trFirst.gameObject.AddComponent<SwapAnimatedObjects>();
            clickedSwapDown.target = trSecond.position;
            clickedSwapDown.face = new Vector3(0, 0, 0);
            clickedSwapDown.callBack = AfterSwapDownAnim;
            clickedSwapDown.totalSpeed = 1.5f;
            clickedSwapDown.isCheckBeforeAfter = true;
            clickedSwapDown.StartAnimate();
            nextSwapDown = trSecond.gameObject.AddComponent<SwapAnimatedObjects>();
            nextSwapDown.target = trFirst.position;
            nextSwapDown.face = new Vector3(0, 0, 0);
            nextSwapDown.callBack = AfterSwapDownAnim;
            nextSwapDown.totalSpeed = 1.5f;
            nextSwapDown.isCheckBeforeAfter = true;
            nextSwapDown.StartAnimate();


            int b1 = GetDownStateFromBookIndex(clickedDownIndex);
            int b2 = GetDownStateFromBookIndex(index);
            statesDown[b1] = index;
            statesDown[b2] = clickedDownIndex;

            clickedDownIndex = -1;
        }
    }

    /// <summary>
    /// Same cleanup as AfterSwapUpAnim, applied to the Down set.
    /// </summary>
    private void AfterSwapDownAnim(SwapAnimatedObjects me)
    {
        Destroy(clickedSwapDown);
        Destroy(nextSwapDown);
        for (int i = 0; i < 6; ++i)
        {
            knigiDown[statesDown[i]].position = posDown[i].position;
        }

        isCustomOperationDown = false;
        CheckForFinish(false);
    }

    /// <summary>
    /// Tests each unsolved set for slot i holding book i and activates upSvet or downSvet when it
    /// passes. Once both sets are solved, it marks the game done, reports it unless skipped, plays
    /// a sound, sets the base isCustomOperation flag, and switches to ww47 after 3 seconds through
    /// AfterPlayingSound.
    /// </summary>
    public void CheckForFinish(bool isFromSkip)
    {
        if (!isUpCorrect)
        {
            bool isCorr = true;
            for (int i = 0; i < 6; ++i)
            {
                if (statesUp[i] != i)
                {
                    isCorr = false;
                    break;
                }
            }

            isUpCorrect = isCorr;
            if (isUpCorrect)
            {
                upSvet.SetActive(true);
            }
        }

        if (!isDownCorrect)
        {
            bool isCorr = true;
            for (int i = 0; i < 6; ++i)
            {
                if (statesDown[i] != i)
                {
                    isCorr = false;
                    break;
                }
            }

            isDownCorrect = isCorr;
            if (isDownCorrect)
            {
                downSvet.SetActive(true);
            }
        }

        if (isUpCorrect && isDownCorrect)
        {
            if (!isFromSkip)
            {
                MiniGameFinished();
            }

            isMGDone = true;
            audio.PlayOneShot(knigi_zasvetilis);
            isCustomOperation = true;
            Invoke("AfterPlayingSound", 3f);
        }
    }

    private void AfterPlayingSound()
    {
        SwitchToScene("ww47");
    }

    /// <summary>
    /// Returns the Down slot that holds the given book, or -1 if no slot does.
    /// </summary>
    private int GetDownStateFromBookIndex(int index)
    {
        for (int i = 0; i < 6; ++i)
        {
            if (statesDown[i] == index)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the Up slot that holds the given book, or -1 if no slot does.
    /// </summary>
    private int GetUpStateFromBookIndex(int index)
    {
        for (int i = 0; i < 6; ++i)
        {
            if (statesUp[i] == index)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Writes the solved order into both arrays and runs the finish check with isFromSkip true, so
    /// MiniGameFinished is not reported.
    /// </summary>
    public override void ClickSkip()
    {
        base.ClickSkip();
        for (int i = 0; i < 6; ++i)
        {
            statesUp[i] = i;
            statesDown[i] = i;
        }

        CheckForFinish(true);
    }
}
