// Stand-in for the native "more games" / newsletter plug-in (DalvetraPlagins): the native page is not shown; the
// call is logged.
using UnityEngine;

public static class DalvetraPlagins
{
	public static void ShowMoreGames() { Debug.Log("DalvetraPlagins: more games"); }

	public static void ShowNewsLetters() { Debug.Log("DalvetraPlagins: newsletters"); }
}
