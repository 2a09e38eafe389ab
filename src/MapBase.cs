/*
 * Runs a map screen that fades in, marks each room by its state, and shows a room's name label
 * when the player clicks it. ShowFade first calls ConstructView, which reads the open levels from
 * GSManager and the current room and items from hudManager to set each room's isActive, isCurrent
 * and isAction flags. It then picks the room and hint textures from those flags, zeroes the alpha
 * of each element, activates it and starts the fade. While shown, Update ping-pongs the podlojka
 * frames and counts down the name label; every frame it also checks for clicks. Hide deactivates
 * the parts and destroys the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapBase : UIBaseElement
{
	/// <summary>
	/// Seconds each podlojka frame stays on screen before the animation steps.
	/// </summary>
	public float podlojkaFrameTime = 0.05f;
	
	[HideInInspector]
	public HUDManager hudManager;
	
	public GUITexture back;
	
	public GUITexture close_btn;
	
	public GUITexture navigateToJournal;
	
	public GUITexture mapOboznachenie;
	
	public GUITexture prizrachnieNaideno;
	
	/// <summary>
	/// Only when true is prizrachnieNaideno faded and activated; otherwise it is never touched.
	/// </summary>
	public bool isPrizrachnieNaidenoPresent = false;
	
	public GUIText prizrachnie;
	
	public GUITexture podlojka;
	
	public Texture[] podlojkaFrames;
	/// <summary>
	/// Seconds gathered since the last frame step, despite the name; it is reset to 0 on each step,
	/// so any overshoot is dropped.
	/// </summary>
	protected float podlojkaAnimStartTime;
	/// <summary>
	/// Either 1 or -1; it flips at each end of the frame range so the animation runs back and
	/// forth.
	/// </summary>
	protected int podlojkaAnimDir = 1;
	protected int podlojkaFramesCount;
	protected int podlojkaCurrentFramIndex;
	
	public int roomsCount;
    /// <summary>
    /// Only the first roomsCount entries are read, so roomsCount must not exceed the array length.
    /// </summary>
    public RoomStateType[] roomStates;
	
	public Texture mapCurrentAction;
	public Texture mapCurrent;
	public Texture mapAction;

	public GUITexture locationName;
	public int locationNameDistFromHint = 10;
	public float locationNameShowTime = 5f;
	/// <summary>
	/// Seconds left before the name label hides; 0 or less means no countdown is running.
	/// </summary>
	public float locationNameElapsedTime = 0;

    public bool isMapCE = false;
	
	protected override void Start()
	{
		// Cached once, so podlojkaFrames must be assigned before Start and not resized afterwards.
		podlojkaFramesCount = podlojkaFrames.Length;
		base.Start();
		
		if (prizrachnie!=null)
			prizrachnie.text = hudManager.morfCount.ToString() + "/42";
		
		print("----------------------------start");
		// The name label stays hidden until a click on an active room shows it.
		locationName.gameObject.SetActive(false);
	}

	/// <summary>
	/// Applies one alpha to every map element. Rooms that are not active, current or action are
	/// drawn at half strength, e.g. alpha 0.8 gives them 0.4.
	/// </summary>
	protected override void SetUIAlpha(float alpha)
	{
		SetGUITextureAlpha(back, alpha);
		SetGUITextureAlpha(close_btn, alpha);
		SetGUITextureAlpha(navigateToJournal, alpha);
		SetGUITextureAlpha(mapOboznachenie, alpha);
		if (prizrachnie)
			SetGUITextAlpha(prizrachnie, alpha);
		if (isPrizrachnieNaidenoPresent)
			SetGUITextureAlpha(prizrachnieNaideno, alpha);
		for(int i=0; i<roomsCount; i++)
		{
			if (roomStates[i].isActive || roomStates[i].isCurrent || roomStates[i].isAction)
				SetGUITextureAlpha(roomStates[i].target, alpha);
			else
				SetGUITextureAlpha(roomStates[i].target, alpha * 0.5f);
		}
		for(int i=0; i<roomsCount; i++)
		{
			SetGUITextureAlpha(roomStates[i].hint, alpha);
		}
		SetGUITextureAlpha(podlojka, alpha);
	}
	
	protected override void Update()
	{
		base.Update();
		
		if (IsShow)
		{
			podlojkaAnimStartTime += Time.deltaTime;
			// With four frames the index runs 0,1,2,3, flips at 3, then runs 2,1,0 and flips
			// again. The clamp keeps it in range even after the count changes.
			if (podlojkaAnimStartTime>podlojkaFrameTime)
			{
				podlojkaCurrentFramIndex += podlojkaAnimDir;
				podlojkaAnimStartTime = 0;
				if (podlojkaCurrentFramIndex<=0)
				{
					podlojkaAnimDir *= -1;
					podlojkaCurrentFramIndex = 0;
				}
				else if (podlojkaCurrentFramIndex>=podlojkaFramesCount-1)
				{
					podlojkaAnimDir *= -1;
					podlojkaCurrentFramIndex = podlojkaFramesCount-1;
				}
				
				podlojka.texture = podlojkaFrames[podlojkaCurrentFramIndex];
			}

			// This countdown runs only while IsShow is true, so the label's timer pauses while the
			// map is hidden.
			if (locationNameElapsedTime>0)
			{
				locationNameElapsedTime -= Time.deltaTime;
				if (locationNameElapsedTime<=0)
				{
					locationName.texture = null;
					locationName.gameObject.SetActive(false);
				}
			}
		}
		
		// Clicks are checked on every frame, whether or not IsShow is set.
		CheckForHint();
	}
	
	public override bool ShowFade()
	{
		if (!base.ShowFade())
			return false;
		
		// The flags must be rebuilt before the textures below are chosen from them.
		ConstructView();
		
		for(int i=0; i<roomsCount; i++)
		{
			// Room texture priority is current, then action, then plain active.
			if (roomStates[i].isCurrent)
				roomStates[i].target.texture = roomStates[i].current;
			else if (roomStates[i].isAction) 
				roomStates[i].target.texture = roomStates[i].action;
			else
				roomStates[i].target.texture = roomStates[i].active;
			
			
			// A hint icon appears for action or current rooms; a room that is both gets the
			// combined icon, and any other room's hint is hidden.
			if (roomStates[i].isAction)
			{
				roomStates[i].hint.gameObject.SetActive(true);

				if (roomStates[i].isCurrent)
				{
					roomStates[i].hint.texture = mapCurrentAction;
				}
				else
				{
					roomStates[i].hint.texture = mapAction;
				}
			}
			else if (roomStates[i].isCurrent)
			{
				roomStates[i].hint.gameObject.SetActive(true);
				roomStates[i].hint.texture = mapCurrent;
			}
			else
			{
				roomStates[i].hint.gameObject.SetActive(false);
			}
		}
		
		SetGUITextureAlpha(back, 0);
		back.gameObject.SetActive(true);
		
		SetGUITextureAlpha(close_btn, 0);
		close_btn.gameObject.SetActive(true);
		
		SetGUITextureAlpha(navigateToJournal, 0);
		navigateToJournal.gameObject.SetActive(true);
		
		SetGUITextureAlpha(mapOboznachenie, 0);
		mapOboznachenie.gameObject.SetActive(true);
		
		if (prizrachnie)
		{
			SetGUITextAlpha(prizrachnie, 0);
			prizrachnie.gameObject.SetActive(true);
		}
		
		if (isPrizrachnieNaidenoPresent)
		{
			SetGUITextureAlpha(prizrachnieNaideno, 0);
			prizrachnieNaideno.gameObject.SetActive(true);
		}
		
		for(int i=0; i<roomsCount; i++)
		{
			SetGUITextureAlpha(roomStates[i].target, 0);
			roomStates[i].target.gameObject.SetActive(true);
		}
		
		SetGUITextureAlpha(podlojka, 0);
		podlojka.gameObject.SetActive(true);
		// Starts the progress that drives the fade from alpha 0.
		StartCalculate();
		return true;
	}
	
	public override bool HideFade()
	{
		if (!base.HideFade())
			return false;
		
		StartCalculate();
		return true;
	}
	
	public override bool Show()
	{
		// Does nothing; the map appears only through ShowFade.
		return true;
	}
	
	public override bool Hide()
	{
		back.gameObject.SetActive(false);
		close_btn.gameObject.SetActive(false);
		navigateToJournal.gameObject.SetActive(false);
		podlojka.gameObject.SetActive(false);
		for(int i=0; i<roomsCount; i++)
		{
			roomStates[i].hint.gameObject.SetActive(false);
		}
		if (prizrachnie)
			prizrachnie.gameObject.SetActive(false);
		
		IsShow = false;
		// Unity destroys the object at the end of the frame. Unloading unused assets afterwards
		// lets the textures pulled in through Resources.Load be freed.
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
		return true;
	}
	
	public void ClickNavigate()
	{
		hudManager.SwitchToJournal();
	}
	
	public void ClickClose()
	{
		if (hudManager.hudBook.IsAllowOperation())
			hudManager.hudBook.ClickCloseMap();
	}
	
	/// <summary>
	/// Fills each room's flags from the saved game state. The list holds only the values of the
	/// open-level pairs, and these are compared with "ww" plus the room's target name.
	/// </summary>
	protected virtual void ConstructView()
	{
		string roomIndexName = hudManager.GetRoomIndexName();
		print("roomIndexName = " + roomIndexName);
		
		StateList gameState = GSManager.Instance.GetOpenMapLevels();
		List<string> levelIdList = new List<string>();
		foreach (KeyValuePair<string, string> pair in gameState)
			levelIdList.Add(pair.Value);
		
		for (int i = 0; i < roomsCount; i++)
		{
			string roomName = "ww" + roomStates[i].target.name;
			
			//Activate
			if (levelIdList.Exists(element => element == roomName))
				roomStates[i].isActive = true;
			else
				roomStates[i].isActive = false;
				
			//Current
			if ("ww" + roomIndexName == roomName)
			{
				roomStates[i].isCurrent = true;
                // Moves podlojka under the current room's hint, offset 31 right and 19 up, keeping
                // its own size.
                podlojka.pixelInset = new Rect(roomStates[i].hint.pixelInset.x + 31, roomStates[i].hint.pixelInset.y + 19, podlojka.pixelInset.width, podlojka.pixelInset.height);
			}
		}
		
		//Action
		string[] predmetList = hudManager.GetJacheikaPredmetNames();
		// Only active rooms are tested for an action. For rooms "4", "5" and "6", linked
		// sub-scenes also count, so an action in any of them marks the parent room.
		for (int i = 0; i < roomsCount; i++)
		{
			if (roomStates[i].isActive)
			{
				bool action = hudManager.CheckSceneForAction(predmetList, roomStates[i].target.name);
				
				switch (roomStates[i].target.name)
				{
					case "4":
						action = action || hudManager.CheckSceneForAction(predmetList, "4_1");
						break;
						
					case "5":
						action = action || hudManager.CheckSceneForAction(predmetList, "5_1");
						action = action || hudManager.CheckSceneForAction(predmetList, "5_2");
						break;
						
					case "6":
						action = action || hudManager.CheckSceneForAction(predmetList, "6_1");
						break;
				}
				if (action)
					roomStates[i].isAction = true;
				else
					roomStates[i].isAction = false;
			}
		}
	}
	
	/// <summary>
	/// On a left click, clears the label and asks MapHelper which region was hit, using the CE
	/// table when isMapCE is set. "-1" means no region was hit.
	/// </summary>
	private void CheckForHint()
	{
		if (Input.GetMouseButtonDown(0))
		{
			locationName.texture = null;
			locationName.gameObject.SetActive(false);
			
			Vector3 mousePos = Input.mousePosition;
			string id;
            if (isMapCE)
            {
                id = MapHelper.GetPositionCE(mousePos);
            }
            else
            {
                id = MapHelper.GetPosition(mousePos);
            }
			if (id == "-1")
			{
				return;
			}
			print(id);
			
			RoomStateType locationState = IsRoomStateActive(id);
			// The label image is loaded per language from Resources; if it is missing, the label
			// stays cleared.
			if (locationState != null && locationState.isActive )
			{
				Texture2D tex = Resources.Load("Map/LocationNames" + LocalizationManager.Instance.LanguageId + "/" + id, typeof(Texture2D)) as Texture2D;
				if (tex == null)
				{
					print("Location image not fount:" + id);
					return;
				}
				locationName.texture = tex;
				locationName.gameObject.SetActive(true);
				
				// Scales the label to the UI factors and centers it over the hint. For example, a
				// hint at x 100 with width 40 and a label 60 wide gives x = 100 + 20 - 30 = 90.
				// The label is placed above the hint's top edge by the scaled gap.
				Rect pixelInset = new Rect(0, 0, tex.width * Globals.ResizeUIFactorHor, tex.height  * Globals.ResizeUIFactorVert);
				pixelInset.x = locationState.hint.pixelInset.x + locationState.hint.pixelInset.width / 2 - pixelInset.width / 2;
				pixelInset.y = locationState.hint.pixelInset.yMax + (int)(locationNameDistFromHint * Globals.ResizeUIFactorVert);
				locationName.pixelInset = pixelInset;

				locationNameElapsedTime = locationNameShowTime;
			}
		}
	}
	
	/// <summary>
	/// Returns the first room whose target name equals the id and which is active, or null if there
	/// is none.
	/// </summary>
	private RoomStateType IsRoomStateActive(string locationName)
	{
		for (int i = 0; i < roomsCount; i++)
		{
			if (roomStates[i].target.name.Equals(locationName) && roomStates[i].isActive)
			{
				return roomStates[i];
			}
		}
		return null; 
	}
	
	/// <summary>
	/// Inspector-editable state for one room: its map texture, its hint icon, and the three flags
	/// that ConstructView sets.
	/// </summary>
	[System.Serializable]
	public class RoomStateType
	{
		public bool isActive;
		public bool isAction;
		public bool isCurrent;
		
		public GUITexture target;
		public GUITexture hint;
		
		public RoomStateType(bool active, bool action, bool current)
		{
			isActive = active;
			isAction = action;
			isCurrent = current;
		}
		
		/// <summary>
		/// Each access loads by the target object's name from the Active, Action or Current folder
		/// under Map in Resources; nothing is cached.
		/// </summary>
		public Texture active
		{
			get
			{
				return Resources.Load("Map/Active/" + target.gameObject.name, typeof(Texture)) as Texture;
			}
		}
		
		public Texture action
		{
			get
			{
				return Resources.Load("Map/Action/" + target.gameObject.name, typeof(Texture)) as Texture;
			}
		}
		
		public Texture current
		{
			get
			{
				return Resources.Load("Map/Current/" + target.gameObject.name, typeof(Texture)) as Texture;
			}
		}
	}
}
