/*
 * Runs a 5x5 swap puzzle whose last piece appears once the item named "P_B43Pazl" is dragged in.
 * Each cell (row, col) stores a PairInt naming the piece that currently sits there, and GetKubik,
 * GetPos, GetState and GetPravilni map rows 0 to 4 onto separate per-row arrays. Clicking one cell
 * and then another exchanges their pieces with SwapAnimatedObjects. After the animation,
 * CheckForFinish checks whether every cell holds its own piece; if so, it plays three effects and
 * returns to scene ww43. Only isMGDone and isPuzlPrezent are saved, not the grid arrangement.
 */
using UnityEngine;

public class MG16Manager : BaseMGManager
{
    public AudioClip vstavlyaem_pazl;

    private bool isMGDone;
    /// <summary>
    /// Set once the dragged piece is inserted. It controls the drag handler, the visibility of the
    /// piece in cell (4,0) and the choice between skip and hint.
    /// </summary>
    private bool isPuzlPrezent;

    public GameObject puzlDragHandler;

    public GameObject[] kubiki0 = new GameObject[5];
    public GameObject[] kubiki1 = new GameObject[5];
    public GameObject[] kubiki2 = new GameObject[5];
    public GameObject[] kubiki3 = new GameObject[5];
    public GameObject[] kubiki4 = new GameObject[5];

    /// <summary>
    /// kubikiStateR[c] holds the row (First) and column (Second) of the piece now at cell (R, c); a
    /// cell is correct when it holds its own coordinates.
    /// </summary>
    public PairInt[] kubikiState0 = new PairInt[5];
    public PairInt[] kubikiState1 = new PairInt[5];
    public PairInt[] kubikiState2 = new PairInt[5];
    public PairInt[] kubikiState3 = new PairInt[5];
    public PairInt[] kubikiState4 = new PairInt[5];

    public Transform[] kubikiPos0 = new Transform[5];
    public Transform[] kubikiPos1 = new Transform[5];
    public Transform[] kubikiPos2 = new Transform[5];
    public Transform[] kubikiPos3 = new Transform[5];
    public Transform[] kubikiPos4 = new Transform[5];

    /// <summary>
    /// Per-piece markers, indexed by the piece's own row and column, shown when that piece sits in
    /// its home cell.
    /// </summary>
    public GameObject[] kubikiPravilni0 = new GameObject[5];
    public GameObject[] kubikiPravilni1 = new GameObject[5];
    public GameObject[] kubikiPravilni2 = new GameObject[5];
    public GameObject[] kubikiPravilni3 = new GameObject[5];
    public GameObject[] kubikiPravilni4 = new GameObject[5];


    public AudioClip klik_po_pazlu;
    public AudioClip perestanovka_pazlov;

    /// <summary>
    /// (-1, -1) means no cell is selected; only First is tested against -1.
    /// </summary>
    private PairInt clicketState = new PairInt(-1, -1);

    /// <summary>
    /// The two swap components of the move in progress, kept so AfterSwapAnim can remove both.
    /// </summary>
    private SwapAnimatedObjects firstKubikComp;
    private SwapAnimatedObjects secondKubikComp;

    private bool isSwapping;

    public RotateMoveStepByStep effect1;
    public RotateMoveStepByStep effect2;
    public RotateMoveStepByStep effect3;

    public AudioClip vse_pazly_ustanovleny;

    protected override void LoadSceneStates()
    {
        // A null StateList means nothing was saved for this id, so both flags start false; a
        // missing key also defaults to false.
        StateList states = GSManager.Instance.GetMGState(id);
        if (states == null)
        {
            isMGDone = false;
            isPuzlPrezent = false;
        }
        else
        {
            if (!states.TryGetBoolValue("isMGDone", out isMGDone))
            {
                isMGDone = false;
                print("isMGDone state missing");
            }
            if (!states.TryGetBoolValue("isPuzlPrezent", out isPuzlPrezent))
            {
                isPuzlPrezent = false;
                print("isPuzlPrezent state missing");
            }
        }

    }
    protected override void Start()
    {
        base.Start();

        // The skip button is offered only after the piece is inserted.
        if (isPuzlPrezent)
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
        // Same test as Start: once the piece is present the HUD enters mini-game mode with skip,
        // otherwise it animates up with the hint.
        if (isPuzlPrezent)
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
        states.Add("isPuzlPrezent", isPuzlPrezent);

        GSManager.Instance.SetMGState(id, states);
    }

    public override void ClickBackButton()
    {
        SwitchToScene("ww43");
    }


    public override void ClickBackground()
    {
        base.ClickBackground();

    }

    public override bool DragPredmetAndRemove(string name)
    {
        if (!IsAllowDragPredmet())
            return false;

        if (IsThereOpenedWindows())
            return false;

        // Returns true only for this one name, after inserting the piece; any other name, a
        // blocked drag or an open window returns false.
        if (name == "P_B43Pazl")
        {
            VstavlenPazl();
            return true;
        }

        return false;
    }

    #region SpecificFunctions
    protected override void UpdateSceneObjectStates()
    {
        if (isPuzlPrezent)
        {
            puzlDragHandler.SetActive(false);

            // The piece shown or hidden is whichever one currently occupies cell (4,0), not
            // necessarily piece (4,0).
            PairInt state = GetState(4, 0);
            GameObject kubik = GetKubik(state.First, state.Second);
            kubik.SetActive(true);
        }
        else
        {
            puzlDragHandler.SetActive(true);

            PairInt state = GetState(4, 0);
            GameObject kubik = GetKubik(state.First, state.Second);
            kubik.SetActive(false);
        }

        // Snaps every piece to its cell, which also undoes the z lift left by a swap. A piece's
        // marker is lit only when the piece is in its own cell and that cell is not the current
        // selection.
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                PairInt state = GetState(i, j);
                GameObject kubik = GetKubik(state.First, state.Second);
                Transform pos = GetPos(i, j);
                kubik.transform.position = pos.position;

                if(state.First == i && state.Second == j)
                {
                    if (clicketState.First != i || clicketState.Second != j)
                    {
                        GameObject pravilni = GetPravilni(state.First, state.Second);
                        pravilni.SetActive(true);
                    }
                    else
                    {
                        GameObject pravilni = GetPravilni(state.First, state.Second);
                        pravilni.SetActive(false);
                    }
                }
                else
                {
                    GameObject pravilni = GetPravilni(state.First, state.Second);
                    pravilni.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The flag is saved right away, before the HUD switches to the mini-game panel with skip.
    /// </summary>
    private void VstavlenPazl()
    {
        isPuzlPrezent = true;
        SaveSceneStates();

        UpdateSceneObjectStates();
        audio.PlayOneShot(vstavlyaem_pazl);
        hudManager.SwitchToModeMG(GetPanelStrings());
        hudManager.SetVisibleSkip();
    }

    /// <summary>
    /// Handles three cases. With nothing selected, the clicked cell's piece is tinted and selected;
    /// clicking the selection again restores white and clears it; clicking another cell swaps the
    /// two pieces. All clicks are ignored while a swap animates.
    /// </summary>
    public void ClickKubik(int row, int col)
    {
        if (isSwapping)
            return;

        audio.PlayOneShot(klik_po_pazlu);
        if (clicketState.First == -1)
        {
            clicketState.SetValues(row, col);

            PairInt state = GetState(clicketState.First, clicketState.Second);
            GameObject kubik = GetKubik(state.First, state.Second);
            kubik.renderer.material.color = new Color(0.88f, 0.9f, 0.1f, 1);

            UpdateSceneObjectStates();

        }
        else if (clicketState.First == row && clicketState.Second == col)
        {
            PairInt state = GetState(clicketState.First, clicketState.Second);
            GameObject kubik = GetKubik(state.First, state.Second);
            kubik.renderer.material.color = Color.white;
            clicketState.SetValues(-1, -1);
            UpdateSceneObjectStates();
        }
        else
        {
            PairInt clickedState = GetState(clicketState.First, clicketState.Second);
            GameObject clickedKubik = GetKubik(clickedState.First, clickedState.Second);
            Transform clickedPos = GetPos(clicketState.First, clicketState.Second);
            
            clickedKubik.renderer.material.color = Color.white;

            PairInt state = GetState(row, col);
            GameObject kubik = GetKubik(state.First, state.Second);
            Transform pos = GetPos(row, col);

            // Hides the marker of piece (row, col), the only marker that can be lit at the target
            // cell, because the piece there is about to leave.
            GameObject pravilni1 = GetPravilni(row, col);
            pravilni1.SetActive(false);

            // Both pieces are lifted 50 units on z for the move, and each targets the other cell's
            // lifted position.
            float zDiff = -50;
            clickedKubik.transform.position = clickedKubik.transform.position + new Vector3(0, 0, zDiff);
            firstKubikComp = clickedKubik.AddComponent<SwapAnimatedObjects>();
            firstKubikComp.target = pos.position + new Vector3(0, 0, zDiff);
            // The same 60 degree turn is applied to opposite direction vectors, so the two face
            // values are exact opposites.
            firstKubikComp.face = Quaternion.AngleAxis(60.0f, Vector3.back) * (pos.position - clickedPos.position);
            firstKubikComp.callBack = AfterSwapAnim;
            firstKubikComp.totalSpeed = 0.3f;
            firstKubikComp.StartAnimate();


            kubik.transform.position = kubik.transform.position + new Vector3(0, 0, zDiff);
            secondKubikComp = kubik.AddComponent<SwapAnimatedObjects>();
            secondKubikComp.target = clickedPos.position + new Vector3(0, 0, zDiff);
            secondKubikComp.face = Quaternion.AngleAxis(60.0f, Vector3.back) * ( clickedPos.position - pos.position);
            secondKubikComp.callBack = AfterSwapAnim;
            secondKubikComp.totalSpeed = 0.3f;
            secondKubikComp.StartAnimate();

            // state and clickedState were read before either write, so exchanging the PairInt
            // references needs no temporary. The grid is updated now, before the animation ends.
            SetState(clicketState.First, clicketState.Second, state);
            SetState(row, col, clickedState);

            // The selection is cleared and isSwapping is set, so further clicks wait for
            // AfterSwapAnim.
            clicketState.SetValues(-1, -1);

            audio.PlayOneShot(perestanovka_pazlov);
            isSwapping = true;
        }       
    }

    /// <summary>
    /// Both components register this callback. Each call removes any remaining swap components,
    /// re-snaps the grid to the new state and re-enables clicks before testing for completion.
    /// </summary>
    private void AfterSwapAnim(SwapAnimatedObjects me)
    {
        if(firstKubikComp != null)
            Destroy(firstKubikComp);

        if(secondKubikComp != null)
            Destroy(secondKubikComp);

        UpdateSceneObjectStates();
        isSwapping = false;

        CheckForFinish();
    }
    #endregion

    /// <summary>
    /// The row selects one of the five arrays and the column indexes it. A row outside 0 to 4
    /// returns null; a column outside that array's length throws.
    /// </summary>
    public GameObject GetKubik(int row, int col)
    {
        switch(row)
        {
            case 0:
                return kubiki0[col];
            case 1:
                return kubiki1[col];
            case 2:
                return kubiki2[col];
            case 3:
                return kubiki3[col];
            case 4:
                return kubiki4[col];
        }
        return null;
    }

    public Transform GetPos(int row, int col)
    {
        switch (row)
        {
            case 0:
                return kubikiPos0[col];
            case 1:
                return kubikiPos1[col];
            case 2:
                return kubikiPos2[col];
            case 3:
                return kubikiPos3[col];
            case 4:
                return kubikiPos4[col];
        }
        return null;
    }

    public PairInt GetState(int row, int col)
    {
        switch (row)
        {
            case 0:
                return kubikiState0[col];
            case 1:
                return kubikiState1[col];
            case 2:
                return kubikiState2[col];
            case 3:
                return kubikiState3[col];
            case 4:
                return kubikiState4[col];
        }
        return null;
    }

    /// <summary>
    /// Rows outside 0 to 4 are ignored without error.
    /// </summary>
    public void SetState(int row, int col, PairInt newPair)
    {
        switch (row)
        {
            case 0:
                kubikiState0[col] = newPair;
                break;
            case 1:
                kubikiState1[col] = newPair;
                break;
            case 2:
                kubikiState2[col] = newPair;
                break;
            case 3:
                kubikiState3[col] = newPair;
                break;
            case 4:
                kubikiState4[col] = newPair;
                break;
        }
    }

    public GameObject GetPravilni(int row, int col)
    {
        switch (row)
        {
            case 0:
                return kubikiPravilni0[col];
            case 1:
                return kubikiPravilni1[col];
            case 2:
                return kubikiPravilni2[col];
            case 3:
                return kubikiPravilni3[col];
            case 4:
                return kubikiPravilni4[col];
        }
        return null;
    }

    /// <summary>
    /// Returns at the first cell whose piece is not its own. On success isSwapping is left true,
    /// which blocks ClickKubik for the rest of the scene.
    /// </summary>
    private void CheckForFinish()
    {
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                PairInt state = GetState(i, j);

                if (state.First != i || state.Second != j)
                    return;
            }
        }

        isMGDone = true;

        isSwapping = true;

        // Each effect has its alpha set to 0 through SetValueRecursively before it is activated
        // and started; only effect3 gets the callback that leaves for ww43.
        SetValueRecursively.SetAlpha(effect1.transform, 0f, true);
        effect1.gameObject.SetActive(true);
        effect1.StartCalculate();
        SetValueRecursively.SetAlpha(effect2.transform, 0f, true);
        effect2.gameObject.SetActive(true);
        effect2.StartCalculate();
        SetValueRecursively.SetAlpha(effect3.transform, 0f, true);
        effect3.gameObject.SetActive(true);
        effect3.callBack = AfterEffectsAnim;
        effect3.StartCalculate();

        audio.PlayOneShot(vse_pazly_ustanovleny);
        MiniGameFinished();
    }

    private void AfterEffectsAnim()
    {
        SwitchToScene("ww43");
    }

    /// <summary>
    /// Runs the same effects and exit as a solved grid, but leaves the arrangement unsolved and
    /// does not call MiniGameFinished here.
    /// </summary>
    public override void ClickSkip()
    {
        base.ClickSkip();

        isMGDone = true;
        isSwapping = true;

        SetValueRecursively.SetAlpha(effect1.transform, 0f, true);
        effect1.gameObject.SetActive(true);
        effect1.StartCalculate();
        SetValueRecursively.SetAlpha(effect2.transform, 0f, true);
        effect2.gameObject.SetActive(true);
        effect2.StartCalculate();
        SetValueRecursively.SetAlpha(effect3.transform, 0f, true);
        effect3.gameObject.SetActive(true);
        effect3.callBack = AfterEffectsAnim;
        effect3.StartCalculate();

        audio.PlayOneShot(vse_pazly_ustanovleny);
    }
    
}
