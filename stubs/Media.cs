/*
 * Stand-in for the engine's sound, pictures, animation, effects and immediate-mode GUI, and for the
 * UI package's Text and Image: they hold their state and draw or play nothing. Sounds played and
 * animations started are each one line in the log.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip (string name) { this.name = name; }
	}

	public static class AudioListener { public static float volume = 1; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public float volume = 1;
		public bool loop;
		bool playing;

		/// <summary>
		/// No clip ever ends, so isPlaying stays true until Stop even when loop is false, unlike
		/// Unity, where a clip that is not looping stops at its end.
		/// </summary>
		public bool isPlaying { get { return playing && isActiveAndEnabled; } }

		public void Play ()
		{
			if (!isActiveAndEnabled) return;
			playing = true;
			Engine.Log("[sound] " + (clip ? clip.name : "(no clip)") + " on " + name);
		}
		public void Stop ()
		{
			if (playing) Engine.Log("[sound stop] " + name);
			playing = false;
		}
		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
			Engine.Log("[sound] " + (clip ? clip.name : "(no clip)") + " once on " + name);
		}
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1); }
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume)
		{
			Engine.Log("[sound] " + (clip ? clip.name : "(no clip)") + " at " + position);
		}
	}

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class Animation : Behaviour
	{
		/// <summary>The clip last started, empty once stopped.</summary>
		public string playing = string.Empty;
		public bool Play (string animation) { return Play(animation, PlayMode.StopSameLayer); }
		/// <summary>
		/// Always sets playing and returns true, even for a name with no clip, unlike Unity, which
		/// returns false when the animation can't be played.
		/// </summary>
		public bool Play (string animation, PlayMode mode)
		{
			playing = animation;
			Engine.Log("[animation] " + animation + " on " + name);
			return true;
		}
		public void Stop () { playing = string.Empty; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height) { name = "Texture2D " + width + "x" + height; }
	}

	public class Sprite : Object
	{
		public Sprite (string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Material (string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material("Default-Material");
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class GUIStyleState { public Color textColor = Color.black; }

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object { }

	public static class GUI
	{
		public static Color color = Color.white;
		public static GUISkin skin;

		/// <summary>What OnGUI drew this frame: the rect and the tint of each texture.</summary>
		public static readonly List<KeyValuePair<Rect, Color>> drawn = new List<KeyValuePair<Rect, Color>>();

		internal static void BeginFrame () { drawn.Clear(); }
		public static void DrawTexture (Rect position, Texture image) { drawn.Add(new KeyValuePair<Rect, Color>(position, color)); }
		public static void Box (Rect position, string text) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Color color = Color.black;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
	}
}
