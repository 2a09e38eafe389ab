using UnityEngine;

public static class SetValueRecursively
{
	/// <summary>
	/// Sets the alpha of what the object and its children show (renderers, GUITextures, GUITexts);
	/// with includeInactive also of inactive ones (e.g. before the object is activated).
	/// </summary>
	public static void SetAlpha (this Transform tr, float alpha, bool includeInactive = false)
	{
		foreach (Renderer r in tr.GetComponentsInChildren<Renderer> (includeInactive)) {
			SetAlpha (r.material, alpha);
		}
		foreach (GUITexture t in tr.GetComponentsInChildren<GUITexture> (includeInactive)) {
			UIBaseElement.SetGUITextureAlpha (t, alpha);
		}
		foreach (GUIText text in tr.GetComponentsInChildren<GUIText> (includeInactive)) {
			UIBaseElement.SetGUITextAlpha (text, alpha);
		}
	}
	
	public static void SetAlpha (Material mat, float alpha)
	{
		Color c = mat.color;
		c.a = alpha;
		mat.color = c;
	}
}
