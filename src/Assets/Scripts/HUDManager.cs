/*
 * Central HUD controller. One of the SetHUDMode methods picks the location type and destroys the
 * elements that location does not use. Windows such as the map, journal, pause, options, extras
 * and MorfWindow are created from Resources prefabs on first use and then kept for reuse. Click
 * handlers check IsUIShowing, IsAllowActions and the state of the book before acting, so only one
 * window flow runs at a time. HUD state, journal pages and opened map levels are stored through
 * GSManager as StateLists: state is loaded in Awake and saved in OnDestroy unless GameComplete was
 * called.
 */
using UnityEngine;
using System.Collections.Generic;

public class HUDManager : MonoBehaviour
{
    /// <summary>
    /// Each left, right, up or down request is refused while this container reports isAnimate.
    /// </summary>
    public JacheikaContainer jacheikaContainer;

    public PredmetAdder predmetAdder;

	public enum LocationType
	{
		Unknown,
		Scene,//сцена-игра первый тип
		HOG,//HOG второй тип
		MG//мини-игра третий тип
	}
	
	/// <summary>
	/// Stays Unknown until one of the SetHUDMode methods is called.
	/// </summary>
	private LocationType _locationType = LocationType.Unknown;
	public LocationType locationType
	{
		get { return _locationType; }
	}

    public HintFiller hintFiller;
    /// <summary>
    /// Filled by LoadState in Awake and read once by HintFiller.Start. SaveState stores
    /// hintFiller.GetPercent(), not this field.
    /// </summary>
    [HideInInspector]
    public int hintPercent;
    public GameObject hint;

    public SkipFiller skipFiller;
    /// <summary>
    /// Filled by LoadState; SaveState stores skipFiller.GetPercent() instead of this field.
    /// </summary>
    [HideInInspector]
    public int skipPercent;
    public GameObject skip;

    public BaseMGManager mgManager;

    /// <summary>
    /// Created the first time it is needed, parented under this object, and reused afterwards.
    /// </summary>
    private MapBase map;
    private Journal journal;
    [HideInInspector]
    public int journalCurrentPageIndex = 0;

    public AudioClip perehod_na_dnevnik;
    public AudioClip perehod_na_kartu;

    public string[] mapLevels;

    /// <summary>
    /// Destroyed elements are not recreated by any mode method, so the destroyed fields stay
    /// unusable for the life of this HUD.
    /// </summary>
    public void SetHUDModeHOG()
    {
        textContainer.gameObject.SetActive(true);

        Destroy(jacheikaContainer.leftButton.gameObject);
        Destroy(jacheikaContainer.rightButton.gameObject);
        Destroy(skip.gameObject);
        Destroy(skipFiller.gameObject);
        Destroy(mgText1.gameObject);
        Destroy(mgText2.gameObject);
        Destroy(mgText3.gameObject);
		Destroy(predmetAdder.gameObject);
		
		_locationType = LocationType.HOG;
    }

    public void SetHUDModeMG()
    {
        Destroy(textContainer.gameObject);

		_locationType = LocationType.MG;
    }

    /// <summary>
    /// Destroy is deferred until the end of the frame, so SetVisibleHint can still touch skip and
    /// skipFiller below.
    /// </summary>
    public void SetHUDModeScene()
    {
		_locationType = LocationType.Scene;

        Destroy(textContainer.gameObject);
		
        Destroy(mgText1.gameObject);
        Destroy(mgText2.gameObject);
        Destroy(mgText3.gameObject);
        Destroy(skip.gameObject);
        Destroy(skipFiller.gameObject);


        SetVisibleHint();

        hint.gameObject.SetActive(true);
        hintFiller.gameObject.SetActive(true);
    }

    public void SkipHintHiller()
    {
        hintFiller.SkipHint();
    }


    public void ClickSkip()
    {
        mgManager.ClickSkip();
    }

    /// <summary>
    /// Handles the book in order of priority: an open map is hidden first, then an open journal.
    /// Any other UI returns false, and that includes predmetAdder being busy, because IsUIShowing
    /// counts it. Otherwise the book animation starts and the journal is created if needed and
    /// shown. A true result lets HUDBook.ClickBook toggle its own animation.
    /// </summary>
    public bool ClickBook()
    {
        if (map != null && map.IsShow)
        {
            map.HideFade();
            return true;
        }

        else if ( journal != null && journal.IsShow )
        {
            journal.HideFade();
            return true;
        }

        // зажал не окно с книгой
        else if(IsUIShowing())
        {
            return false;
        }

        hudBook.StartOpenBook();

        if (journal == null)
        {
            GameObject go = Instantiate(Resources.Load("Prefabs/Journal"), Vector3.zero, Quaternion.identity) as GameObject;

            go.transform.parent = transform;

            go.name = "Journal";

            this.journal = go.GetComponent<Journal>();
            this.journal.hudManager = this;
        }

        journal.ShowFade();
		
		return true;
    }
	
	[HideInInspector]
	public string currentRoomName = string.Empty;
	public string currentLevelTypeName = string.Empty;
	public string currentLevelIndexName = string.Empty;
	
	/// <summary>
	/// Maps the level type and index set by SetLevelName to a room string. For example, HOG "2"
	/// becomes "16_2" and ww "5_2" becomes "5". An unknown type gives an empty string, an unlisted
	/// HOG index gives "0", an unlisted ww index passes through unchanged, and an unlisted MG index
	/// gives an empty string.
	/// </summary>
	public string GetRoomIndexName()
	{
		string result = string.Empty;
		switch(currentLevelTypeName)
		{
            case "ww":
                {
                    switch (currentLevelIndexName)
                    {
                        case "4_1":
                            {
                                result = "4";
                                break;
                            }
                        case "5_1":
                        case "5_2":
                            {
                                result = "5";
                                break;
                            }
                        case "6_1":
                            {
                                result = "6";
                                break;
                            }
                        default:
                            {
                                result = currentLevelIndexName;
                                break;
                            }
                    }
                }break;
			case "HOG":
				{
					switch (currentLevelIndexName)
					{
						case "1":
						{
							result = "1";
							break;
						}
						case "2":
						{
							result = "16_2";
							break;
						}
						case "3":
						{
							result = "9";
							break;
						}
						case "4":
						{
							result = "7";
							break;
						}
						case "5":
						{
							result = "5";
							break;
						}
						case "6":
						{
							result = "4";
							break;
						}
						case "7":
						{
							result = "19";
							break;
						}
						case "8":
						{
							result = "20";
							break;
						}
						case "9":
						{
							result = "24";
							break;
						}
						case "10":
						{
							result = "25";
							break;
						}
						case "11":
						{
							result = "31";
							break;
						}
						case "12":
						{
							result = "33";
							break;
						}
						case "42":
						{
							result = "42";
							break;
						}
						case "43":
						{
							result = "43";
							break;
						}
						case "46":
						{
							result = "46";
							break;
						}
						case "49":
						{
							result = "49";
							break;
						}
						default:
						{
							result = "0";
							break;
						}
					}
				}break;
			case "MG":
				{
					switch (currentLevelIndexName)
					{
						case "0":
						{
							result = "1";
							break;
						}
						case "1":
						{
							result = "2";
							break;
						}
						case "2":
						{
							result = "9";
							// Several MG indexes share a room: "3", "4" and "13" all give "11".
							break;
						}
						case "3":
						{
							result = "11";
							break;
						}
						case "4":
						{
							result = "11";
							break;
						}
						case "5":
						{
							result = "13";
							break;
						}
						case "6":
						{
							result = "16";
							break;
						}
						case "7":
						{
							result = "12";
							break;
						}
						case "8":
						{
							result = "20";
							break;
						}
						case "9":
						{
							result = "33";
							break;
						}
                        case "10":
                        {
							result = "34";
							break;
						}
						case "11":
						{
							result = "26";
							break;
						}
						case "12":
						{
							result = "43";
							break;
						}
                        case "13":
                        {
                            result = "11";
                            break;
                        }
                        case "14":
                        {
                            result = "8";
                            break;
                        }


						case "15":
						{
							result = "46";
							break;
						}
						case "16":
						{
							result = "43";
							break;
						}
						case "17":
						{
							result = "45";
							break;
						}
						case "18":
						{
							result = "47";
							break;
						}
					}
				}break;
		}
		return result;
	}
	
	/// <summary>
	/// The map prefab is chosen only when the map is first created, from the room index at that
	/// moment. Later calls reuse that instance, so SetLevelName must be called before the first
	/// switch.
	/// </summary>
	public void SwitchToMap()
	{
		if(map == null)
		{
			GameObject go = null;

			string roomIndex = GetRoomIndexName();

            print("blabla:" + roomIndex);

            // The MapCE prefab is used when the room string has at least two characters, starts
            // with "4" and has a second character other than "0", or when it is exactly "50". "43"
            // gives MapCE; "40", "4" and "16_2" give Map.
            if ( (roomIndex.Length > 1 && roomIndex.Substring(0, 1) == "4" && roomIndex.Substring(1,1) != "0") || roomIndex=="50")
            {
                go = Instantiate(Resources.Load("Prefabs/MapCE"), Vector3.zero, Quaternion.identity) as GameObject;
                go.name = "MapCE";
            }
            else
            {
                go = Instantiate(Resources.Load("Prefabs/Map"), Vector3.zero, Quaternion.identity) as GameObject;
                go.name = "Map";
            }

			
			
			go.transform.parent = this.transform;

			this.map = go.GetComponent<MapBase>();
			this.map.hudManager = this;
			
		}
		
		// The map is shown before the journal is hidden, so the two fades run together.
		map.ShowFade();
		
		if(journal != null)
		{
			journal.HideFade();
		}

        audio.PlayOneShot(perehod_na_kartu);
	}
	
	public void SwitchToJournal()
	{
        if (journal == null)
        {
            GameObject go = Instantiate(Resources.Load("Prefabs/Journal"), Vector3.zero, Quaternion.identity) as GameObject;
            go.transform.parent = this.transform;
            go.name = "Journal";
            this.journal = go.GetComponent<Journal>();
            this.journal.hudManager = this;
        }

        journal.ShowFade();
		
		if(map != null)
		{
			map.HideFade();
		}

        audio.PlayOneShot(perehod_na_dnevnik);
	}

    public void AddJournalPage(int index, bool isAnimateBook)
    {
        AddJournalPage(new int[] { index }, isAnimateBook);
    }

    /// <summary>
    /// Pages are stored with key "p" + index and the index as value. A new index is found by
    /// comparing the stored values with index.ToString(). The list is rewritten to GSManager after
    /// each page it gains. A duplicate within the same array is skipped on the existing-list path,
    /// because the list is searched again after each add.
    /// </summary>
    public void AddJournalPage(int[] indexes, bool isAnimateBook)
    {
        bool isNeedSave = false;

        StateList daynikPages = GSManager.Instance.GetJournalPages();

        if(daynikPages == null)
        {
            daynikPages = new StateList();

            foreach(int index in indexes)
            {
                daynikPages.Add("p" + index, index);
            }

            GSManager.Instance.SetJournalPages(daynikPages);

            isNeedSave = true;
        }
        else
        {
            foreach(int index in indexes)
            {
                bool isAlreadyHave = false;
                foreach (System.Collections.Generic.KeyValuePair<string, string> pair in daynikPages)
                {
                    if (pair.Value.Equals(index.ToString()))
                    {
                        isAlreadyHave = true;
                        break;
                    }
                }

                if (isAlreadyHave)
                {
                    continue;
                }
                daynikPages.Add("p" + index, index);
                GSManager.Instance.SetJournalPages(daynikPages);

                isNeedSave = true;
            }
        }

        if (isNeedSave && isAnimateBook)
        {
            // This log is the only effect of isAnimateBook.
            print("show book blue animation");
        }
    }


	public void OpenMapLevel(string level)
	{
		OpenMapLevel(new string[]{level});
	}

    /// <summary>
    /// Rebuilds the whole list with keys "level0", "level1" and so on: saved levels keep their
    /// order and new ones follow. For example, saved {level0: "a"} and input {"b", "a"} give level0
    /// "a" and level1 "b". Nothing is written if no level is new.
    /// </summary>
    public void OpenMapLevel(string[] levels)
    {
        StateList mapLevels = GSManager.Instance.GetOpenMapLevels();

        List<string> current = new List<string>();

        if (mapLevels != null)
        {
            foreach (System.Collections.Generic.KeyValuePair<string, string> pair in mapLevels)
            {
                current.Add(pair.Value);
            }
        }


        bool isNeedSave = false;

        for(int i = 0; i < levels.Length; i++)
        {
            bool isHave = current.Exists(element => element == levels[i]);
            if(!isHave)
            {
                isNeedSave = true;
                current.Add(levels[i]);
            }
        }

        if (isNeedSave)
        {
            mapLevels = new StateList();
            for (int i = 0; i < current.Count; i++)
            {
                mapLevels.Add("level" + i, current[i]);
            }
            GSManager.Instance.SetOpenMapLevels(mapLevels);
        }
    }
	
	public void SetLevelName(string typeName, string indexName)
	{
		currentLevelTypeName = typeName;
		currentLevelIndexName = indexName;
	}
	
	public void SetActiveRoomName(string roomName)
	{
		currentRoomName = roomName;
	}	
    
	public void CloseMapLevel(string[] levels)
	{
	}

    /// <summary>
    /// Closes at most one window, checked in this order: map, then journal, then extras, then
    /// options. Returns false, and closes nothing, while predmetAdder is busy or the journal is
    /// fading. A pause window that is showing is not closed here, so ClickMenu does nothing while
    /// it is open.
    /// </summary>
    private bool CanCloseOpenedUI()
    {
        if(!predmetAdder.IsAllowActions())
        {
            return false;
        }

        if(map != null && map.IsShow)
        {
            map.ClickClose();
            return true;
        }

        if (journal != null)
        {
            if (journal.isAnimatingToHide || journal.isAnimatingToShow)
            {
                return false;
            }
        }

       
        if ( journal != null && journal.IsShow )
        {
            journal.ClickClose();
            return true;
        }

        if (extras != null && extras.IsShow)
        {
            extras.ClickCloseBtn();
            return true;
        }

        if (optionsWindow != null && optionsWindow.IsShow )
        {
            optionsWindow.ClickCloseBtn();
            return true;
        }

        return false;
    }

//============ on click menu

    private PauseWindow pauseWindow;

    private OptionsWindow optionsWindow;

	/// <summary>
	/// Needs no active Shtraf state and no running book animation. Any open window must first close
	/// through CanCloseOpenedUI before the pause window fades in.
	/// </summary>
	public void ClickMenu()
	{
        if (Shtraf.Instance != null && Shtraf.Instance.IsInShtraf)
        {
            return;
        }
		
		if(!hudBook.IsAllowOperation()) return;

        if (IsUIShowing())
        {
            if(!CanCloseOpenedUI())
            {
                return;
            }
        }

        if (pauseWindow == null)
        {
            GameObject go = Instantiate(Resources.Load("Prefabs/PauseWindow"), Vector3.zero, Quaternion.identity) as GameObject;
            this.pauseWindow = go.GetComponent<PauseWindow>();
            this.pauseWindow.hudManager = this;
        }
        pauseWindow.ShowFade();
	}

    public void PauseWindawCallBackResume()
    {

    }

    public void PauseWindawCallBackOptions()
    {
        OpenOptionsWindows();
    }

    public void PauseWindawCallBackStrategyGuide()
    {

    }

    public void PauseWindawCallBackSaveAndExit()
    {
        SceneFaderBlack.Instance.SwitchToScene("MainMenu");

    }

   

    /// <summary>
    /// If the prefab cannot be created, optionsWindow stays null and the next call tries again.
    /// </summary>
    public void OpenOptionsWindows()
    {
        print("aaa");
        if ( optionsWindow == null )
        {

            GameObject go = null;
            if (AndroidNaturalOrientation.Instance.IsPhone())
            {
                go = Instantiate(Resources.Load("Prefabs/OptionsWindowAndroidPhone"), Vector3.zero, Quaternion.identity) as GameObject;
            }
            else
            {
                go = Instantiate(Resources.Load("Prefabs/OptionsWindow"), Vector3.zero, Quaternion.identity) as GameObject;
            }

            if (go == null)
            {
                Debug.LogError("options cannot create");
                return;
            }


            this.optionsWindow = go.GetComponent<OptionsWindow>();
        }
        optionsWindow.ShowFade();
    }














	/// <summary>
	/// ClickLeft and ClickRight return false without acting while the container is animating.
	/// </summary>
	public bool ClickLeft()
	{
		if (jacheikaContainer.isAnimate)
        {
            return false;
        }
        jacheikaContainer.AnimateLeft();
		return true;
	}

	public bool ClickRight()
	{
		if (jacheikaContainer.isAnimate)
        {
            return false;
        }
        jacheikaContainer.AnimateRight();
		return true;
	}
	
	/// <summary>
	/// HintFiller resets its meter only when this returns true.
	/// </summary>
	public bool ClickHint()
	{
		if (!hintManager.IsAllowOperation())
        {
            return false;
        }
        hintManager.ShowHint();
		return true;

	}

	/// <summary>
	/// Records the direction last requested by AnimateToUp or AnimateToDown. It is saved and
	/// restored with the HUD state.
	/// </summary>
	private bool _isJacheikaActive = false;

	public bool AnimateToUp()
	{
        if (jacheikaContainer.isAnimate)
        {
            return false;
        }
		jacheikaContainer.AnimateUp();
		_isJacheikaActive = true;
		return true;
	}

    public bool AnimateToDown()
    {
        if (jacheikaContainer.isAnimate)
        {
            return false;
        }
		jacheikaContainer.AnimateDown();
		_isJacheikaActive = false;
		return true;
    }

	/// <summary>
	/// The name is treated as a localization key and converted to text before it reaches
	/// predmetAdder. AddPredmetComfirm passes its name through unchanged.
	/// </summary>
	public void AddPredmet(string predmetIdName, string predmetName)
	{
		predmetAdder.AddPredmet(predmetIdName, LocalizationManager.Instance.GetKeyText( predmetName ) );
	}
		
	public void AddPredmet(string predmetIdName, string predmetName, PredmetAdder.CallBackMethod callBack)
	{
		predmetAdder.AddPredmet(predmetIdName, LocalizationManager.Instance.GetKeyText( predmetName ), callBack );
	}
	
	public void AddPredmetComfirm(string predmetIdName, string predmetName, Vector2 currentPos, PredmetAdder.CallBackMethod callBack)
	{
		jacheikaContainer.AddNewPredmet(predmetIdName, predmetName, currentPos, callBack );
	}
	
	public void AddPredmetInsideMenu(string predmetIdName, string predmetName)
	{
		jacheikaContainer.AddPredmetInsideMenu(predmetIdName, predmetName);
	}
	
	public void AfterSceneFadeBlack()
	{
		predmetAdder.AfterSceneFadeBlack();
	}
	
	/// <summary>
	/// Actions are blocked while the container or predmetAdder is busy, or while any window is
	/// showing.
	/// </summary>
	public bool IsAllowActions()
	{
		if (!jacheikaContainer.IsAllowActions()) return false;
		if (!predmetAdder.IsAllowActions()) return false;
		if (IsUIShowing()) return false;
		
		return true;
	}
	
	/// <summary>
	/// Counts predmetAdder being busy as UI showing, so ClickBook and ClickMenu also wait for it.
	/// </summary>
	public bool IsUIShowing()
	{
        if (map != null && map.IsShow) return true;
        if (journal != null && journal.IsShow) return true;
        if (extras != null && extras.IsShow) return true;
		if (pauseWindow != null && pauseWindow.IsShow) return true;
		if (optionsWindow != null && optionsWindow.IsShow) return true;
		if (!predmetAdder.IsAllowActions()) return true;
		
		return false;
	}
	
	
	
	
	
	
	/// <summary>
	/// The result of AnimateToDown is ignored, so this still returns true when the container is
	/// mid-animation and the down request is refused.
	/// </summary>
	public bool SwitchToModeHOG(string[] names)
	{
		hint.SetActive(true);
		hintFiller.gameObject.SetActive(true);

        skip.SetActive(false);
        skipFiller.gameObject.SetActive(false);

        AnimateToDown();
		return true;
	}

    public void SetVisibleSkip()
    {
        hint.SetActive(false);
        hintFiller.gameObject.SetActive(false);

        skip.SetActive(true);
        skipFiller.gameObject.SetActive(true);
    }

    public void SetVisibleHint()
    {
        hint.SetActive(true);
        hintFiller.gameObject.SetActive(true);

        skip.SetActive(false);
        skipFiller.gameObject.SetActive(false);
    }
	
	public GUIText mgText1;
	public GUIText mgText2;
	public GUIText mgText3;

	public HUDBook hudBook;
	
	/// <summary>
	/// One line goes to the middle text and two lines to the first two. Three or more fill all
	/// three texts, and any beyond the third are ignored. The array needs at least one entry,
	/// because an empty one reaches the last branch, which reads text[0].
	/// </summary>
	public bool SwitchToModeMG(string[] text)
	{
		if(text.Length == 1)
		{
			mgText1.gameObject.SetActive(false);
			
			mgText2.text = text[0];
			mgText2.gameObject.SetActive(true);
			
			mgText3.gameObject.SetActive(false);
		}
		else if(text.Length == 2)
		{
            mgText1.text = text[0];
            mgText1.gameObject.SetActive(true);

			mgText2.text = text[1];
			mgText2.gameObject.SetActive(true);
			
			mgText3.gameObject.SetActive(false);
		}
		else
		{
			mgText1.text = text[0];
			mgText1.gameObject.SetActive(true);
			
			mgText2.text = text[1];
			mgText2.gameObject.SetActive(true);
			
			mgText3.text = text[2];
			mgText3.gameObject.SetActive(true);
		}
		
		AnimateToDown();
		
		hint.SetActive(false);
		hintFiller.gameObject.SetActive(false);

		skip.SetActive(true);
		skipFiller.gameObject.SetActive(true);
		
		return true;
	}
	
	
	
    public HintManager hintManager;

    public HOGTextContainer textContainer;
	
	public bool isJacheikaActive
	{
		get { return _isJacheikaActive; }
	}
	
	
	
	
	/// <summary>
	/// Without saved state the container starts active and every counter starts at 0. A missing key
	/// falls back to 0 and is logged.
	/// </summary>
	private void LoadState()
	{
		StateList state= GSManager.Instance.GetHUDState();
		if (state == null)
		{
			_isJacheikaActive = true;
            journalCurrentPageIndex = 0;
            hintPercent = 0;
            skipPercent = 0;
            morfCount = 0;
		}
		else
		{
			_isJacheikaActive = true;
			if ( state.TryGetBoolValue("isJacheikaActive", out _isJacheikaActive) )
			{
			}

            if (!state.TryGetIntValue("journalCurrentPageIndex", out journalCurrentPageIndex))
            {
                journalCurrentPageIndex = 0;
                print("journalCurrentPageIndex state missing");
            }

            if (!state.TryGetIntValue("hintPercent", out hintPercent) )
            {
                hintPercent = 0;
                print("hintPercent state missing");
            }

            if (!state.TryGetIntValue("skipPercent", out skipPercent))
            {
                skipPercent = 0;
                print("skipPercent state missing");
            }

            if (!state.TryGetIntValue("morfCount", out morfCount) )
            {
                morfCount = 0;
                print("morfCount state missing");
            }
        }
	}
	
	/// <summary>
	/// The fill percents are read live from the fillers, so progress made since loading is kept.
	/// </summary>
	void SaveState()
	{
		StateList state = new StateList();
		
		state.Add("isJacheikaActive", _isJacheikaActive);
        state.Add("journalCurrentPageIndex", journalCurrentPageIndex);
        state.Add("hintPercent", hintFiller.GetPercent());
        state.Add("skipPercent", skipFiller.GetPercent());
        state.Add("morfCount", morfCount);

		GSManager.Instance.SetHUDState(state);
	}

    private void OnDestroy()
    {
        // Cleared by GameComplete, so the final HUD state is not written back once the game is
        // finished.
        if(saveOnDestory)
        {
            SaveState();
        }
    }

    /// <summary>
    /// Loading in Awake sets hintPercent before HintFiller.Start reads it, since Unity runs Awake
    /// on scene objects before any Start.
    /// </summary>
    private void Awake()
    {
        hint.SetActive(true);
        skip.SetActive(false);

        LoadState();

        CheckForStrategyGuideState();
    }

    private void Update()
    {
    }



    [HideInInspector]
    public int morfCount = 0;
    private MorfWindow morfWindow;
    /// <summary>
    /// The count is saved at once. A new MorfWindow is made on each call and is given the updated
    /// count.
    /// </summary>
    public void GetOneMoreMorf()
    {
        morfCount++;
        SaveState();
        if (morfWindow != null)
        {
            Destroy(morfWindow);
        }
        GameObject go = Instantiate(Resources.Load("Prefabs/MorfWindow"), Vector3.zero, Quaternion.identity) as GameObject;
        morfWindow = go.GetComponent<MorfWindow>();
        morfWindow.count = morfCount;
    }






    public GameObject strategyGuideBtn;
	
	private void CheckForStrategyGuideState()
	{
        // The strategy guide button is removed when this condition holds, and its texture is
        // unloaded first.
        if (Globals.IsFullVersion() || !Globals.IsPurchased())
        {
            if (strategyGuideBtn.guiTexture.texture != null)
            {
                Resources.UnloadAsset(strategyGuideBtn.guiTexture.texture);
                strategyGuideBtn.guiTexture.texture = null;
            }
            Destroy(strategyGuideBtn);
        }
    }

    private bool saveOnDestory = true;

    public void GameComplete()
    {
        saveOnDestory = false;
    }

    private Extras extras;
	/// <summary>
	/// Blocked while Shtraf is active or actions are not allowed. If the prefab fails to load,
	/// extras stays null and the next click retries.
	/// </summary>
	public void ClickStrategyGuide()
	{
        if (Shtraf.Instance != null && Shtraf.Instance.IsInShtraf)
        {
            return;
        }

        if (!IsAllowActions())
        {
            return;
        }

        if (extras == null)
        {
            GameObject go = Instantiate(Resources.Load("Prefabs/Extras"), Vector3.zero, Quaternion.identity) as GameObject;

            if (go == null)
            {
                Debug.LogError("Extras cannot create");
                return;
            }


            this.extras = go.GetComponent<Extras>();
        }
        extras.ShowFade();
    }

	
	public string[] GetJacheikaPredmetNames()
	{
		return jacheikaContainer.GetJacheikaPredmetNames();
	}
	
	public Vector2 PredmetScreenPosAndSetVizibleGet(string predmetName)
	{
		return jacheikaContainer.PredmetScreenPosAndSetVizibleGet(predmetName);
	}
	
	public bool CheckSceneForAction(string[] jacheikaPredmetNames, string sceneName)
	{
		return hintManager.CheckSceneForAction(jacheikaPredmetNames, sceneName);
	}

    void OnGUI()
    {
        // IMGUI draws later calls over earlier ones, so the container is drawn above predmetAdder.
        predmetAdder.DrawUI();

        jacheikaContainer.DrawUI();
    }
}
