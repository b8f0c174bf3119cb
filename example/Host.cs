/*
 * Does the host's part for the game's scripts on the engine stand-in: registers the scenes in
 * build order, runs frames, turns the commands into input, and prints the screen as text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the host's state between commands: the quit flag and the car positions of the last frame;
/// everything else lives in the static Engine, Input, Time and PlayerPrefs it drives.
/// </summary>
public class Host
{
	/// <summary>
	/// The index in this array is the build index, in the same order the constructor registers the
	/// scenes, so Start("2") and Start("Track1") load the same scene.
	/// </summary>
	public static readonly string[] SceneNames = { "Splash", "CarSelection", "Track1", "Track2", "Track3" };
	/// <summary>
	/// Set by the quit command or when a frame asks the engine to quit; it stops Frames and ends
	/// Program's read loop.
	/// </summary>
	public bool quit;
	/// <summary>
	/// Holds each car's position from just before the latest frame; Show divides the distance from
	/// it by the frame time for cars without a non-kinematic rigidbody.
	/// </summary>
	readonly Dictionary<GameObject, Vector3> lastPositions = new Dictionary<GameObject, Vector3>();

	/// <summary>
	/// Resets the static engine state (log, quit request, clock, input, time scale, volume) and
	/// seeds Random with 1, so each new Host starts from the same values; the platform starts as
	/// Android until the "platform" command changes it.
	/// </summary>
	public Host (string prefsPath, TextWriter log)
	{
		Engine.log = log;
		Engine.quitRequested = false;
		Engine.ResetClock();
		PlayerPrefs.path = prefsPath;
		Application.platform = RuntimePlatform.Android;
		Input.Reset();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		UnityEngine.Random.InitState(1);
		Engine.ClearScenes();
		Engine.RegisterScene("Splash", SplashScene.Build);
		Engine.RegisterScene("CarSelection", CarSelectionScene.Build);
		// The three track scenes share one builder, so they get the same road and objects.
		Engine.RegisterScene("Track1", RaceScene.Build);
		Engine.RegisterScene("Track2", RaceScene.Build);
		Engine.RegisterScene("Track3", RaceScene.Build);
	}

	public void Start (string scene)
	{
		int index;
		// A number is taken as the build index, and any other text is looked up by name: "1" and
		// "CarSelection" both give 1, while "-1", "5" or an unknown name fail the range check and
		// throw.
		if (!int.TryParse(scene, out index)) index = Array.IndexOf(SceneNames, scene);
		if (index < 0 || index >= SceneNames.Length) throw new ArgumentException("no scene " + scene);
		Engine.LoadScene(index);
		// One frame runs right after the load, so the first command sees the scene after its first
		// frame.
		Frames(1);
	}

	public void Frames (int count)
	{
		for (int i = 0; i < count && !quit; i++)
		{
			// Positions are recorded before each frame, so after the loop lastPositions holds
			// where every active car was one frame ago; a count of 0 runs nothing.
			foreach (GameObject car in Cars()) lastPositions[car] = car.transform.position;
			Engine.Frame();
			if (Engine.quitRequested) quit = true;
		}
	}

	/// <summary>Runs one command line; returns what it prints.</summary>
	public string Run (string line)
	{
		// A null separator array splits on any whitespace, and empty entries are dropped, so
		// "click  next" gives two words.
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return string.Empty;
		string output = string.Empty;
		// Every command runs one frame after it, including show, prefs and look, whose output is
		// taken before that frame; only quit, unknown commands and unreadable lines run none.
		int frames = 1;
		try
		{
			switch (w[0])
			{
				case "click":
					GameObject button = FindButton(w[1]);
					if (button == null) output = w[1] + " is not on the screen\n";
					else button.GetComponent<Button>().onClick();
					break;
				case "key":
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
					break;
				case "mouse":
					if (w[1] == "up") Input.ReleaseMouse();
					else Input.PressMouse(int.Parse(w[1]), new Vector3(Number(w[2]), Number(w[3]), 0));
					break;
				case "touch":
					Input.PutFinger(new Vector2(Number(w[1]), Number(w[2])));
					break;
				case "untouch":
					if (w.Length > 2) Input.LiftFinger(new Vector2(Number(w[1]), Number(w[2])));
					else Input.LiftFinger();
					break;
				case "tilt":
					Input.acceleration = new Vector3(Number(w[1]), 0, 0);
					break;
				case "axis":
					Input.SetAxis(w[1], Number(w[2]));
					break;
				case "platform":
					Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), w[1], true);
					break;
				case "wait":
					// Seconds are turned into whole frames: a wait shorter than half a frame
					// rounds to 0 and is raised to 1, so every wait advances at least one frame.
					frames = Math.Max(1, (int)Math.Round(Number(w[1]) / Engine.FrameTime));
					break;
				case "show":
					output = Show();
					break;
				case "prefs":
					output = Prefs();
					break;
				case "look":
					// The rest of the line is joined back together, so an object name with spaces
					// can be looked up.
					output = Look(string.Join(" ", w, 1, w.Length - 1));
					break;
				case "quit":
					quit = true;
					// Returns before Frames, so quitting runs no further frame and prints nothing.
					return string.Empty;
				default:
					return "unknown command: " + w[0] + "\n";
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			return "cannot read: " + line + "\n";
		}
		Frames(frames);
		// Quit can also come from the engine during the frames just run, and that is printed too.
		if (quit) output += "quit\n";
		return output;
	}

	/// <summary>
	/// Parsing with the invariant culture always reads "1.5" with a dot as the decimal mark.
	/// </summary>
	static float Number (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static GameObject FindButton (string name)
	{
		// Returns the first match in the order FindAll lists them, skipping buttons that are
		// inactive themselves or under an inactive parent.
		foreach (Button b in Engine.FindAll<Button>())
			if (b.name == name && b.gameObject.activeInHierarchy) return b.gameObject;
		return null;
	}

	/// <summary>The active cars: the racing cars and the cars shown in car selection.</summary>
	static List<GameObject> Cars ()
	{
		List<GameObject> cars = new List<GameObject>();
		foreach (GameObject root in Engine.Roots()) CollectCars(root.transform, cars);
		return cars;
	}

	static void CollectCars (Transform t, List<GameObject> cars)
	{
		// An inactive object hides its whole subtree; a tagged car ends the descent, so no child
		// of a car is listed separately.
		if (!t.gameObject.activeInHierarchy) return;
		string tag = t.gameObject.tag;
		if (tag == "playerControl" || tag == "Opponent" || tag == "showcase") { cars.Add(t.gameObject); return; }
		foreach (Transform child in t) CollectCars(child, cars);
	}

	public string Show ()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat(CultureInfo.InvariantCulture, "scene {0}, {1:F2} s\n", Application.loadedLevelName, Time.timeSinceLevelLoad);
		// Only active UI roots are printed; below them ShowObject checks activeSelf, which is
		// enough because a parent that is printed is active.
		foreach (UiRoot root in Engine.FindAll<UiRoot>())
			if (root.gameObject.activeInHierarchy) ShowObject(sb, root.transform, 0);
		// Only rectangles at least as wide as the screen count as a tint.
		foreach (KeyValuePair<Rect, Color> drawn in GUI.drawn)
			if (drawn.Key.width >= Screen.width) sb.Append("screen tinted " + drawn.Value + "\n");
		foreach (GUITexture tint in Engine.FindAll<GUITexture>())
			if (tint.isActiveAndEnabled && tint.pixelInset.width >= Screen.width && tint.color.a > 0)
				sb.Append("screen tinted " + tint.color + " by " + tint.name + "\n");
		Camera main = Camera.main;
		if (main)
		{
			sb.Append("camera " + main.name + " at " + main.transform.position);
			foreach (MonoBehaviour c in main.gameObject.GetComponents<MonoBehaviour>())
				if (c.enabled && !(c is CameraControl) && !(c is shakerJS)) sb.Append(" " + c.GetType().Name);
			sb.Append("\n");
		}
		foreach (GameObject car in Cars())
		{
			Vector3 last;
			float speed = car.rigidbody && !car.rigidbody.isKinematic ? car.rigidbody.velocity.magnitude
				: lastPositions.TryGetValue(car, out last) ? Vector3.Distance(car.transform.position, last) / Engine.FrameTime : 0;
			sb.AppendFormat(CultureInfo.InvariantCulture, "car {0} at {1} speed {2:F1} m/s\n", car.name, car.transform.position, speed);
		}
		return sb.ToString();
	}

	static void ShowObject (StringBuilder sb, Transform t, int depth)
	{
		// Each depth level indents by two spaces.
		sb.Append(new string(' ', depth * 2)).Append(t.name);
		if (t.gameObject.GetComponent<Button>()) sb.Append(" [button]");
		Text text = t.gameObject.GetComponent<Text>();
		if (text) sb.Append(" \"").Append(text.text).Append('"');
		Image image = t.gameObject.GetComponent<Image>();
		if (image)
		{
			sb.AppendFormat(CultureInfo.InvariantCulture, " fill {0:F2}", image.fillAmount);
			if (image.sprite) sb.Append(" sprite ").Append(image.sprite.name);
			// Color is printed only when it differs from white.
			if (image.color != Color.white) sb.Append(" color ").Append(image.color);
		}
		sb.Append('\n');
		foreach (Transform child in t)
			if (child.gameObject.activeSelf) ShowObject(sb, child, depth + 1);
	}

	/// <summary>One object by its name, active or not: its state, transform and what it shows.</summary>
	public static string Look (string name)
	{
		// Takes the first object with the name, active or not; names repeat, as in a race where
		// checkpoint "1" and wrong-direction zone "1" share a name, so "look 1" shows whichever
		// FindAll lists first.
		Transform t = Engine.FindAll<Transform>().Find(found => found.name == name);
		if (t == null) return "no object " + name + "\n";
		GameObject go = t.gameObject;
		StringBuilder sb = new StringBuilder(name + (go.activeInHierarchy ? " active" : " inactive"));
		// Position and rotation are in world space; scale is local.
		sb.Append(" at " + t.position + " rotation " + t.eulerAngles + " scale " + t.localScale);
		Camera camera = go.GetComponent<Camera>();
		if (camera) sb.Append(camera.enabled ? ", camera on" : ", camera off");
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer) sb.Append(renderer.enabled ? ", renderer on" : ", renderer off");
		ParticleEmitter emitter = go.GetComponent<ParticleEmitter>();
		if (emitter) sb.Append(emitter.emit ? ", emitting" : ", not emitting");
		return sb.Append('\n').ToString();
	}

	public static string Prefs ()
	{
		StringBuilder sb = new StringBuilder();
		// Lists every stored key, one "key = value" line each.
		foreach (KeyValuePair<string, object> kv in PlayerPrefs.All())
			sb.Append(kv.Key).Append(" = ").Append(kv.Value).Append('\n');
		return sb.ToString();
	}
}
