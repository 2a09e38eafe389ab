// Stand-in for the Flurry analytics SDK (FlurryAgent): no analytics service is reached; each call is logged.
using UnityEngine;

public class FlurryAgent
{
	static FlurryAgent instance;
	bool logEnabled;

	public static FlurryAgent Instance { get { return instance ?? (instance = new FlurryAgent()); } }

	/// <summary>
	/// A fixed text; the real SDK's getAgentVersion gives its own version.
	/// </summary>
	public string getAgentVersion() { return "stand-in"; }

	public void setLogEnabled(bool enabled) { logEnabled = enabled; }

	public void onStartSession() { Log("session started"); }

	public void onEndSession() { Log("session ended"); }

	public void logEvent(string eventName) { Log("event " + eventName); }

	void Log(string text) { if (logEnabled) Debug.Log("Flurry: " + text); }
}
