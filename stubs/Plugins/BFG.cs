// Stand-in for the Big Fish Games SDK's analytics calls (BFG): no service is reached; each call is logged.
using UnityEngine;

public static class BFG
{
	static void Log(string what) { Debug.Log("BFG: " + what); }

	public static void logMainMenuShown() { Log("main menu shown"); }
	public static void logMainMenuRateMenu() { Log("rate menu shown"); }
	public static void logRateMainMenuCanceled() { Log("rate menu canceled"); }
	public static void logPurchaseMainMenuShown() { Log("purchase shown"); }
	public static void logOptionsShown() { Log("options shown"); }
	public static void logGameCompleted() { Log("game completed"); }
	public static void logHOGStart(string id) { Log("HOG " + id + " start"); }
	public static void logHOGFinished(string id) { Log("HOG " + id + " finished"); }
	public static void logMiniGameStart(string id) { Log("mini-game " + id + " start"); }
	public static void logMiniGameFinished(string id) { Log("mini-game " + id + " finished"); }
	public static void logMiniGameSkipped(string id) { Log("mini-game " + id + " skipped"); }
}
