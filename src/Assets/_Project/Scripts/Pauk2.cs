/*
 * Hooks steps 3 and 4 of pauk's step animation to switch the SpriteSheet off and on. The animation
 * is then started one frame after Start.
 */
using UnityEngine;
using System.Collections;

public class Pauk2 : MonoBehaviour {

	public RotateMoveStepByStep pauk;
	public SpriteSheet animComponent;

	private IEnumerator Start()
	{
		pauk.SetStepCallBack(3, AnimPaukVnezu);
		pauk.SetStepCallBack(4, AnimPaukPodnimaetsiya);
		yield return null;
		pauk.StartCalculate();
	}
	
	private void AnimPaukVnezu()
	{
		animComponent.enabled = false;
	}
	
	private void AnimPaukPodnimaetsiya()
	{
		animComponent.enabled = true;
	}
	
}
