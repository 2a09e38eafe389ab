using UnityEngine;

/// <summary>
/// Plays sounds that outlive the object that starts them, at the player's sound volume.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	void Awake ()
	{
		Instance = this;
	}

	void OnDestroy ()
	{
		if (Instance == this) {
			Instance = null;
		}
	}

	public void PlayOneShot (AudioClip clip)
	{
		audio.PlayOneShot (clip, Globals.GetSoundVolume ());
	}
}
