/*
 * Drives one jacheika: a GUITexture tile with a second predmet GUITexture layered on it, moved
 * together by pixel offsets. Update acts as a three-way state machine. While a CalculatePercent
 * component exists, it plays the fly-in of a predmet, and DrawUI draws the flying copy along a
 * lerped path lifted by a sine term. Otherwise, while a drag is active, it waits for release;
 * otherwise it watches for a press on the tile to start a drag. On release it raycasts from
 * Camera.main: a DragHandler that accepts the predmet name leads to RemoveMe, and any other
 * outcome flies the predmet back. DrawUI uses GUI.DrawTexture, so it has to run inside an OnGUI
 * pass.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class Jacheika : MonoBehaviour
{
    public JacheikaContainer jacheikaContainer;
    public GUITexture jacheikaGUITex;
    public GUITexture predmetGUITex;

    public float z = -2f;

    /// <summary>
    /// Shared by every instance: each Start uses counter % 7 to pick one of seven tile textures, so
    /// successive tiles cycle jacheika0 to jacheika6; the ninth tile created gets counter 8 and
    /// loads jacheika1.
    /// </summary>
    private static int counter=0;

    /// <summary>
    /// Set by TransformPredmetToJacheika and invoked in Update when a fly-in reaches 100%.
    /// </summary>
    private PredmetAdder.CallBackMethod callBack;

    /// <summary>
    /// An empty string marks a tile with no predmet; this class and the container compare against
    /// string.Empty, not null.
    /// </summary>
    public string predmetName
    {
        get;
        private set;
    }

    /// <summary>
    /// Exists only while a fly-in runs; Update treats a non-null value as the fly-in state and
    /// destroys the component when it completes.
    /// </summary>
    private CalculatePercent _calculatePercent;
    /// <summary>
    /// Start of the flying copy, in GUI coordinates (top-left origin), as passed in by the
    /// container or computed on a drag release.
    /// </summary>
    private Vector2 _startPos;

    /// <summary>
    /// Duration handed to CalculatePercent for every fly-in, both new predmets and drags returning
    /// home.
    /// </summary>
    private float _animateTime = .6f;

    private float _currentPercent;
    private float _currentSinPercent;

    void Start()
    {
	    if(!jacheikaGUITex)
	    {
		    Debug.LogError("jacheikaGUITex null");
	    }
	    if(!predmetGUITex)
	    {
		    Debug.LogError("predmetGUITex null");
	    }	

        // Uses the shared counter before incrementing it, so the texture depends on creation
        // order, not on list position.
        string jacheikaTexturePath = "Jacheiki/jacheika" + (counter % 7);
        jacheikaGUITex.texture = Resources.Load(jacheikaTexturePath,typeof(Texture2D)) as Texture2D;

        // With the transform at viewport origin, pixelInset works as absolute pixel coordinates
        // from the bottom-left; z only orders drawing among GUITextures.
        transform.position = new Vector3(0,0,z);

        counter++;

        _isPredmetPeremeshaem = false;
        _isRemoveAnimate = false;
    }

    /// <summary>
    /// Moves the tile inset to (x, y) and shifts the predmet inset by the same delta, keeping their
    /// relative offset; e.g. tile at (100,20) with predmet at (110,30), SetPosition(200,20) puts
    /// the predmet at (210,30).
    /// </summary>
    public void SetPosition(float x, float y)
    {
        Rect inset = jacheikaGUITex.pixelInset;
	    float deltaX = x - inset.x;
	    float deltaY = y - inset.y;
        jacheikaGUITex.pixelInset = new Rect(x, y, inset.width, inset.height);
        Rect predmInset = predmetGUITex.pixelInset;
        predmetGUITex.pixelInset = new Rect(predmInset.x + deltaX,predmInset.y + deltaY, predmInset.width, predmInset.height);
    }

    public void SetPositionX(float x)
    {
	    Rect inset = jacheikaGUITex.pixelInset;
	    float deltaX = x - inset.x;
	    jacheikaGUITex.pixelInset = new Rect(x, inset.y, inset.width, inset.height);
	    Rect predmInset = predmetGUITex.pixelInset;
	    predmetGUITex.pixelInset = new Rect(predmInset.x + deltaX,predmInset.y, predmInset.width, predmInset.height);
    }

    public void SetPositionY(float y)
    {
	    Rect inset = jacheikaGUITex.pixelInset;
	    float deltaY = y - inset.y;
	    jacheikaGUITex.pixelInset = new Rect(inset.x, y, inset.width, inset.height);
	    Rect predmInset = predmetGUITex.pixelInset;
	    predmetGUITex.pixelInset = new Rect(predmInset.x,predmInset.y + deltaY, predmInset.width, predmInset.height);
    }

    /// <summary>
    /// An empty name only disables the predmet texture and leaves the old texture assigned; any
    /// other name loads PREDMETS/&lt;name&gt; through Resources.Load.
    /// </summary>
    public void SetPredmet(string str)
    {
	    predmetName = str;

	    if(str == string.Empty)
	    {
		    predmetGUITex.enabled = false;
	    }
	    else
	    {
		    predmetGUITex.texture = Resources.Load("PREDMETS/"+str,typeof(Texture2D)) as Texture2D;
		    predmetGUITex.enabled = true;
	    }
    }

    public void DrawUI()
    {
	    if(IsTransPredToJacheikaAnimating)
	    {
		    // GetScreenRect is bottom-left based, so y is flipped with yMax to get the top-left
		    // corner GUI.DrawTexture expects; it is recomputed each frame, so the target follows
		    // the tile if the row moves during the flight.
		    Rect r = predmetGUITex.GetScreenRect();
		    Vector2 predmPos = new Vector2(r.x, Screen.height - r.yMax);
		
		    float distance = Vector2.Distance(_startPos,predmPos);
		
		    Vector2 currentPos = Vector2.Lerp(_startPos,predmPos,_currentPercent);
		    // Subtracting lifts the copy upward on screen by 0.35 × straight distance × sine
		    // value; e.g. 400 pixels apart at a sine value of 1 lifts it 140 pixels.
		    currentPos -= Vector2.up * distance * _currentSinPercent * .35f;
		
		    GUI.DrawTexture(new Rect(currentPos.x,
								    currentPos.y,
								    predmetGUITex.pixelInset.width,
								    predmetGUITex.pixelInset.height), predmetGUITex.texture); 
	    }

	    // The dragged copy is drawn at the pointer plus permeshaemRel (-80,-80), i.e. 80 pixels
	    // left of and above it; on devices the last Moved touch plus Globals.TouchToScreenPosVec2
	    // is used instead of the mouse.
	    if(isPredmetPeremeshaem)
	    {
		    if(Application.isEditor)
		    {
			    Vector3 mousePos = Input.mousePosition;
			    GUI.DrawTexture(new Rect(mousePos.x + permeshaemRel.x, Screen.height-mousePos.y + permeshaemRel.y,
								    predmetGUITex.pixelInset.width,
								    predmetGUITex.pixelInset.height), predmetGUITex.texture);
		    }
		    else
		    {
			    GUI.DrawTexture(new Rect(touchLastPosInPeremesh.x + permeshaemRel.x + Globals.TouchToScreenPosVec2.x,
									    Screen.height - touchLastPosInPeremesh.y + permeshaemRel.y + Globals.TouchToScreenPosVec2.y,
									    predmetGUITex.pixelInset.width,
									    predmetGUITex.pixelInset.height), predmetGUITex.texture);
		    }
	    }
    }

    /// <summary>
    /// Only one of the three regions runs per frame, and the fly-in branch returns early, so the
    /// removal slide below is not advanced on fly-in frames.
    /// </summary>
    void Update () 
    {
	    #region TransferPredmetToJacheika
	    if(_calculatePercent)
	    {
		    _currentSinPercent = _calculatePercent.currentSinValue;
		
		    _currentPercent = _calculatePercent.currentPercent;
		    // At 100% the component is destroyed so later frames fall through to the drag and
		    // press branches; the real predmet texture is shown again before the callback fires.
		    if(_calculatePercent.currentPercent >= 1)
		    {
			    _calculatePercent.StopCalculate();
			    Destroy(_calculatePercent);
			    _calculatePercent = null;
			    predmetGUITex.enabled = true;
			    IsTransPredToJacheikaAnimating = false;
			    if(callBack != null)
			    {
				    callBack();
			    }
		    }
		    return;
	    }
	    #endregion
	    #region Peremeshenie
	    else if(_isPredmetPeremeshaem)
	    {
		    if(Application.isEditor)
		    {
			    if(Input.GetMouseButtonUp(0))
			    {
				    Vector3 mousePos = Input.mousePosition;
				    // Two points are passed: a screen-space point for the raycast, offset by half
				    // of permeshaemRel (40 pixels left of and above the pointer), and a GUI-space
				    // start for the return flight that matches where DrawUI drew the copy.
				    EndPridmetPeremeshat(new Vector2(mousePos.x + permeshaemRel.x/2,mousePos.y - permeshaemRel.y/2),
									    new Vector2(mousePos.x + permeshaemRel.x,Screen.height-mousePos.y + permeshaemRel.y));
			    }
		    }
		    else
		    {
			    if(Input.touchCount > 0)
			    {
				    if(Input.GetTouch(0).phase == TouchPhase.Ended ||
					    Input.GetTouch(0).phase == TouchPhase.Canceled)
				    {
					    EndPridmetPeremeshat(new Vector2(Input.GetTouch(0).position.x + permeshaemRel.x/2,Input.GetTouch(0).position.y - permeshaemRel.y/2),
										    new Vector2(Input.GetTouch(0).position.x + permeshaemRel.x, Screen.height-Input.GetTouch(0).position.y + permeshaemRel.y));
				    }
			    }
			    if(Input.GetTouch(0).phase == TouchPhase.Moved)
			    {
				    // Kept so DrawUI keeps drawing the copy under the finger between Moved events.
				    touchLastPosInPeremesh = Input.GetTouch(0).position;
			    }
		    }
	    }
	    #endregion
	    #region TouchPadder
	    else
	    {
		    if(Application.isEditor)
		    {
			    if(Input.GetMouseButtonDown(0))
			    {
				    // A press starts nothing on a tile without a predmet or outside the
				    // container's visible window.
				    if(predmetName == string.Empty)
					    return;
				
				    if(!jacheikaContainer.AllowDragPredmet(this))
					    return;
				
                    // The hit test uses Camera.main when exactly two cameras exist, otherwise the
                    // third entry of Camera.allCameras.
                    Camera cam;
                    if (Camera.allCameras.Length == 2)
                    {
                        cam = Camera.main;
                    }
                    else
                    {
                        cam = Camera.allCameras[2];
                    }

				    if(CustomHitTestJacheika((Vector2)Input.mousePosition,cam))
				    {
				        // A drag also needs the HUD not to be showing UI and RateController not to
				        // be showing.
				        if (jacheikaContainer.IsAllowJacheikaAction() && !RateController.Instance.isShowing)
				        {
				            StartPridmetPeremeshat();
				        }
				    }
			    }
		    }
		    else
		    {
			    if(Input.touchCount > 0)
			    {
				    if(Input.GetTouch(0).phase == TouchPhase.Began)
				    {
					    if(predmetName == string.Empty)
						    return;
					
					    if(!jacheikaContainer.AllowDragPredmet(this))
						    return;

                        Camera cam;
                        if (Camera.allCameras.Length == 2)
                        {
                            cam = Camera.main;
                        }
                        else
                        {
                            cam = Camera.allCameras[2];
                        }

                        if (CustomHitTestJacheika(Input.GetTouch(0).position, cam))
					    {
                            if(jacheikaContainer.IsAllowJacheikaAction() && !RateController.Instance.isShowing)
							    StartPridmetPeremeshat();
					    }
				    }
			    }
		    }
	    }
	    #endregion

        // The tile's y drops by _removeHeight × progress from where RemoveMe found it; e.g. start
        // 111, height 95, at 50% it sits at 63.5, and at 100% the GameObject is destroyed.
        if (_isRemoveAnimate)
        {
            SetPositionY(_removeStartY - _removeHeight * _removeCalculator.currentPercent);
            if (_removeCalculator.currentPercent >= 1f)
            {
                _removeCalculator.StopCalculate();
                _isRemoveAnimate = false;
                GameObject.Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// The container combines this across all tiles in IsAllowActions, so any fly-in, drag or
    /// removal blocks container actions.
    /// </summary>
    public bool IsAllowAction()
    {
        if (IsTransPredToJacheikaAnimating || _isPredmetPeremeshaem || _isRemoveAnimate)
	    {
		    return false;
	    }
	    return true;
    }

    public bool IsTransPredToJacheikaAnimating
    {
        get;
        private set;
    }

    /// <summary>
    /// Shows the predmet at once, with no fly-in and no callback.
    /// </summary>
    public void AddPredmetCheat(string predmetName)
    {
        predmetGUITex.texture = Resources.Load("PREDMETS/" + predmetName, typeof(Texture2D)) as Texture2D;
        this.predmetName = predmetName;
        predmetGUITex.enabled = true;
    }

    /// <summary>
    /// Loads the texture but keeps the real predmet hidden, so only DrawUI's flying copy is seen
    /// until Update re-enables it; an existing CalculatePercent is reused and restarted from zero.
    /// </summary>
    public void TransformPredmetToJacheika(string predmetName, Vector2 startPos, PredmetAdder.CallBackMethod _callBack)
    {
	    predmetGUITex.texture = Resources.Load("PREDMETS/"+predmetName,typeof(Texture2D)) as Texture2D;
        this.predmetName = predmetName;

	    predmetGUITex.enabled = false;

	    if(_calculatePercent == null)
	    {
		    _calculatePercent = gameObject.AddComponent<CalculatePercent>();
	    }

	    _startPos = startPos;
	    _currentPercent = 0;
	    _calculatePercent.time = _animateTime;
	    _calculatePercent.StartCalculate();

	    IsTransPredToJacheikaAnimating = true;

	    callBack = _callBack;
    }

    /// <summary>
    /// Same flight as a new predmet, used when a drag is refused: name and texture stay as they are
    /// and callBack is not replaced.
    /// </summary>
    private void MoveBaseStateFromPeremeshenie(Vector2 startPos)
    {
	    predmetGUITex.enabled = false;

	    if(_calculatePercent == null)
	    {
		    _calculatePercent = gameObject.AddComponent<CalculatePercent>();
	    }

	    _startPos = startPos;
	    _currentPercent = 0;
	    _calculatePercent.time = _animateTime;
	    _calculatePercent.StartCalculate();

	    IsTransPredToJacheikaAnimating = true;
    }

    #region Peremeshenie
    // peremeshaem dragin_to_base position
    private bool _isPredmetPeremeshaem;
    private Vector2 touchLastPosInPeremesh;

    /// <summary>
    /// permeshaemRel is static, so the drag offset is shared by every tile.
    /// </summary>
    static Jacheika()
    {
        permeshaemRel = new Vector2(-80, -80);
    }
    public static Vector2 permeshaemRel;

    public bool isPredmetPeremeshaem
    {
        get
        {
            return _isPredmetPeremeshaem;
        }
        private set
        {
            _isPredmetPeremeshaem = value;
        }
    }

    /// <summary>
    /// Hides the real predmet so DrawUI's copy takes over, and seeds the touch position from touch
    /// 0 for the first drawn frame.
    /// </summary>
    private void StartPridmetPeremeshat()
    {
	    predmetGUITex.enabled = false;
	    _isPredmetPeremeshaem = true;
	
	    touchLastPosInPeremesh = Input.GetTouch(0).position;
    }

    /// <summary>
    /// Raycasts up to 2000 units from Camera.main. Only a hit object whose DragHandler returns true
    /// from DragPredmet consumes the predmet and starts removal; a miss, a hit without DragHandler,
    /// or a refusal all fly it back from predmetPos.
    /// </summary>
    private void EndPridmetPeremeshat(Vector2 touchPos,Vector2 predmetPos)
    {
	    Ray ray = Camera.main.ScreenPointToRay(touchPos);
	    
	    RaycastHit hit;
	    
	    if (Physics.Raycast(ray, out hit,2000))
	    {
            DragHandler dragHandler = hit.transform.gameObject.GetComponent<DragHandler>();
		    if(dragHandler)
		    {
			    if(dragHandler.DragPredmet(predmetName))
			    {
				    _isPredmetPeremeshaem = false;
				
				    RemoveMe();
			    }
			    else
			    {
				    _isPredmetPeremeshaem = false;
				    MoveBaseStateFromPeremeshenie(predmetPos);
			    }
			
		    }
		    else
		    {
			    _isPredmetPeremeshaem = false;
			    MoveBaseStateFromPeremeshenie(predmetPos);
		    }
	    }
	    else
	    {
		    _isPredmetPeremeshaem = false;
		    MoveBaseStateFromPeremeshenie(predmetPos);
	    }
    }
    #endregion

    /// <summary>
    /// Besides GUITexture.HitTest on this object's GUITexture, the point must fall inside its
    /// screen rect shrunk by 15 pixels per side horizontally and 7 vertically; e.g. a 100×80 rect
    /// at (0,0) accepts x 15–85 and y 7–73.
    /// </summary>
    public bool CustomHitTestJacheika(Vector2 touchPos, Camera cam)
    {
	    if(guiTexture.HitTest(touchPos,cam))
	    {
		    Rect screenR = guiTexture.GetScreenRect();
		    screenR = new Rect(screenR.xMin + 15, screenR.yMin + 7, screenR.width - 30, screenR.height - 14);
		    if(screenR.Contains(touchPos))
			    return true;
	    }
	    return false;
    }

    #region Removing
    private CalculatePercent _removeCalculator;

    private bool _isRemoveAnimate;
    public bool isRemoveAnimate
    {
        get
        {
            return _isRemoveAnimate;
        }
        private set
        {
            _isRemoveAnimate = value;
        }
    }

    private float _removeTime = .1f;
    /// <summary>
    /// Total drop of the removal slide in pixels; the start value below is overwritten by RemoveMe.
    /// </summary>
    private float _removeHeight = 85+10;
    private float _removeStartY = 111;

    /// <summary>
    /// The container drops this tile from its list and starts shifting the others before the slide
    /// begins; Update destroys the GameObject when the slide ends.
    /// </summary>
    private void RemoveMe()
    {
	    if(!_removeCalculator)
		    _removeCalculator = gameObject.AddComponent<CalculatePercent>();

	    jacheikaContainer.RemoveMeJacheika(this);

	    _removeStartY = jacheikaGUITex.pixelInset.y;
	    _removeCalculator.time = _removeTime;
	    _isRemoveAnimate = true;

        
	    _removeCalculator.StartCalculate();
    }
    #endregion
}
