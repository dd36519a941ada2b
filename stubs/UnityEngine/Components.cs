// Stand-in for the Unity engine: the components and assets that the scripts read and set. They
// draw nothing and play no sound; they keep the state that the scripts read back.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A named blank placeholder.</summary>
	public class Sprite : Object { }
	/// <summary>A named blank placeholder.</summary>
	public class Texture : Object { }
	/// <summary>A named blank placeholder.</summary>
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		internal Material Copy() { return (Material)MemberwiseClone(); }
	}

	public class Renderer : Behaviour
	{
		Material shared;
		public Material material
		{
			get { if (shared == null) shared = new Material(); return shared; }
			set { shared = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class LineRenderer : Renderer
	{
		readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { Vector3 p; positions.TryGetValue(index, out p); return p; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool mute;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float startLifetime = 1;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType(typeof(Camera)))
					if (c.enabled && c.tag == "MainCamera") return c;
				return null;
			}
		}
	}
}
