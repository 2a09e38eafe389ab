/*
 * Shows one frame of an array at a time and jumps to a randomly chosen later frame after a random
 * delay. Run, which Start calls only when autoStart is set, begins the cycle, and Update then
 * counts the delay down and calls CalculateNextStep whenever it runs out.
 */
using UnityEngine;

public class VoronaAnimation : MonoBehaviour {
	
	public GameObject[] frames;
	public bool autoStart = false;
	
	public float minShowTime = 0.1f;
	public float maxShowTime = 3f;
	
	public int minLeafCount = 1;
	public int maxLeafCount = 10;
	
	private int _count;
	private int _currentIndex;
	
	private float _waitTime;
	
	private bool _isRunning = false;
	
	private void Start() {
		_count = frames.Length;
		
		if (autoStart) {
			Run();
		}
	}
	
	private void Run() {
		_currentIndex = 0;
		CalculateNextStep();
		
		_isRunning = true;
	}
	
	private void CalculateNextStep() {
		// The frame being left is hidden first, so at most one frame this script switched on stays
		// active; Run hides frame 0 before showing the first chosen frame.
		frames[_currentIndex].SetActive(false);
		
		_waitTime = Random.Range(minShowTime, maxShowTime);
		
		// The integer Random.Range excludes its upper bound, so the defaults give a step of 1 to
		// 9, which wraps modulo the frame count. Example: with 5 frames, index 3 and a step of 4,
		// the sum 7 becomes 7 % 5 = 2.
		_currentIndex += Random.Range(minLeafCount, maxLeafCount);
		_currentIndex = _currentIndex % _count;
		
		frames[_currentIndex].SetActive(true);
	}
	
	private void Update() {
		if (_isRunning) {
			_waitTime -= Time.deltaTime;
			if (_waitTime <= 0) {
				CalculateNextStep();
			}
		}
	}
}
