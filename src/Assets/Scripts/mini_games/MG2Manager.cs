/*
 * Runs a puzzle with ten pieces whose placement is tracked in vstavleno; each piece has naBack,
 * onFinger, ustanovlennie and select objects plus two colliders. ClickNaBackObject picks a piece
 * up, and Update keeps it under the cursor; on release it raycasts for an object named after the
 * piece's index and marks the piece placed on a hit. UpdateSceneObjectStates then redraws every
 * piece and enables targets only for pieces whose prerequisites are placed. CheckForFinish leaves
 * for ww9 once all ten are placed, and progress is reset on each load and never saved.
 */
using UnityEngine;

public class MG2Manager : BaseMGManager
{
    public AudioClip berem_detal;
    public AudioClip detal_padaet;
    public AudioClip vstavlyaem_detal;

    public GameObject[] naBack = new GameObject[10];
    public GameObject[] select = new GameObject[10];
    public GameObject[] ustanovlennie = new GameObject[10];

    public GameObject[] onFinger = new GameObject[10];

    public float onFingerZ = -400;

    /// <summary>
    /// Whether each piece has been placed; only a successful drop in Update sets an entry.
    /// </summary>
    private bool[] vstavleno = new bool[10];

    public GameObject[] naBackObjectCollider = new GameObject[10];
    public GameObject[] ustanovlennieObjectCollider = new GameObject[10];

    /// <summary>
    /// Every load starts with no piece placed, and SaveSceneStates stores nothing.
    /// </summary>
    protected override void LoadSceneStates()
    {
        for (int i = 0; i < 10; ++i)
        {
            vstavleno[i] = false;
        }
    }

    protected override void Start()
    {
        base.Start();

        hudManager.SetVisibleSkip();
        UpdateSceneObjectStates();
        SceneHideBlack();
    }

    protected override void AfterSceneFadeBlack()
    {
        base.AfterSceneFadeBlack();
        hudManager.SwitchToModeMG(GetPanelStrings());
        hudManager.SetVisibleSkip();
    }

    protected override void SaveSceneStates()
    {
        // empty
    }

    public override void ClickBackButton()
    {
        SwitchToScene("ww9");
    }

    public override void ClickBackground()
    {
        // empty
    }

    /// <summary>
    /// Hides every onFinger copy, shows ustanovlennie for placed pieces and naBack with its
    /// collider for the rest, then enables target colliders and select highlights only where
    /// allowed.
    /// </summary>
    protected override void UpdateSceneObjectStates()
    {
        for (var i = 0; i < 10; ++i)
        {
            onFinger[i].SetActive(false);
            if (vstavleno[i])
            {
                ustanovlennie[i].SetActive(true);
                naBack[i].SetActive(false);
            }
            else
            {
                ustanovlennie[i].SetActive(false);
                naBack[i].SetActive(true);
                naBackObjectCollider[i].SetActive(true);
            }
        }

        // choose active select
        for (int i = 0; i < 10; ++i)
        {
            ustanovlennieObjectCollider[i].SetActive(false);
            select[i].SetActive(false);
        }

        // Unlock order: pieces 1 and 0 are open from the start. After 0 come 2 and 4, and 3 also
        // needs 1 and 2. After 4 come 5, 6, 7 and 8, with 9 only after 8. A piece that is already
        // placed never gets a target.
        if (!vstavleno[1])
        {
            ustanovlennieObjectCollider[1].SetActive(true);
            select[1].SetActive(true);
        }

        if (!vstavleno[0])
        {
            ustanovlennieObjectCollider[0].SetActive(true);
            select[0].SetActive(true);
        }
        else
        {
            if (!vstavleno[2])
            {
                ustanovlennieObjectCollider[2].SetActive(true);
                select[2].SetActive(true);
            }

            if (vstavleno[1] && vstavleno[2] && !vstavleno[3])
            {
                ustanovlennieObjectCollider[3].SetActive(true);
                select[3].SetActive(true);
            }

            if (!vstavleno[4])
            {
                ustanovlennieObjectCollider[4].SetActive(true);
                select[4].SetActive(true);
            }
            else
            {
                if (!vstavleno[5])
                {
                    ustanovlennieObjectCollider[5].SetActive(true);
                    select[5].SetActive(true);
                }

                if (!vstavleno[6])
                {
                    ustanovlennieObjectCollider[6].SetActive(true);
                    select[6].SetActive(true);
                }

                if (!vstavleno[7])
                {
                    ustanovlennieObjectCollider[7].SetActive(true);
                    select[7].SetActive(true);
                }

                if (!vstavleno[8])
                {
                    ustanovlennieObjectCollider[8].SetActive(true);
                    select[8].SetActive(true);
                }
                else if (!vstavleno[9])
                {
                    ustanovlennieObjectCollider[9].SetActive(true);
                    select[9].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Picks up the piece at index: hides its naBack object and collider and shows onFinger at the
    /// cursor, converted to scene units when Globals.IsResize is set.
    /// </summary>
    public void ClickNaBackObject(int index)
    {
        catchedIndex = index;
        naBack[catchedIndex].SetActive(false);
        naBackObjectCollider[catchedIndex].SetActive(false);
        onFinger[catchedIndex].SetActive(true);
        audio.PlayOneShot(berem_detal);

        var mousePosition = Input.mousePosition;

        if (Globals.IsResize)
        {
            mousePosition.x *= Globals.ResizeScenePosToScreenCoordHor;
            mousePosition.y *= Globals.ResizeScenePosToScreenCoordVert;
        }
        
        onFinger[catchedIndex].transform.position = new Vector3(mousePosition.x, mousePosition.y, onFingerZ);
    }

    public void ClickUstanovlennieObject(int index)
    {
    }

    /// <summary>
    /// Piece currently held, or -1 when none is held.
    /// </summary>
    int catchedIndex = -1;

    void Update()
    {
        if (catchedIndex != -1)
        {
            var mousePosition = Input.mousePosition;
            
            if (Globals.IsResize)
            {
                mousePosition.x *= Globals.ResizeScenePosToScreenCoordHor;
                mousePosition.y *= Globals.ResizeScenePosToScreenCoordVert;
            }
            
            onFinger[catchedIndex].transform.position = new Vector3(mousePosition.x, mousePosition.y, onFingerZ);
            if (Input.GetMouseButtonUp(0))
            {
                bool b = false;
                // The ray uses the unscaled mouse position, and RaycastAll reports every collider
                // along it, so a matching object counts even when it lies behind others.
                var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit[] hits;
                hits = Physics.RaycastAll(ray);
                foreach (var hit in hits)
                {
                    // A hit counts when the object's name is the decimal index, such as "3" for
                    // piece 3.
                    if (hit.transform.name == catchedIndex.ToString())
                    {
                        b = true;
                        vstavleno[catchedIndex] = true;
                    }
                }

                if (b)
                {
                    audio.PlayOneShot(vstavlyaem_detal);
                }
                else
                {
                    audio.PlayOneShot(detal_padaet);
                }

                // Redrawing returns an unplaced piece to naBack and enables any newly unlocked
                // targets before the held index is cleared.
                UpdateSceneObjectStates();
                catchedIndex = -1;
                CheckForFinish();
            }
        }
    }

    /// <summary>
    /// Finishes only when all ten pieces are placed, recording this through SetMG2ForScene9Done
    /// before reporting and leaving.
    /// </summary>
    void CheckForFinish()
    {
        bool b = true;
        for (int i = 0; i < 10; ++i)
        {
            if (!vstavleno[i])
            {
                b = false;
                break;
            }
        }

        if (b)
        {
            GSManager.Instance.SetMG2ForScene9Done();
            MiniGameFinished();
            SwitchToScene("ww9");
        }
    }
    
    /// <summary>
    /// Records the game as done and leaves without reporting MiniGameFinished.
    /// </summary>
    public override void ClickSkip()
    {
        base.ClickSkip();
        GSManager.Instance.SetMG2ForScene9Done();
        SwitchToScene("ww9");
    }
}
