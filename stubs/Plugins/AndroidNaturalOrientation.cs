// Stand-in for the device orientation plug-in (AndroidNaturalOrientation): this machine is taken for a tablet,
// so the game uses its plain (not AndroidPhone) prefabs.
public class AndroidNaturalOrientation
{
	static AndroidNaturalOrientation instance;

	public static AndroidNaturalOrientation Instance { get { return instance ?? (instance = new AndroidNaturalOrientation()); } }

	public bool IsPhone() { return false; }
}
