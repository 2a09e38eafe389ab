/*
 * Runs a puzzle with eleven points that sit in slots spread over four slot arrays, where each
 * connection between two points is drawn as a stretched line and the game ends once no two lines
 * cross. states[i] holds the slot of point i as a pair, GetPos turns that pair into a slot
 * transform, and UpdateSceneObjectStates snaps every point to its slot and then calls
 * CheckForColor. ClickPoint picks a point up, and Update drags it with the mouse; on release it
 * either drops the point into a free slot named by the hit object or animates it back, then checks
 * again. CheckForColor tests every pair of connections with LineSegmentIntersection, paints
 * crossed lines red and the rest green, and returns false when nothing crosses, which triggers
 * Finished.
 */
using UnityEngine;

public class MG17Manager : BaseMGManager
{
    private bool isMGDone;
    /// <summary>
    /// Deep copy of states taken in LoadSceneStates; ClickReset copies it back to restore the
    /// starting layout after moves.
    /// </summary>
    private PairInt[] statesBackup;

    public Texture red;
    public Texture green;
    public MeshRenderer[] linesColor;
    public Transform[] points = new Transform[11];
    /// <summary>
    /// Slot of each point: First picks pos0 to pos3 and Second indexes that array. Drops onto an
    /// occupied slot are refused in Update, so a slot holds at most one point as long as the
    /// starting layout shares none.
    /// </summary>
    public PairInt[] states = new PairInt[11];
    /// <summary>
    /// Each pair names two point indices joined by a line. Entry k is drawn by lines[k] and
    /// coloured through linesColor[k], and CheckForColor reads entries 0 to 15.
    /// </summary>
    public PairInt[] connections;
    public Transform[] lines = new Transform[0];
    public Transform[] pos0 = new Transform[4];
    public Transform[] pos1 = new Transform[4];
    public Transform[] pos2 = new Transform[4];
    public Transform[] pos3 = new Transform[4];
    public AudioClip vytyagivaem_klemmu;
    public AudioClip vstavlyaem_klemmu;
    public AudioClip najimaem_knopku_sbrasyvaniya;

    /// <summary>
    /// Index of the point being dragged or animated back, or -1 when none; while it is set,
    /// ClickPoint ignores clicks.
    /// </summary>
    private int clickedIndex = -1;
    /// <summary>
    /// True while the held point glides back to its own slot after a rejected drop; Update then
    /// lerps the point instead of making it follow the mouse.
    /// </summary>
    private bool isReturnToBack = false;
    public float movingZ = -100f;
    /// <summary>
    /// Clamp bounds for the raw mouse position while dragging, entered unscaled and multiplied once
    /// by the UI resize factors in Start.
    /// </summary>
    public float minX = 10.0f;
    public float maxX = 20.0f;
    public float minY = 10.0f;
    public float maxY = 20.0f;

    protected override void LoadSceneStates()
    {
        // Only the done flag is persisted; point slots are not, so each visit starts from the
        // layout held in states.
        var state = GSManager.Instance.GetMGState(id);
        if (state == null)
        {
            isMGDone = false;
        }
        else
        {
            var isMGDoneExists = state.TryGetBoolValue("isMGDone", out isMGDone);
            if (!isMGDoneExists)
            {
                isMGDone = false;
                print("isMGDone state missing");
            }
        }

        // New PairInt instances are built here, so later SetValues calls on states leave the
        // backup unchanged.
        statesBackup = new PairInt[states.Length];
        for (var i = 0; i < statesBackup.Length; ++i)
        {
            statesBackup[i] = new PairInt(states[i].First, states[i].Second);
        }
    }


    protected override void Start()
    {
        base.Start();

        print("ResizeUIFactorHor " + Globals.ResizeUIFactorHor);
        print("ResizeUIFactorVert " + Globals.ResizeUIFactorVert);
        minX *= Globals.ResizeUIFactorHor;
        maxX *= Globals.ResizeUIFactorHor;
        
        minY *= Globals.ResizeUIFactorVert;
        maxY *= Globals.ResizeUIFactorVert;

        hudManager.SetVisibleSkip();
        // Snapping the points before the fade also runs the crossing check, so a starting layout
        // with no crossed lines finishes the game at once.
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
        var state = new StateList();
        state.Add("isMGDone", isMGDone);

        GSManager.Instance.SetMGState(id, state);
    }

    public override void ClickBackButton()
    {
        SwitchToScene("ww45");
    }

    public override void ClickBackground()
    {
        base.ClickBackground();
    }

    /// <summary>
    /// Accepts the two named items by returning true without changing this puzzle. Any other item
    /// returns false, as does any drop while dragging is disallowed or a window is open.
    /// </summary>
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
            return true;
        }

        if (name == "P_B47KnigaScorp")
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Places each of the 11 points at its slot, discarding any drag position, then ends the game
    /// through Finished(false) when CheckForColor finds no crossing.
    /// </summary>
    protected override void UpdateSceneObjectStates()
    {
        for (int i = 0; i < 11; ++i)
        {
            var state = states[i];
            var pos = GetPos(state);
            points[i].position = pos.position;
        }
        
        if (!CheckForColor())
        {
            Finished(false);
        }
    }

    /// <summary>
    /// Picks up the point in slot (row, col), but only if nothing is held. An empty slot, or a
    /// click while a point is already held, is ignored.
    /// </summary>
    public void ClickPoint(int row, int col)
    {
        if (clickedIndex != -1)
        {
            return;
        }

        var index = GetPointFromState(row, col);
        if (clickedIndex == -1)
        {
            if (index == -1)
            {
                return;
            }

            clickedIndex = index;

            // Moves each point joined to the picked one to depth movingZ, keeping its x and y.
            for (var conI = 0; conI < connections.Length; ++conI)
            {
                if (connections[conI].First == clickedIndex)
                {
                    points[connections[conI].Second].position = new Vector3(
                        points[connections[conI].Second].position.x,
                        points[connections[conI].Second].position.y,
                        movingZ);
                }
                else if (connections[conI].Second == clickedIndex)
                {
                    points[connections[conI].First].position = new Vector3(
                        points[connections[conI].First].position.x,
                        points[connections[conI].First].position.y,
                        movingZ);
                }
            }

            audio.PlayOneShot(vytyagivaem_klemmu);
        }
    }

    /// <summary>
    /// Redraws every line each frame, then drives the held point, then recolours the lines.
    /// </summary>
    private void Update()
    {
        for (var conI = 0; conI < connections.Length; ++conI)
        {
            var ti1 = connections[conI].First;
            var ti2 = connections[conI].Second;

            var si1 = states[ti1];
            var si2 = states[ti2];

            Transform t1, t2;
            // Lines that touch the held point use the live point transforms, so they stretch with
            // the drag; all other lines are drawn between slot transforms.
            if (connections[conI].First == clickedIndex || connections[conI].Second == clickedIndex)
            {
                t1 = points[ti1];
                t2 = points[ti2];
            }
            else
            {
                t1 = GetPos(si1);
                t2 = GetPos(si2);
            }

            var distance = Vector3.Distance(t1.position, t2.position);

            // Stretches the line along its local up axis to the distance between endpoints,
            // anchors it at t1 and turns it from up toward t2. For example, t1 at (0,0) and t2 at
            // (0,5) give a y scale of 5 and no rotation.
            lines[conI].localScale = new Vector3(1.0f, distance, 1.0f);
            lines[conI].position = t1.position;
            lines[conI].rotation = Quaternion.FromToRotation(Vector3.up, t2.position - t1.position);
        }

        if (clickedIndex != -1)
        {
            if (isReturnToBack)
            {
                var tgtPos = GetPos(states[clickedIndex]).position;
                tgtPos.z = movingZ;
                // Moves a deltaTime*10 share of the remaining gap each frame (about 0.17 at 60
                // fps), so the motion eases in and snaps once the point is within 0.1 units.
                points[clickedIndex].position = Vector3.Lerp(points[clickedIndex].position, tgtPos,
                    Time.deltaTime*10);

                if (Vector3.Distance(tgtPos, points[clickedIndex].position) < 0.1f)
                {
                    clickedIndex = -1;
                    isReturnToBack = false;
                    audio.PlayOneShot(vstavlyaem_klemmu);
                    // The point is back in its old slot, but the crossing check still runs and may
                    // end the game.
                    UpdateSceneObjectStates();
                }
            }
            else
            {
                // The mouse position is clamped first and only then converted by the scene resize
                // factors, so minX to maxY bound the raw screen position.
                var tgtPos = (Vector2)Input.mousePosition;

                tgtPos.x = Mathf.Clamp(tgtPos.x, minX, maxX);
                tgtPos.y = Mathf.Clamp(tgtPos.y, minY, maxY);
                
                tgtPos.x *= Globals.ResizeScenePosToScreenCoordHor;
                tgtPos.y *= Globals.ResizeScenePosToScreenCoordVert;
                
print("posx " + tgtPos.x + " posy " + tgtPos.y);
    
                points[clickedIndex].position = new Vector3(tgtPos.x, tgtPos.y, movingZ);

                if (Input.GetMouseButtonUp(0))
                {
                    var mousePosition = (Vector2)Input.mousePosition;
                    var ray = Camera.main.ScreenPointToRay(mousePosition);
                    RaycastHit hit;
                    // A release that hits nothing within 2000 units, or hits an object without a
                    // DragHandler, sends the point back to its slot.
                    if (Physics.Raycast(ray, out hit, 2000))
                    {
                        DragHandler dHandler = hit.transform.gameObject.GetComponent<DragHandler>();
                        if (dHandler)
                        {
                            // Slot objects carry three-character names with digits at positions 0
                            // and 2; a name such as "2_3" gives colTo 2 and rowTo 3.
                            if (dHandler.gameObject.name.Length == 3)
                            {
                                var colTo = int.Parse(dHandler.gameObject.name.Substring(0, 1));
                                var rowTo = int.Parse(dHandler.gameObject.name.Substring(2, 1));

                                var index = GetPointFromState(colTo, rowTo);

                                // An occupied slot is refused and the point returns; this includes
                                // the held point's own slot.
                                if (index != -1)
                                {
                                    isReturnToBack = true;
                                    return;
                                }

                                // A move into a free slot is the only change made to states;
                                // UpdateSceneObjectStates then snaps the point and tests for a
                                // finish.
                                states[clickedIndex].SetValues(colTo, rowTo);
                                clickedIndex = -1;
                                audio.PlayOneShot(vstavlyaem_klemmu);
                                UpdateSceneObjectStates();
                            }
                        }
                        else
                        {
                            isReturnToBack = true;
                            return;
                        }
                    }
                    else
                    {
                        isReturnToBack = true;
                        return;
                    }
                }
            }
        }

        // Colours are refreshed every frame, so lines turn red or green while dragging. The early
        // returns above skip this refresh for that one frame.
        CheckForColor();
    }

    public void ClickReset()
    {
        audio.PlayOneShot(najimaem_knopku_sbrasyvaniya);
        for (var i = 0; i < states.Length; ++i)
        {
            states[i].SetValues(statesBackup[i].First, statesBackup[i].Second);
        }

        UpdateSceneObjectStates();
    }

    /// <summary>
    /// First selects pos0 to pos3 and Second indexes that array; a First outside 0 to 3 yields
    /// null.
    /// </summary>
    private Transform GetPos(PairInt state)
    {
        switch (state.First)
        {
            case 0:
                return pos0[state.Second];
            case 1:
                return pos1[state.Second];
            case 2:
                return pos2[state.Second];
            case 3:
                return pos3[state.Second];
        }

        return null;
    }

    /// <summary>
    /// Returns the first point whose slot equals the given pair, or -1 when the slot is empty.
    /// </summary>
    private int GetPointFromState(int row, int col)
    {
        for (int i = 0; i < 11; ++i)
        {
            if (states[i].First == row && states[i].Second == col)
            {
                return i;
            }
        }

        return -1;
    }

    private bool CheckForColor()
    {
        // One flag per line; a line becomes red when it properly crosses any other line.
        bool[] isRed = new bool[16];
        for (int k = 0; k < 16; k++)
        {
            isRed[k] = false;
        }
        for (int k = 0; k < 16; k++)
        {
            for (int j = 0; j < 16; j++)
            {
                if (k == j) continue;

                int k_f = connections[k].First;
                int k_s = connections[k].Second;

                int j_f = connections[j].First;
                int j_s = connections[j].Second;

                // Lines that share an endpoint always meet at that point, so such pairs are not
                // tested.
                if (k_f == j_f || k_f == j_s || k_s == j_f || k_s == j_s)
                {
                    continue;
                }

                // Uses the points' live x and y, so a dragged point is tested where it currently
                // is.
                if (LineSegmentIntersection(points[k_f].position.x, points[k_f].position.y,
                    points[k_s].position.x, points[k_s].position.y, points[j_f].position.x, points[j_f].position.y,
                    points[j_s].position.x, points[j_s].position.y))
                {
                    isRed[k] = true;
                    isRed[j] = true;
                }
            }
        }

        bool isThereRed = false;
        for (int k = 0; k < 16; k++)
        {
            if (isRed[k])
            {
                isThereRed = true;
                linesColor[k].material.mainTexture = red;

            }
            else
            {
                linesColor[k].material.mainTexture = green;
            }
        }
        
        return isThereRed;
    }

    /// <summary>
    /// Tests in 2D whether segments AB and CD cross. It moves A to the origin and rotates the plane
    /// so that AB lies on the positive x axis; CD must then switch sides of that axis and cross it
    /// between 0 and the length of AB.
    /// </summary>
    bool LineSegmentIntersection(float Ax, float Ay,
        float Bx, float By,
        float Cx, float Cy,
        float Dx, float Dy
    )
    {
        // Zero-length segments never count as crossing.
        if (Ax == Bx && Ay == By || Cx == Dx && Cy == Dy) return false;

        // Segments that share an endpoint count as not crossing.
        if (Ax == Cx && Ay == Cy || Bx == Cx && By == Cy
            || Ax == Dx && Ay == Dy || Bx == Dx && By == Dy)
            return false;

        Bx -= Ax;
        By -= Ay;
        Cx -= Ax;
        Cy -= Ay;
        Dx -= Ax;
        Dy -= Ay;

        float distAB = Mathf.Sqrt(Bx * Bx + By * By);

        float theCos = Bx / distAB;
        float theSin = By / distAB;
        float newX = Cx * theCos + Cy * theSin;
        Cy = Cy * theCos - Cx * theSin;
        Cx = newX;
        newX = Dx * theCos + Dy * theSin;
        Dy = Dy * theCos - Dx * theSin;
        Dx = newX;

        // When both endpoints lie on the same side, with y equal to 0 treated as the upper side,
        // there is no crossing; this also rejects collinear segments.
        if (Cy < 0 && Dy < 0 || Cy >= 0 && Dy >= 0) return false;

        // Gives the x where CD meets the axis. For A(0,0), B(4,0), C(2,-1), D(2,1) the rotation
        // changes nothing and the result is 2 + 0 * 1 / 2 = 2, which lies inside 0 to 4, so the
        // test returns true.
        float ABpos = Dx + (Cx - Dx) * Dy / (Dy - Cy);

        if (ABpos < 0 || ABpos > distAB) return false;

        return true;
    }
    
    public override void ClickSkip()
    {
        base.ClickSkip();
        Finished(true);
    }

    /// <summary>
    /// Marks the game done, saves and leaves for ww45; only a real solve, not a skip, reports
    /// MiniGameFinished.
    /// </summary>
    void Finished(bool isFromSkip)
    {
        if (!isFromSkip)
        {
            MiniGameFinished();
        }
        isMGDone = true;
        SaveSceneStates();
        SwitchToScene("ww45");
    }
}
