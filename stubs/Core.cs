/*
 * Stand-in for the engine's application services: Application (scenes, platform, OpenURL, Quit),
 * AsyncOperation, PlayerPrefs (kept in a file the host names), Input (set by the host each frame),
 * Screen, Camera, Debug and their enums. Addresses opened and scenes loaded go to the log.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		/// <summary>
		/// Fixed at Android here and writable, unlike Unity, where platform is read-only and
		/// reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel (int index) { Engine.RequestLevel(index); }
		public static void LoadLevel (string name) { Engine.RequestLevel(Engine.SceneIndex(name)); }
		public static AsyncOperation LoadLevelAsync (string name)
		{
			int index = Engine.SceneIndex(name);
			if (index < 0) { Engine.Log("[error] no scene " + name + " in the build"); return null; }
			AsyncOperation op = new AsyncOperation { level = index };
			Engine.loads.Add(op);
			return op;
		}
		public static void OpenURL (string url) { Engine.Log("[url] " + url); }
		/// <summary>
		/// Only logs and sets quitRequested for the host, unlike a Unity player build, which shuts
		/// down.
		/// </summary>
		public static void Quit () { Engine.Log("[quit]"); Engine.quitRequested = true; }
	}

	/// <summary>A scene load that climbs to 1 over four frames, then switches the scene.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal int level;
		public float progress { get; private set; }
		public bool isDone { get { return progress >= 1; } }
		internal void Advance () { progress = Mathf.Min(1, progress + 0.25f); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		/// <summary>The file that keeps the values between runs; set by the host.</summary>
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null && loadedFrom == path) return values;
				values = new Dictionary<string, object>();
				loadedFrom = path;
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						string[] parts = line.Split(new[] { '\t' }, 3);
						if (parts.Length < 3) continue;
						if (parts[1] == "int") values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
						else values[parts[0]] = parts[2];
					}
				return values;
			}
		}

		public static int GetInt (string key) { return GetInt(key, 0); }
		public static int GetInt (string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
		}
		public static string GetString (string key) { return GetString(key, string.Empty); }
		public static string GetString (string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string s ? s : defaultValue;
		}
		public static void SetInt (string key, int value) { Values[key] = value; }
		public static void SetString (string key, string value) { Values[key] = value; }

		/// <summary>
		/// Values reach the file only through Save here, unlike Unity, which also writes them when
		/// the application quits.
		/// </summary>
		public static void Save ()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
				lines.Add(kv.Key + "\t" + (kv.Value is int ? "int" : "string") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			lines.Sort(StringComparer.Ordinal);
			File.WriteAllLines(path, lines);
		}

		/// <summary>The values as they stand, for the host's prefs command.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All ()
		{
			List<KeyValuePair<string, object>> all = new List<KeyValuePair<string, object>>(Values);
			all.Sort((a, b) => string.CompareOrdinal(a.Key, b.Key));
			return all;
		}
	}

	public enum KeyCode
	{
		None = 0, Escape = 27, C = 99, F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly bool[] mouseHeld = new bool[3];
		static readonly bool[] mouseDown = new bool[3];
		static readonly List<Touch> touches = new List<Touch>();
		static Vector3 pointer;
		/// <summary>On a phone the first finger acts as mouse button 0, at its position.</summary>
		static bool FingerIsMouse { get { return Application.platform == RuntimePlatform.Android && touches.Count > 0 && touches[0].phase != TouchPhase.Ended; } }
		public static Vector3 mousePosition { get { return FingerIsMouse ? (Vector3)touches[0].position : pointer; } }
		public static Vector3 acceleration;

		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains(key); }
		public static float GetAxis (string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
		public static bool GetMouseButton (int button) { return mouseHeld[button] || (button == 0 && FingerIsMouse); }
		public static bool GetMouseButtonDown (int button) { return mouseDown[button]; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index) { return touches[index]; }

		// What the host sets; each lasts as the engine's input does.
		public static void PressKey (KeyCode key) { keysDown.Add(key); }
		public static void SetAxis (string axisName, float value) { axes[axisName] = value; }
		public static void PressMouse (int button, Vector3 position)
		{
			mouseDown[button] = !mouseHeld[button];
			mouseHeld[button] = true;
			pointer = position;
		}
		public static void ReleaseMouse () { for (int i = 0; i < 3; i++) mouseHeld[i] = mouseDown[i] = false; }
		/// <summary>Another finger down, with the lowest free id, as on a phone.</summary>
		public static void PutFinger (Vector2 position)
		{
			int id = 0;
			while (touches.Exists(t => t.fingerId == id)) id++;
			touches.Add(new Touch { fingerId = id, position = position, phase = TouchPhase.Began });
		}
		/// <summary>Lifts the fingers at position, or every finger when it is null.</summary>
		public static void LiftFinger (Vector2? position = null)
		{
			for (int i = 0; i < touches.Count; i++)
				if (position == null || touches[i].position.Equals(position.Value))
					touches[i] = new Touch { fingerId = touches[i].fingerId, position = touches[i].position, phase = TouchPhase.Ended };
		}
		public static void Reset ()
		{
			keysDown.Clear();
			axes.Clear();
			touches.Clear();
			ReleaseMouse();
			acceleration = Vector3.zero;
			pointer = Vector3.zero;
		}

		internal static void EndFrame ()
		{
			keysDown.Clear();
			for (int i = 0; i < 3; i++) mouseDown[i] = false;
			touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touches.Count; i++)
				touches[i] = new Touch { fingerId = touches[i].fingerId, position = touches[i].position, phase = TouchPhase.Stationary };
		}
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280×720 here, unlike Unity, which reports the current screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		/// <summary>
		/// A plain field that changes nothing here, unlike Unity, where setting it controls whether
		/// the device screen dims.
		/// </summary>
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public class Camera : Behaviour
	{
		internal static readonly List<Camera> all = new List<Camera>();
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				foreach (Camera c in all)
					if (!c.destroyed && c.enabled && c.gameObject.tag == "MainCamera" && c.gameObject.activeInHierarchy) return c;
				return null;
			}
		}

		/// <summary>A screen point (pixels, z = distance ahead) as a world point, through this perspective camera.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			// Always treats the camera as perspective and the whole screen as its viewport, unlike
			// Unity, which also handles orthographic cameras and viewport rects.
			float h = 2 * p.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float w = h * Screen.width / Screen.height;
			Vector3 local = new Vector3((p.x / Screen.width - 0.5f) * w, (p.y / Screen.height - 0.5f) * h, p.z);
			return transform.position + transform.rotation * local;
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Draws nothing here, unlike Unity, which draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}
}
