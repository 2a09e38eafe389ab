/*
 * Owns the ordered list of Jacheika tiles and shows a window of seven, starting at
 * jacheikaCurrentPos, at x = jacheikaStartX + (index − jacheikaCurrentPos) × _jacheikiInterval.
 * Awake rebuilds the list from the GSManager saved state, padding it to at least seven tiles, and
 * places the row up or down. SaveState writes the non-empty predmet names back after adds and
 * removals. Update runs one of two animations: a staggered vertical move of the window tiles, or a
 * horizontal shift. The shift uses a shared CalculatePercent and four _jacheikiMove fields that
 * RemoveMeJacheika, AnimateToLeft and AnimateToRight fill and LeftRightAnimateUpdate consumes. New
 * predmets go into the first empty tile, or into a newly appended one when none is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class JacheikaContainer : MonoBehaviour 
{
    public HUDManager hudManager;

    /// <summary>
    /// List order is layout order; index minus jacheikaCurrentPos gives a tile's slot.
    /// </summary>
    private List<Jacheika> jacheiki = new List<Jacheika>();

    private int jacheikaCurrentPos;     // current dispayed first jacheika index (=0 0th/1st jacheika name must display at first Jacheika name label)
    private float jacheikaStartY;
    private float jacheikaStartX = 158;
    public GameObject jacheikaPrefab;

    /// <summary>
    /// Horizontal distance between neighbouring slots in pixels, scaled in Awake.
    /// </summary>
    private float _jacheikiInterval = 99;
    /// <summary>
    /// Row heights for the two states; Awake scales jacheikaDownY but not jacheikaUpY.
    /// </summary>
    public int jacheikaUpY;

    private bool _isUpDownAnimate;
    /// <summary>
    /// Window slot k starts moving at k × moveUpDownTimeDelta and takes moveUpDownTime; with the
    /// defaults 2 and 1.5 the last of seven starts at 9 and the animation ends after 11.
    /// </summary>
    public float moveUpDownTime = 2;
    public float moveUpDownTimeDelta = 1.5f;
    public int jacheikaDownY = -50;
    private float _currentTime;

    #region LeftRight

    public bool isAnimate
    {
        get
        {
            return (_isUpDownAnimate || _isLeftRightAnimate);
        }
    }



    public GUITexture leftButton;
    public GUITexture rightButton;

    private bool _isLeftRightAnimate;
    public float jacheikaMoveHorTime = 20;

    /// <summary>
    /// A horizontal shift moves _jacheikiMoveCount tiles from index _jacheikiMoveIndex, laid out
    /// from the slot of index _jacheikiMoveCalculateFrom and shifted by _jacheikiMoveDirCount slots
    /// (negative moves left).
    /// </summary>
    private int _jacheikiMoveIndex;
    private int _jacheikiMoveCalculateFrom;
    private int _jacheikiMoveCount;
    private int _jacheikiMoveDirCount;

    private CalculatePercent _calculatePercent;

    #endregion



    public void Awake()
    {
        // Scaling happens before LoadState so tiles created there already use the scaled start and
        // spacing.
        if (Globals.IsResize)
        {
            jacheikaStartX *= Globals.ResizeUIFactorHor;
            jacheikaStartY *= Globals.ResizeUIFactorVert;
            _jacheikiInterval *= Globals.ResizeUIFactorHor;
            jacheikaDownY = (int)((float)jacheikaDownY * Globals.ResizeUIFactorVert);
        }

	    _isUpDownAnimate = false;
	    _isLeftRightAnimate = false;
	    jacheikaCurrentPos = 0;
	    isJacheikaUpState = false;

        LoadState();

        if (isJacheikaUpState)
        {
            SetUpStatus();
        }
        else
        {
            SetDownStatus();
        }

	    CalculateLeftRightState();
    }

    /// <summary>
    /// The vertical animation takes priority; a horizontal one flagged meanwhile waits until it
    /// ends.
    /// </summary>
    public void Update ()
    {
	    if(_isUpDownAnimate)
	    {
		    UpDownAnimateUpdate();
	    }
	    else if(_isLeftRightAnimate)
	    {
		    LeftRightAnimateUpdate();
	    }
    }

    public bool IsAllowActions()
    {
        if (_isUpDownAnimate || _isLeftRightAnimate)
	    {
		    return false;
	    }
	    foreach(Jacheika jacheika in jacheiki)
	    {
		    if(!jacheika.IsAllowAction())
		    {
			    return false;
		    }
	    }
	    return true;
    }

    public void DrawUI()
    {
        for (int i = 0; i < jacheiki.Count; i++)
        {
		    jacheiki[i].DrawUI();
	    }
    }

    // инициализация жачейка (если предмет обнаружен в качейке то добавлять не нужно)
    void AddJacheika(string predmetName)
    {
        // Non-empty names already held are ignored, while empty tiles are always added. The new
        // tile goes to slot count − jacheikaCurrentPos; e.g. 9 tiles at jacheikaCurrentPos 2 put
        // it at jacheikaStartX + 7 × interval, just right of the seven visible.
        if (predmetName != string.Empty)
        {
            foreach (Jacheika jacheika in jacheiki)
            {
                if (jacheika.predmetName == predmetName)
                {
                    return;
                }
            }
        }

	    int count = jacheiki.Count;
	    GameObject obj = Instantiate(jacheikaPrefab,new Vector3(0,0,0),Quaternion.identity) as GameObject;
	    obj.transform.parent = transform;
	    Jacheika jac = obj.GetComponent<Jacheika>();
	    jac.jacheikaContainer= this;
        jac.SetPosition(jacheikaStartX+((count-jacheikaCurrentPos)*_jacheikiInterval),jacheikaStartY);
        jac.SetPredmet(predmetName);
	    jacheiki.Add(jac);
    }

    /// <summary>
    /// Returns −1 when every tile holds a predmet.
    /// </summary>
    int getFirstFreeJacheikaIndex()
    {
	    for(int i=0;i< jacheiki.Count;i++)
	    {
		    if(jacheiki[i].predmetName == string.Empty)
		    {
			    return i;
		    }
	    }
	    return -1;
    }

    public void RemoveMeJacheika(Jacheika jacheika)
    {
	    // Called by a tile whose predmet was consumed; the tile leaves the list here while its own
	    // slide continues. If Count − jacheikaCurrentPos exceeds jacheikaCurrentPos + 6, index
	    // jacheikaCurrentPos + 6 is activated and tiles from delIndex shift one slot left.
	    // Otherwise, if the window is scrolled, the tile left of it is activated and tiles
	    // 0..delIndex−1 shift one slot right. Otherwise an empty tile is appended and the tiles
	    // after the gap shift left.
	    int delIndex = jacheiki.IndexOf(jacheika);
	    jacheiki.RemoveAt(delIndex);

	    int hideIndex = jacheikaCurrentPos + 6;
	    if(jacheiki.Count - jacheikaCurrentPos > hideIndex)
	    {
		    // we have jacheiki at hide secion right
		    jacheiki[hideIndex].gameObject.SetActive(true);
            // нужно двигать вправо

		    _jacheikiMoveIndex = delIndex;
		    _jacheikiMoveCalculateFrom = delIndex + 1;
		    _jacheikiMoveCount = jacheiki.Count - _jacheikiMoveIndex;
            _jacheikiMoveDirCount = -1;

		    print("there ara elementn in right hidden secion");
	    }
	    else if(jacheikaCurrentPos > 0)
	    {
		    // we have jacheiki at hide secion left
		    jacheiki[jacheikaCurrentPos-1].gameObject.SetActive(true);
		    // нужно двигать влево

		    _jacheikiMoveIndex = 0;
		    _jacheikiMoveCalculateFrom = 0;
		    _jacheikiMoveCount = delIndex;
            _jacheikiMoveDirCount = 1;

		    print("there ara elementn in left hidden secion");
	    }
	    else
	    {
            // создать новый качейка 
            AddJacheika(string.Empty);
		    jacheiki[hideIndex].gameObject.SetActive(true);
		    // нужно двигать вправо

		    _jacheikiMoveIndex = delIndex;
		    _jacheikiMoveCalculateFrom = delIndex + 1;
		    _jacheikiMoveCount = jacheiki.Count - _jacheikiMoveIndex;
            _jacheikiMoveDirCount = -1;
	    }

	    // The component is looked up or added once and reused by every horizontal animation.
	    if(_calculatePercent == null)
	    {
            _calculatePercent = GetComponent<CalculatePercent>();
            if (_calculatePercent == null)
            {
                _calculatePercent = gameObject.AddComponent<CalculatePercent>();
            }
        }
        _isLeftRightAnimate = true;
        _calculatePercent.time = jacheikaMoveHorTime;
        _calculatePercent.StartCalculate();

        // save state
        SaveState();
    }

    // проверка можно ли переместить предмет с этого качейка (только если он видимый)
    public bool AllowDragPredmet(Jacheika jacheika)
    {
	    // The visible window is indexes jacheikaCurrentPos to jacheikaCurrentPos + 6; a tile
	    // missing from the list gets −1 and is refused.
	    int index = jacheiki.IndexOf(jacheika);
	    if(index < jacheikaCurrentPos || index > jacheikaCurrentPos + 6)
		    return false;
	    return true;
    }

    void LoadState()
    {
        // Reads count and jacheika0..count−1, skipping missing keys, while AddJacheika drops
        // duplicate names. The list is then padded with empty tiles up to seven.
        // jacheikaCurrentPos always restarts at 0 here.
        StateList predmForm = GSManager.Instance.GetJacheikaState();
        if (predmForm == null)
        {
            int tk = 7 - jacheiki.Count;   // создать недостающие полей
            for (int i = 0; i < tk; i++)
            {
                AddJacheika(string.Empty);
            }

            isJacheikaUpState = false;
            jacheikaCurrentPos = 0;
        }
        else
        {
            int count;
            if (predmForm.TryGetIntValue("count", out count))
            {
                for (int i = 0; i < count; i++)
                {
                    string str;
                    if (predmForm.TryGetValue("jacheika" + i, out str))
                    {
                        AddJacheika(str);
                    }
                }
            }
            int tk = 7 - jacheiki.Count;   // создать недостающие поля
            for (int i = 0; i < tk; i++)
            {
                AddJacheika(string.Empty);
            }

            bool b = false;
            if (!predmForm.TryGetBoolValue("isJacheikaUpState", out b))
            {
                b = false;
            }
            isJacheikaUpState = b;

            jacheikaCurrentPos = 0;
        }
    }

    /// <summary>
    /// Empty tiles are skipped and names renumbered densely; e.g. [A, empty, B] saves jacheika0=A,
    /// jacheika1=B, count=2, which LoadState turns back into A, B and five empty tiles.
    /// </summary>
    void SaveState()
    {
        StateList state = new StateList();

        int countt = 0;
        foreach (Jacheika jacheika in jacheiki)
        {
            if (jacheika.predmetName != string.Empty)
            {
                state.Add("jacheika" + (countt), jacheika.predmetName);
                countt++;
            }
        }

        state.Add("count", countt);
        state.Add("jacheikaCurrentPos", jacheikaCurrentPos);

        state.Add("isJacheikaUpState", isJacheikaUpState);

        GSManager.Instance.SetJacheikaState(state);
    }


    // предмет был нажат в меню внутри игры
    public void AddPredmetInsideMenu(string predmetIdName, string predmetName)
    {
	    // A predmetIdName already held is ignored. With no empty tile, a new tile holding the
	    // predmet is appended and AnimateRight scrolls toward it; otherwise the first empty tile
	    // shows it at once.
	    foreach(Jacheika jacheika in jacheiki)
	    {
		    if(jacheika.predmetName == predmetIdName)
		    {
			    return;
		    }
	    }

	    int jacheikaEmpty = getFirstFreeJacheikaIndex();
	    if(jacheikaEmpty == -1)
	    {
		    AddJacheika(predmetIdName);

            AnimateRight();
		    jacheikaEmpty = getFirstFreeJacheikaIndex();
	    }
	    else
	    {
		    // we already have useble jacheika add prestmet at it
		    jacheiki[jacheikaEmpty].AddPredmetCheat(predmetIdName);
	    }

        //Save
        SaveState();
    }

    /// <summary>
    /// Unlike AddPredmetInsideMenu, an appended tile starts empty and AnimateSetPredmetVizible
    /// scrolls it into view; the first empty tile then gets the fly-in from startPos along with the
    /// callback.
    /// </summary>
    public void AddNewPredmet(string predmetIdName, string predmetName, Vector2 startPos, PredmetAdder.CallBackMethod _callBack)
    {
	    foreach(Jacheika jacheika in jacheiki)
	    {
		    if(jacheika.predmetName == predmetIdName)
		    {
			    return;
		    }
	    }

	    int jacheikaEmpty = getFirstFreeJacheikaIndex();
	    if(jacheikaEmpty == -1)
	    {
		    AddJacheika(string.Empty);
		    AnimateSetPredmetVizible(jacheiki.Count - 1);
		    jacheikaEmpty = getFirstFreeJacheikaIndex();
	    }
	
	    jacheiki[jacheikaEmpty].TransformPredmetToJacheika(predmetIdName,startPos,_callBack);

        //Save
        SaveState();
    }

    public bool isJacheikaUpState
    {
        get;
        private set;
    }

    // устанавливает механику меню в вырез состояние (возможность нажать предметы)
    public void SetUpStatus()
    {
        // Snaps every tile, not only the window, to jacheikaUpY and activates both scroll buttons.
        for (int i = 0; i < jacheiki.Count; i++)
        {
            jacheiki[i].SetPositionY(jacheikaUpY);
        }
        leftButton.gameObject.SetActive(true);
        rightButton.gameObject.SetActive(true);
        isJacheikaUpState = true;
    }

    public void SetDownStatus()
    {
	
	    // Also runs from Awake; in a HOG location the whole container is destroyed as soon as it
	    // is lowered.
	    for (int i = 0; i < jacheiki.Count; i++)
        {
		    jacheiki[i].SetPositionY(jacheikaDownY);
	    }
	    if(leftButton)
	    {
		    leftButton.gameObject.SetActive(false);
	    }
	    if(rightButton)
	    {
		    rightButton.gameObject.SetActive(false);
	    }
	    isJacheikaUpState = false;
	
	    if(hudManager.locationType == HUDManager.LocationType.HOG)
	    {
		    Destroy(gameObject);
	    }
    }

    // animate menu - up -> down (показать или скрыть качей)
    public void AnimateUp()
    {
        // Ignored when already up or while any animation runs. It only starts the timer;
        // UpDownAnimateUpdate moves the tiles and flips the state at the end.
        if (isJacheikaUpState)
            return;
        if (isAnimate)
            return;

	    leftButton.gameObject.SetActive(true);
	    rightButton.gameObject.SetActive(true);

	    _currentTime = 0;
	    _isUpDownAnimate = true;
    }

    public void AnimateDown()
    {
        if (!isJacheikaUpState)
            return;

        if (isAnimate)
            return;

        if (leftButton)
        {
	        leftButton.gameObject.SetActive(false);
        }
        if (rightButton)
        {
	        rightButton.gameObject.SetActive(false);
        }

	    _currentTime = 0;
	    _isUpDownAnimate = true;
    }

    void UpDownAnimateUpdate()
    {
	    // Only the window tiles move; the final Set*Status call snaps all tiles to the end height.
	    for(int i=jacheikaCurrentPos;i<jacheikaCurrentPos+7;i++)
	    {
		    if(i < jacheiki.Count)
			    SetUpDownPos(i,i-jacheikaCurrentPos);
	    }
        if (_currentTime > (6 * moveUpDownTimeDelta + moveUpDownTime))
        {
            _isUpDownAnimate = false;
		    if(isJacheikaUpState)
			    SetDownStatus();
		    else
			    SetUpStatus();
        }
        _currentTime += Time.deltaTime;
    }

    void SetUpDownPos(int index,int i)
    {
        // Going up, slot 0 starts first; going down, slot 6 does. E.g. going up with delta 1.5 and
        // duration 2, slot 2 starts at 3, ends at 5, and at time 4 is halfway between
        // jacheikaDownY and jacheikaUpY.
        float startTime = (isJacheikaUpState ? (moveUpDownTimeDelta * (6 - i)) : (moveUpDownTimeDelta * i));
        if (_currentTime < startTime)
        {
            return;
        }
        float endTime = startTime + moveUpDownTime;
        float percent = Mathf.Clamp01((_currentTime - startTime) / (endTime - startTime));

        if (isJacheikaUpState)
        {
		    jacheiki[index].SetPositionY(jacheikaUpY - Mathf.Abs(jacheikaDownY - jacheikaUpY) * (percent));
	    }
	    else
	    {
		    jacheiki[index].SetPositionY(jacheikaDownY + Mathf.Abs(jacheikaDownY - jacheikaUpY) * (percent));
	    }
    }

    #region L_R

    /// <summary>
    /// Toggles the buttons' GUITexture, not their GameObject; e.g. 9 tiles at jacheikaCurrentPos 2
    /// disable right (9 − 2 is not over 7) and enable left.
    /// </summary>
    void CalculateLeftRightState()
    {
        // calculate right
        if (jacheiki.Count - jacheikaCurrentPos > 7)
        {
            rightButton.enabled = (true);
        }
        else
        {
            rightButton.enabled = (false);
        }

        // calculate left
        if (jacheikaCurrentPos > 0)
        {
            leftButton.enabled = (true);
        }
        else
        {
            leftButton.enabled = (false);
        }
    }

    /// <summary>
    /// Scrolls back by at most seven slots; e.g. jacheikaCurrentPos 10 gives 7, and 3 gives 3.
    /// </summary>
    public void AnimateLeft()
    {
	    AnimateToRight(jacheikaCurrentPos>7?7:jacheikaCurrentPos);
    }

    public void AnimateRight()
    {
	    // Counts tiles right of the window, capped at 7; e.g. 12 tiles at position 0 give 5.
	    int val = jacheiki.Count - 7 - jacheikaCurrentPos;
	    AnimateToLeft(val>7?7:val);
    }

    public void AnimateToLeft(int count)
    {
	    // All tiles are activated so they show while moving; LeftRightAnimateUpdate deactivates
	    // those outside the new window when it ends.
	    if(isAnimate)
		    return;

        _jacheikiMoveIndex = 0;
	    _jacheikiMoveCalculateFrom = 0;
	    _jacheikiMoveCount = jacheiki.Count;
        _jacheikiMoveDirCount = -1 * count;

        if (_calculatePercent == null)
        {
            _calculatePercent = GetComponent<CalculatePercent>();
            if (_calculatePercent == null)
            {
                _calculatePercent = gameObject.AddComponent<CalculatePercent>();
            }
        }
        _isLeftRightAnimate = true;
        _calculatePercent.time = jacheikaMoveHorTime;
        _calculatePercent.StartCalculate();

        for (int i = 0; i < jacheiki.Count;i++ )
		    jacheiki[i].gameObject.SetActive(true);

    }

    public void AnimateToRight(int count)
    {
	    print("AnimateToRight("+count+")");
	    if(isAnimate)
		    return;

	    _jacheikiMoveIndex = 0;
	    _jacheikiMoveCalculateFrom = 0;
	    _jacheikiMoveCount = jacheiki.Count;
	    _jacheikiMoveDirCount = count;

	    if(_calculatePercent == null)
	    {
            _calculatePercent = GetComponent<CalculatePercent>();
            if (_calculatePercent == null)
            {
                _calculatePercent = gameObject.AddComponent<CalculatePercent>();
            }
	    }
	    _isLeftRightAnimate = true;
	    _calculatePercent.time = jacheikaMoveHorTime;
	    _calculatePercent.StartCalculate();


	    for (int i = 0; i < jacheiki.Count;i++ )
		    jacheiki[i].gameObject.SetActive(true);
    }

    public int AnimateSetPredmetVizible(int predmetIndex)
    {
	    // Returns the window slot (0–6) the predmet will occupy after any scroll started here;
	    // e.g. index 9 at jacheikaCurrentPos 0 starts a 3-slot left scroll and returns 6.
	    int tmp = predmetIndex - jacheikaCurrentPos;
	
	    if(tmp < 0)
	    {
		    int r = tmp;
		    tmp = 0;
		    AnimateToRight(-r);
	    }
	    else if(tmp > 6)
	    {
		    int r = tmp - 6;
		    tmp = 6;
		    AnimateToLeft(r);
	    }
	
	    return tmp;
    }

    // animate "next" and "prev" buttom clicks
    public void LeftRightAnimateUpdate()
    {
	
	    // startX is the current slot x of _jacheikiMoveCalculateFrom, and endX is
	    // _jacheikiMoveDirCount slots further; e.g. calc-from 1, direction −1, start 158, interval
	    // 99 at position 0 moves from 257 to 158.
	    float startX = jacheikaStartX + ((_jacheikiMoveCalculateFrom-jacheikaCurrentPos) * _jacheikiInterval);
	    float endX = jacheikaStartX + ((_jacheikiMoveCalculateFrom-(-1*_jacheikiMoveDirCount)-jacheikaCurrentPos) * _jacheikiInterval);
	
	    float currentX = Mathf.Lerp(startX,endX,_calculatePercent.currentPercent);

	    for(int i=0;i<_jacheikiMoveCount;i++)
	    {
		    float tmpX = currentX + i*_jacheikiInterval;

            jacheiki[_jacheikiMoveIndex + i].SetPositionX(tmpX);
	    }
	
	    if(_calculatePercent.currentPercent >= 1)
	    {
		    // stop anumate
		    for(int i=0;i<_jacheikiMoveCount;i++)
		    {
                float tmpX = endX + i * _jacheikiInterval;

                jacheiki[_jacheikiMoveIndex + i].SetPositionX(tmpX);
		    }
		    // jacheikaCurrentPos shifts by −_jacheikiMoveDirCount only when the moved range covers
		    // it; the first branch keeps it at 0 after a removal at index 0.
		    if(_jacheikiMoveIndex==0 && jacheikaCurrentPos == 0 && _jacheikiMoveCalculateFrom != 0)
		    {
			    // do nothing
		    }
		    else if(_jacheikiMoveIndex <= jacheikaCurrentPos && jacheikaCurrentPos <= (_jacheikiMoveIndex + _jacheikiMoveCount))
		    {
			    jacheikaCurrentPos += -1*_jacheikiMoveDirCount;
		    }

            CalculateLeftRightState();

		    // Only the seven window tiles stay active after the shift.
		    for(int i=0;i<jacheiki.Count;i++)
		    {
			    if(jacheikaCurrentPos <= i && i <= jacheikaCurrentPos+6)
			    {
			        jacheiki[i].gameObject.SetActive(true);
                }
                else
                {
                    jacheiki[i].gameObject.SetActive(false);
                }
		    }

		    _calculatePercent.StopCalculate();
		    _isLeftRightAnimate = false;
	    }

    }
    #endregion

    #region CAMERA

    public string[] GetJacheikaPredmetNames()
    {
	    List<string> returnValue = new List<string>();
	    foreach(Jacheika jacheika in jacheiki)
	    {
		    returnValue.Add(jacheika.predmetName);
	    }
	    return returnValue.ToArray();
    }

    public Vector2 PredmetScreenPosAndSetVizibleGet(string predmetName)
    {
	    
	    // Returns Vector2.zero for an absent name. Otherwise it starts any needed scroll and
	    // returns the center, in screen pixels from the bottom-left, of the tile at
	    // jacheikaCurrentPos plus the returned slot, read before the scroll moves anything.
	    int predmetIndex = -1;
	    for(int i=0;i<jacheiki.Count;i++)
	    {
		    if(jacheiki[i].predmetName == predmetName)
		    {
			    predmetIndex = i;
			    break;
		    }
	    }
	    if(predmetIndex == -1)
		    return Vector2.zero;
	
	
	    int setVizibleIndex = AnimateSetPredmetVizible (predmetIndex);		
	    print("--"+setVizibleIndex);
	
	    return jacheiki [jacheikaCurrentPos+ setVizibleIndex].jacheikaGUITex.GetScreenRect().center;
    }


    #endregion

    #region Jacheika
    public bool IsAllowJacheikaAction()
    {
        // Container actions are vetoed while HUDManager reports UI showing.
        return !hudManager.IsUIShowing();
    }
    #endregion
}
