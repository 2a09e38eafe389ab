/*
 * A persistent singleton overlay that fades a GUITexture in before loading another level and fades
 * it out in the new level. The CalculatePercent base supplies time, isRunning and currentPercent,
 * and fadeToBlack and fadeFromBlack choose the direction. isInBlack records that the last load
 * finished covered, so the expected order is SwitchToScene, then HideBlack in the next level. An
 * optional zoom moves the main camera while the fade runs.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class SceneFaderBlack : CalculatePercent 
{
	private static SceneFaderBlack instance = null;
	
	public static SceneFaderBlack Instance
	{
		get{return instance;}
	}
	
	[HideInInspector]
	public Vector3 zoomDir = new Vector3(0.0f, 0.0f, 0.0f);

	private Camera zoomCamera;
	private float zoomSizeSpeed;
	private bool isZoomActive = false;
	
	public float fadeFromBlackTime = 1.0f;
	public float fadeToBlackTime = 1.0f;
	
	private string switchSceneName = string.Empty;
	
	private bool fadeToBlack = false;
	private bool fadeFromBlack = false;
	
	private GUITexture texture;
	
	public delegate void CallBackMethod();
	public CallBackMethod callBack = null;
	
	private bool isInBlack = false;

	public void Awake()
	{
		// Copies created when a level with this object loads destroy themselves, so one instance
		// survives across loads.
		if(instance != null && instance != this)
		{
			Destroy(gameObject);
			
			return;
		}
		else
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		
		texture = guiTexture;
		
		guiTexture.enabled = false;
		
		// Sized to the screen once, at Awake.
		guiTexture.pixelInset = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
		
		isInBlack = false;
	}
	
	protected override void Update()
	{
		base.Update();
		
		if(isRunning)
		{
			// At 100%, a fade-in loads the queued level and stays covered; a fade-out disables the
			// texture and then runs the callback.
			if(currentPercent >= 1.0f)
			{
				if(fadeToBlack == true)
				{
					fadeToBlack = false;
					
					isZoomActive = false;
					
					StopCalculate();
					
					isInBlack = true;
					
					Application.LoadLevel(switchSceneName);
					
					System.GC.Collect(0);
				}
				else if(fadeFromBlack == true)
				{
					guiTexture.enabled = false;
					
					fadeFromBlack = false;
					
					StopCalculate();
					
					isInBlack = false;
					
					if(callBack != null)
					{
						callBack.Invoke();
					}
				}
			}
			else if(fadeToBlack == true)
			{
				// Alpha ramps from 0 to 0.5, for example 0.2 at 40%. The fade-out below runs from
				// 0.5 back to 0.
				texture.color = new Color(1.0f, 1.0f, 1.0f, currentPercent * 0.5f);
				
				if(isZoomActive)
				{
					// The orthographic size shrinks and the camera pans by zoomDir, both scaled
					// per second.
					zoomCamera.orthographicSize -= zoomSizeSpeed * Time.deltaTime;
					zoomCamera.transform.position += zoomDir * Time.deltaTime;
				}
			}
			else
			{
				texture.color = new Color(1.0f, 1.0f, 1.0f, 0.5f - currentPercent * 0.5f);
			}
		}
	}

	public void SwitchToScene(string sceneName)
	{
		UIBaseElement.SetGUITextureAlpha(texture, 0.0f);
		
		guiTexture.enabled = true;
		
		switchSceneName = sceneName;
		
		time = fadeToBlackTime;
		fadeToBlack = true;
		
		StartCalculate();
	}
	
	public void SwitchToScene(string SceneName, float zoomSpeed, Vector2 dir)
	{
		zoomSizeSpeed = zoomSpeed;
		zoomCamera = Camera.main;
		
		isZoomActive = true;
		
		zoomDir = new Vector3(dir.x, dir.y, 0.0f);
		
		SwitchToScene(SceneName);
	}
	
	public void HideBlack(CallBackMethod callBack)
	{
		// When not covered there is nothing to fade, so the callback runs immediately.
		if(!isInBlack)
		{
			if(callBack != null)
			{
				callBack.Invoke();
			}
			
			return;
		}
		
		guiTexture.enabled = true;
		
		this.callBack = callBack;
		
		time = fadeFromBlackTime;
		fadeFromBlack = true;
		
		StartCalculate();
	}
	
	/// <summary>
	/// Drops the cover instantly, without a fade or callback.
	/// </summary>
	public void SetHideState()
	{
		guiTexture.enabled = false;
		
		texture.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		isInBlack = false;
	}
}
