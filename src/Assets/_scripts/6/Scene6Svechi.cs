/*
 * Reveals the svechi entries one after another. StartAnimate hides every svecha and otblesk and
 * arms the timer. Update then turns on the next pair once at least interval seconds have passed
 * since the previous one, and disables this component after the last pair.
 */
using UnityEngine;

public class Scene6Svechi : MonoBehaviour 
{
	[System.Serializable]
	public class SvechOtblesk
	{
		public GameObject svecha;
		public GameObject otblesk;
	}
	
	public SvechOtblesk[] svechi;
	public float interval = 0.1f;
	
	private bool _isRunning = false;
	private float _currentTime;
	private int _currentIndex;
	private int count;
	
	
	private void Awake()
	{
		gameObject.SetActive(true);
	}
	
	public void StartAnimate()
	{
		foreach( SvechOtblesk item in svechi )
		{
			item.otblesk.SetActive( false );
			item.svecha.SetActive( false );
		}
		
		gameObject.SetActive( true );
		count = svechi.Length;
		_currentIndex = 0;
		_currentTime = Time.deltaTime;
		_isRunning = true;
	}
	
	private void Update () 
	{
		if ( _isRunning && Time.time >= _currentTime + interval ) 
		{
			// This has the same effect as assigning Time.time, so the next pair waits a full
			// interval from this frame.
			_currentTime += Time.time - _currentTime;
			svechi[ _currentIndex ].svecha.SetActive( true );
			svechi[ _currentIndex ].otblesk.SetActive( true );
			++_currentIndex;
			if ( _currentIndex >= count )
			{
				_isRunning = false;
				enabled = false;
			}
		}
	}
}
