using UnityEngine;

/// <summary>
/// Game-wide settings: version and purchase state, volumes, and the factors that fit the 1024x768 layout to the screen.
/// </summary>
public static class Globals
{
	public const string android_sku = "com.dalvetra.sacraterra";

	/// <summary>Open the unlock window when the main menu shows.</summary>
	public static bool openNagScreen = false;

	private const float layoutWidth = 1024f;
	private const float layoutHeight = 768f;

	/// <summary>This build is the free version: the full game is had only by purchase.</summary>
	public static bool IsFullVersion()
	{
		return false;
	}

	public static bool IsPurchased()
	{
		// Any nonzero value counts as bought; an unset key reads 0.
		return PlayerPrefs.GetInt("donePurchase", 0) != 0;
	}

	public static float GetMusicVolume()
	{
		// An unset volume reads as full, 1.
		return PlayerPrefs.GetFloat("musicVolume", 1f);
	}

	public static void SetMusicVolume(float volume)
	{
		PlayerPrefs.SetFloat("musicVolume", volume);
	}

	public static float GetSoundVolume()
	{
		return PlayerPrefs.GetFloat("soundVolume", 1f);
	}

	public static void SetSoundVolume(float volume)
	{
		PlayerPrefs.SetFloat("soundVolume", volume);
	}

	public static float ResizeUIFactorHor
	{
		// A 2048 wide screen gives 2.
		get { return Screen.width / layoutWidth; }
	}

	public static float ResizeUIFactorVert
	{
		get { return Screen.height / layoutHeight; }
	}

	public static bool IsResize
	{
		// Compares exactly; any other resolution counts as resized.
		get { return Screen.width != layoutWidth || Screen.height != layoutHeight; }
	}

	/// <summary>Scene units stay those of the 1024 wide layout: the scene keeps its height and scales with the aspect.</summary>
	public static float ResizeFactorSceneHor
	{
		// At 1280x800: 1.25 / 1.0417 = 1.2.
		get { return ResizeUIFactorHor / ResizeUIFactorVert; }
	}

	public static float ResizeScenePosToScreenCoordHor
	{
		// Converts screen pixels back to layout units; 2048 wide gives 0.5.
		get { return 1f / ResizeUIFactorHor; }
	}

	public static float ResizeScenePosToScreenCoordVert
	{
		get { return 1f / ResizeUIFactorVert; }
	}

	public static Vector2 TouchToScreenPosVec2
	{
		// Always zero.
		get { return Vector2.zero; }
	}

	public static Vector2 ResizeUI(Vector2 pos)
	{
		return new Vector2(pos.x * ResizeUIFactorHor, pos.y * ResizeUIFactorVert);
	}

	public static Rect ResizeUI(Rect rect)
	{
		return new Rect(rect.x * ResizeUIFactorHor, rect.y * ResizeUIFactorVert, rect.width * ResizeUIFactorHor, rect.height * ResizeUIFactorVert);
	}
}
