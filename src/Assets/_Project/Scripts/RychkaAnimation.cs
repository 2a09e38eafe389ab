using UnityEngine;

public class RychkaAnimation : MonoBehaviour {

	public delegate void CallBackMethod();
	/// <summary>
	/// Angle value
	/// </summary>
	public float angle = 90;
	/// <summary>
	/// Time value
	/// </summary>
	public float time = 1f;
	
	public Transform target;
	
	private LinerRotate _linerRotate = null;
	
	/// <summary>
	/// callback
	/// </summary>
	public CallBackMethod callBack;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void StartAnimate()
	{
		_linerRotate = GetComponent<LinerRotate>();
		if (_linerRotate == null)
		{
			_linerRotate = gameObject.AddComponent<LinerRotate>();
		}
		_linerRotate.angle = angle;
		// Down and back each take half, so a full swing lasts time. E.g. 1 s gives 0.5 s each way.
		_linerRotate.time = time / 2f;
		_linerRotate.target = target;
		_linerRotate.callBack = CallAfterDown;
		_linerRotate.StartCalculate();
	}
	
	/// <summary>
	/// Calls just after rotate ended
	/// </summary>
	private void CallAfterDown()
	{
		// Negating the angle reverses the same rotation back to the start.
		_linerRotate.angle *= -1f;
		_linerRotate.callBack = CallAfterUp;
		_linerRotate.StartCalculate();
	}
	
	/// <summary>
	/// Call when full circle
	/// </summary>
	private void CallAfterUp()
	{
		// The helper component is removed at the end of each cycle; callBack runs after the
		// removal.
		Destroy(_linerRotate);
		if (callBack != null)
		{
			callBack();
		}
	}
}
