/// <summary>
/// Global switch: while false, ClickOnGUI and ClickForward ignore clicks (a scene clears it during its video).
/// </summary>
public static class AllowClick
{
	/// <summary>
	/// Starts true. Whoever clears it must set it back, or clicks stay ignored.
	/// </summary>
	public static bool allowClick = true;
}
