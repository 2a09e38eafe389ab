// Stand-in for the Unity engine (UnityEngine): the built-in components and assets that src/ uses. They keep the
// values they are given and show or play nothing (there is no renderer and no sound device here).
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 64, height = 64;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		// A blank placeholder: every pixel is opaque white.
		public Color GetPixel(int x, int y) { return Color.white; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		/// <summary>
		/// The propertyName is ignored and the main texture offset is always set, while Unity sets
		/// the offset of the texture that the name gives.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { mainTextureScale = scale; }
	}

	public class Font : Object { }

	public class TextAsset : Object
	{
		public string text = string.Empty;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		/// <summary>
		/// Nothing plays and isPlaying does not change, unlike Unity, which plays the clip once
		/// over what the source already plays.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	/// <summary>A 2D picture placed in screen pixels: transform.position in viewport units plus pixelInset.</summary>
	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		public Rect pixelInset;

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		/// <summary>
		/// The camera argument is ignored, and only the pixel rect from GetScreenRect is tested.
		/// </summary>
		public bool HitTest(Vector3 screenPosition, Camera camera) { return GetScreenRect().Contains(screenPosition); }
	}

	/// <summary>A line of screen text; its size is estimated from the number of characters.</summary>
	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public Font font;
		public Material material = new Material();
		public TextAnchor anchor;
		public float lineSpacing = 1f;
		public int fontSize = 16;
		public Vector2 pixelOffset;

		public Rect GetScreenRect(Camera camera = null)
		{
			Vector3 p = transform.position;
			string[] lines = (text ?? string.Empty).Split('\n');
			float width = lines.Max(l => l.Length) * fontSize * 0.5f;
			return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y, width, lines.Length * fontSize * lineSpacing);
		}
	}

	/// <summary>An orthographic camera looking along +z; the screen is Screen.width x Screen.height pixels.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				// With no enabled camera tagged MainCamera, this stub falls back to the first
				// enabled camera, while Unity gives null.
				return allCameras.FirstOrDefault(c => c.tag == "MainCamera") ?? allCameras.FirstOrDefault();
			}
		}

		public static Camera[] allCameras
		{
			get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray(); }
		}

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(d.x / UnitsPerPixel + Screen.width / 2f, d.y / UnitsPerPixel + Screen.height / 2f, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (s.x - Screen.width / 2f) * UnitsPerPixel, c.y + (s.y - Screen.height / 2f) * UnitsPerPixel, c.z + s.z);
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward) { screenPoint = s };
		}
	}
}
