/*
 * Animates a grid atlas by moving the main texture's offset to one cell at a time, cycling all
 * cells at _fps, and disables itself when there is no renderer.
 */
using UnityEngine;

public class SpriteSheet : MonoBehaviour {

	public int _uvTieX = 1;
	public int _uvTieY = 1;
	public int _fps = 10;
	private int _lastIndex = -1;
	private Vector2 _size;
	private Renderer _myRenderer;

	// Use this for initialization
	void Start () {
		
		_size = new Vector2(1.0f / _uvTieX, 1.0f / _uvTieY);

		_myRenderer = renderer;

		if (_myRenderer  == null) {
			enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {

		int index = (int)(Time.timeSinceLevelLoad * _fps) % (_uvTieX * _uvTieY);

		if (index != _lastIndex) {

			int u = index % _uvTieX;
			int v = index / _uvTieX;
			// Rows count from the top because texture V starts at the bottom; in a 4 by 2 grid,
			// index 5 gives u 1, v 1 and offset (0.25, 0).
			Vector2 point = new Vector2(u * _size.x, 1.0f - _size.y - v * _size.y);
			_myRenderer.material.SetTextureOffset("_MainTex", point);
			_myRenderer.material.SetTextureScale ("_MainTex", _size);
			_lastIndex = index;
	    }
	}
}
