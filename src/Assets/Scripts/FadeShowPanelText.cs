/*
 * Fades in the material of the GUIText on the same object over two seconds, keeping it fully
 * transparent for the first half, and then removes itself; FinishFadeShow jumps straight to full
 * opacity.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class FadeShowPanelText : CalculatePercent {

	private Material mat;

	void Awake() {
		mat = guiText.material;
	}

	public void StartFadeShow() {
		time = 2f;
		StartCalculate();
	}

	public void FinishFadeShow() {
		Color c = mat.color;
		mat.color = new Color(c.r, c.g, c.b, 1f);
		Destroy(this);
	}

	protected override void Update () {
		base.Update();
		float alpha = currentPercent < 0.5f ? 0f : (currentPercent - 0.5f) / 0.5f;
		Color c = mat.color;
		mat.color = new Color(c.r, c.g, c.b, alpha);
		if(currentPercent == 1f) {
			mat.color = new Color(c.r, c.g, c.b, 1f);
			Destroy(this);
		}
	}
}
