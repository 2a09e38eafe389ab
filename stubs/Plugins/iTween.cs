// Stand-in for the iTween tweening library (iTween): MoveTo and FadeTo add a tween to the object that moves it, or
// fades it with its children, linearly to the value over the time given, one step a frame, then removes itself.
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool isMove;
	Vector3 fromPosition, toPosition;
	float fromAlpha, toAlpha;
	float duration, elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.isMove = true;
		tween.fromPosition = target.transform.position;
		tween.toPosition = position;
		tween.duration = time;
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		Renderer renderer = target.GetComponentInChildren<Renderer>();
		tween.fromAlpha = renderer ? renderer.material.color.a : 1f;
		tween.toAlpha = alpha;
		tween.duration = time;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
		if (isMove) transform.position = Vector3.Lerp(fromPosition, toPosition, t);
		else
			foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
			{
				Color color = renderer.material.color;
				color.a = Mathf.Lerp(fromAlpha, toAlpha, t);
				renderer.material.color = color;
			}
		if (t >= 1f) Destroy(this);
	}
}
