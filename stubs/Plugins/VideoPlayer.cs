// Stand-in for the native full-screen video player plug-in (VideoPlayer): there is no screen to play on, so the
// video is done at once; it answers true (played), after which the scene goes on with its own finish callback.
using UnityEngine;

public static class VideoPlayer
{
	public static bool PlayVideo(string fileName)
	{
		Debug.Log("VideoPlayer: " + fileName);
		return true;
	}
}
