/*
 * When the object is clicked and sceneManager allows it, this plays the object's own sound, then
 * stops and restarts the door's rope animation.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scene0Aptechka : MonoBehaviour {

	public Scene0Manager sceneManager;
	public RopePhysic apterchkaDoor;
	
	void OnMouseDown()
	{
		if (!sceneManager.IsAllowOperation()) return;
		audio.Play();
		apterchkaDoor.StopAnimate();
		apterchkaDoor.StartAnimate();
	}
}
