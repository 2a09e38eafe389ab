using UnityEngine;

/// <summary>
/// Asks the player to rate the game once they have played a while. Lives through all scenes.
/// While its rate window shows, the game's own clicks wait (isShowing); while Pause is set, play time is not counted.
/// </summary>
public class RateController : MonoBehaviour
{
	public static RateController Instance;

	public static bool IsInstancePresent
	{
		get { return Instance != null; }
	}

	/// <summary>Play time in seconds before the rate window shows.</summary>
	public float showAfterTime = 900f;

	[HideInInspector]
	public bool Pause = false;

	private float playTime = 0f;
	private bool rated = false;
	private RateNow rateNow;

	public bool isShowing
	{
		get { return rateNow != null && rateNow.IsShow; }
	}

	private void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		StateList state = GSManager.Instance.GetRateControllerState();
		if (state != null)
		{
			state.TryGetBoolValue("rated", out rated);
		}
	}

	private void Update()
	{
		if (Pause || rated || rateNow != null || GSManager.Instance.CurrentPlayerName == string.Empty)
			return;
		playTime += Time.deltaTime;
		if (playTime < showAfterTime)
			return;
		playTime = 0f;
		GameObject obj = Instantiate(Resources.Load("Prefabs/RateNow"), Vector3.zero, Quaternion.identity) as GameObject;
		if (obj == null)
			return;
		rateNow = obj.GetComponent<RateNow>();
		rateNow.ShowFade();
	}

	public void SetRatedState()
	{
		rated = true;
		StateList state = new StateList();
		state.Add("rated", rated);
		GSManager.Instance.SetRateControllerState(state);
	}
}
