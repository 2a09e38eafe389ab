public static class Constants
{
	/// <summary>
	/// Seconds of black screen after a video played on the device, before the scene goes on.
	/// </summary>
	public const float VIDEO_TIME_FOR_BLACK = 1f;
}
