/*
 * Manages scene 37 by loading and saving its flags through GSManager, showing or hiding the disk,
 * cup, sword and demon from those flags, and routing clicks to two close-up windows. While
 * isRolikProigrovan is unset, Start plays an intro video and blocks clicks until it ends;
 * otherwise the scene just fades in. The cup is placed inside Scene37WindowKubok, which calls
 * SetKubokVstavlen. When that window finishes fading out, the manager plays the scene's own cup
 * animation and then refreshes the objects. The sword can be seen and taken only once the cup is
 * in place.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class Scene37Manager : BaseSceneManager
{	
	public GameObject disk;
	public GameObject diskCollider;
	private bool isDiskPresent = true;

	private bool isRolikProigrovan = false;

	/// <summary>
	/// Not saved; LoadSceneStates derives it on every load from whether scene 38 is open.
	/// </summary>
	private bool isDemonPresent = false;
	public GameObject demon;
	public GameObject demonHintCollider;
	public string[] demonHintsList;
	
	public Scene37WindowKubok windowKubok;
	/// <summary>
	/// Set only between placing the cup in the window and that window's closing fade, so the scene
	/// animation runs once. It is not saved.
	/// </summary>
	[HideInInspector]
	private bool isKubokVstavlen = false;
	public RotateMoveStepByStep kubok;
	public GameObject kubokCollider;
	[HideInInspector]
	public bool isKubokPresent = false;

	private bool isMechPresent = false;
	public GameObject mech;
	public GameObject mechCollider;
	
	public Scene37WindowListok windowListok;
	
	protected override void LoadSceneStates()
	{
		StateList sceneStateList = GSManager.Instance.GetSceneState(id);

		LoadSceneStatesForMorf(sceneStateList);

		// With no saved state every flag takes its starting value. With saved state each missing
		// key falls back to that same value on its own and logs its name.
		if(sceneStateList == null)
		{
			isDiskPresent = true;
			isKubokPresent = false;
			isMechPresent = true;
			isRolikProigrovan = false;
		}
		else
		{
			if(!sceneStateList.TryGetBoolValue("isDiskPresent", out isDiskPresent))
			{
				isDiskPresent = true;
				print("isDiskPresent state missing");
			}
			
			if(!sceneStateList.TryGetBoolValue("isKubokPresent", out isKubokPresent))
			{
				isKubokPresent = false;
				print("isKubokPresent state missing");
			}
			
			if(!sceneStateList.TryGetBoolValue("isMechPresent", out isMechPresent))
			{
				isMechPresent = true;
				print("isMechPresent state missing");
			}
			
			if(!sceneStateList.TryGetBoolValue("isRolikProigrovan", out isRolikProigrovan))
			{
				isRolikProigrovan = false;
				print("isRolikProigrovan state missing");
			}
		}

		// Because this is recomputed on each load, the demon is gone on the first load after scene
		// 38 becomes open.
		isDemonPresent = !GSManager.Instance.GetScene38IsOpen();
	}

	protected override void Start()
	{
		base.Start ();
		UpdateSceneObjectStates ();

		if(!isRolikProigrovan)
		{
			PlayVideoAndroid();
		}
		else
		{
			SceneHideBlack();
		}
	}
	
	private void PlayVideoAndroid()
	{		
		// этот журнал atheus'a открываем тут, потому что интересное совпадение
		// что нам нужно проиграть видосик на этой сцене
		hudManager.AddJournalPage(new int[] {63, 64}, true /*putted*/);

		// The flag is saved before playback starts, so leaving the scene mid-video does not replay
		// the video.
		isRolikProigrovan = true;
		
		SaveSceneStates();
		
		StopAudioSoundManager();
		
		isCustomOperation = true;
		AllowClick.allowClick = false;
		
		bool resultOfPlay = VideoPlayer.PlayVideo("demon_gardynja_start.mp4");
		// If the player fails to start, the finish runs at once; otherwise it runs after
		// Constants.VIDEO_TIME_FOR_BLACK seconds. The finish restores the audio and clicks that
		// were blocked above.
		if(resultOfPlay)
		{
			Invoke("PrepareAndroidVideoPlayBackFinish", Constants.VIDEO_TIME_FOR_BLACK);
		}
		else
		{
			PrepareAndroidVideoPlayBackFinish();
		}
	}
	
	private void PrepareAndroidVideoPlayBackFinish()
	{
		AndroidVideoPlayBackFinish(string.Empty);
	}
	
	public override void AndroidVideoPlayBackFinish(string videoFileName)
	{
		SceneFaderBlack.Instance.SetHideState();
		AfterSceneFadeBlack();
		
		PlayAudioSoundManager();
		
		isCustomOperation = false;
		AllowClick.allowClick = true;
	}
	
	protected override void SaveSceneStates()
	{
		StateList sceneStateList = new StateList();
		
		sceneStateList.Add("isMorfTaken", isMorfTaken);
		sceneStateList.Add("isMorfVisible", isMorfVisible);
		
		sceneStateList.Add("isDiskPresent", isDiskPresent);
		sceneStateList.Add("isKubokPresent", isKubokPresent);
		sceneStateList.Add("isMechPresent", isMechPresent);
		sceneStateList.Add("isRolikProigrovan", isRolikProigrovan);
		
		GSManager.Instance.SetSceneState(id, sceneStateList);
	}
	
	public override void UpdateSceneObjectStates()
	{
		base.UpdateSceneObjectStates();
		
		if(isDiskPresent)
		{
			disk.SetActive(true);
			diskCollider.SetActive(true);
		}
		else
		{
			disk.SetActive(false);
			diskCollider.SetActive(false);
		}
		
		if(isKubokPresent)
		{
			kubokCollider.SetActive(false);
			kubok.gameObject.SetActive(true);
			
			// The sword depends on the cup: even with isMechPresent true it stays hidden until
			// isKubokPresent is set.
			if(isMechPresent)
			{
				mech.SetActive(true);
				mechCollider.SetActive(true);
			}
			else
			{
				mech.SetActive(false);
				mechCollider.SetActive(false);
			}
		}
		else
		{
			kubokCollider.SetActive(true);
			kubok.gameObject.SetActive(false);
			mech.SetActive(false);
			mechCollider.SetActive(false);
		}
		
		if(isDemonPresent)
		{
			demon.SetActive(true);
			demonHintCollider.SetActive(true);
		}
		else
		{
			demon.SetActive(false);
			demonHintCollider.SetActive(false);
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy ();
		
		SaveSceneStates();
	}
	
	public override bool IsAllowOperation()
	{
		if(!base.IsAllowOperation())
		{
			return false;
		}
		
		if(windowListok.isInProcess)
		{
			return false;
		}
		
		if(windowKubok.isInProcess)
		{
			return false;
		}
		
		return true;
	}

	protected override bool IsThereOpenedWindows()
	{
		if(windowListok.isShow)
		{
			return true;
		}
		if(windowKubok.isShow)
		{
			return true;
		}
		return false;
	}
	
	public override bool CloseOpenedWindows()
	{		
		// Closes at most one window per call, the note window first, and reports whether it closed
		// one so click handlers can stop there.
		if(windowListok.isShow)
		{
			HideListokWindow();
			return true;
		}
		if(windowKubok.isShow)
		{
			HideKubokWindow();
			return true;
		}
		return false;
	}

	public override void ClickBackButton()
	{
		if(!IsAllowOperation())
		{
			return;
		}
		
		SwitchToScene("ww30");
	}
	
	public override void ClickBackground()
	{
		base.ClickBackground();
	}

	public void ClickDisk()
	{
		isDiskPresent = false;
		SaveSceneStates();

		hudManager.AddPredmet("P_B38Plastinka", "obj37_plastinka");

		UpdateSceneObjectStates ();
	}

	public void ClickDemon()
	{
		// Random.Range with int bounds excludes the upper bound, so with three hints the index is
		// 0, 1 or 2.
		int randomInt = Random.Range(0, demonHintsList.Length);
		ShowHintCloseWindow(demonHintsList[randomInt], null);
	}

	public void ClickKubokWindow()
	{
		if(!IsAllowOperation())
		{
			return;
		}
		
		// A click while a window is open only closes that window; a second click is needed to open
		// this one.
		if(CloseOpenedWindows())
		{
			return;
		}
		
		windowKubok.callBackAfterFadeAnimated = AfterKubokWindowFade;
		
		windowKubok.ShowWindow();
	}
	
	private void HideKubokWindow()
	{
		if(!IsAllowOperation())
		{
			return;
		}
		
		windowKubok.HideWindow();
	}

	public void ClickMech()
	{
		isMechPresent = false;
		SaveSceneStates();

		hudManager.AddPredmet("P_B33Mech", "obj37_mech");

		UpdateSceneObjectStates ();
	}

	public void SetKubokVstavlen()
	{
		// isKubokPresent is saved at once, while isKubokVstavlen stays in memory to trigger the
		// animation after the window fades out.
		isKubokPresent = true;
		isKubokVstavlen = true;
		SaveSceneStates();
	}
	
	private void AfterKubokWindowFade(bool isFaceStartToEnd)
	{
		// Only the closing fade (false) matters, the same direction after which the window
		// deactivates its target.
		if(!isFaceStartToEnd)
		{
			if(isKubokVstavlen)
			{
				isKubokVstavlen = false;
				StartKubokAnim();
			}
		}
	}
	
	private void StartKubokAnim()
	{
		kubokCollider.SetActive(false);
		Helper.SetActiveRecursively(kubok.gameObject, true);
		
		kubok.callBack = AfterKubokAnim;
		kubok.StartCalculate();
		
		// Stays true until AfterKubokAnim clears it and refreshes the scene objects.
		isCustomOperation = true;
	}

	private void AfterKubokAnim()
	{
		isCustomOperation = false;
		
		UpdateSceneObjectStates ();
	}
	
	public void ClickListokWindow()
	{
		if(!IsAllowOperation())
		{
			return;
		}
		
		if(CloseOpenedWindows())
		{
			return;
		}
		
		windowListok.ShowWindow();
	}
	
	private void HideListokWindow()
	{		
		if(!IsAllowOperation())
		{
			return;
		}
		
		windowListok.HideWindow();
	}
}
