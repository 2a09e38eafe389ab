using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Penalty for clicking around at random in a hidden object scene: clicksForShtraf missed clicks within
/// clicksPeriod seconds block clicking for shtrafTime seconds.
/// </summary>
public class Shtraf : CalculatePercent
{
	public static Shtraf Instance;

	public int clicksForShtraf = 5;
	public float clicksPeriod = 3;
	public float shtrafTime = 5;

	List<float> _clickTimes = new List<float> ();

	public bool IsInShtraf {
		get { return isRunning; }
	}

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

	/// <summary>
	/// A click that found nothing.
	/// </summary>
	public void Click ()
	{
		if (IsInShtraf) {
			return;
		}
		_clickTimes.Add (Time.time);
		_clickTimes.RemoveAll (t => Time.time - t > clicksPeriod);
		if (_clickTimes.Count >= clicksForShtraf) {
			_clickTimes.Clear ();
			time = shtrafTime;
			StartCalculate ();
		}
	}

	/// <summary>
	/// The last click began a drag of the camera: it was no miss.
	/// </summary>
	public void DragClicked ()
	{
		if (_clickTimes.Count > 0) {
			_clickTimes.RemoveAt (_clickTimes.Count - 1);
		}
	}

	protected override void Update ()
	{
		base.Update ();
		if (isRunning && currentPercent >= 1) {
			StopCalculate ();
		}
	}
}
