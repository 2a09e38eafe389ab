using UnityEngine;

public class Angel : MonoBehaviour
{
	public delegate void CallBackMethod ();
	
	public CallBackMethod callBack;
	public RotateMoveStepByStep glow;
	
	// Use this for initialization
	void Start ()
	{
		// When the glow finishes, callBack runs and then this whole object is destroyed.
		glow.callBack = new RotateMoveStepByStep.CallBackMethod (AfterGlow);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void AfterGlow ()
	{
		if (callBack != null) {
			callBack ();
		}
		Destroy (gameObject);
	}
}
