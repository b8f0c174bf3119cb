/*
 * Stand-in for the engine's player loop, the host program that is not rebuilt here. It keeps the
 * live objects in creation order, sends the script messages by reflection (whatever their access),
 * counts scaled time in fixed frames of 0.02 s, runs Invoke and coroutines, loads the scenes the
 * host registers (at once or over a few frames), and steps the physics stand-in. The host (the
 * example) drives it one frame at a time and names the log and the PlayerPrefs file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		public static TextWriter log = Console.Error;
		public static bool quitRequested;
		public static int exceptionCount;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static bool building;
		static int pendingLevel = -1;
		static double fixedAccumulator;
		internal static bool inFixedStep;

		class InvokeEntry { public MonoBehaviour target; public string method; public double at; }

		public static void Log (string line) { log.WriteLine(line); log.Flush(); }

		public static void RegisterScene (string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void ClearScenes () { scenes.Clear(); }
		internal static int SceneIndex (string name) { return scenes.FindIndex(s => s.Key == name); }
		internal static int SceneCount { get { return scenes.Count; } }

		/// <summary>Starts the clock again, as a new run of the player does.</summary>
		public static void ResetClock ()
		{
			Time.time = Time.levelLoadTime = 0;
			Time.frameCount = 0;
			fixedAccumulator = 0;
		}

		/// <summary>Builds scene index now, as the player does for the first scene.</summary>
		public static void LoadScene (int index)
		{
			foreach (GameObject go in objects.ToArray()) go.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			objects.Clear();
			components.Clear();
			invokes.Clear();
			coroutines.Clear();
			loads.Clear();
			Physics.Clear();
			pendingLevel = -1;
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			Time.levelLoadTime = Time.time;
			Log("[scene] " + scenes[index].Key);
			building = true;
			try { scenes[index].Value(); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) WakeObject(go);
		}

		internal static void RequestLevel (int index)
		{
			if (index < 0 || index >= scenes.Count) { Log("[error] no scene " + index + " in the build"); return; }
			pendingLevel = index;
		}

		internal static void Register (Component c) { components.Add(c); if (c is Camera cam) Camera.all.Add(cam); }

		internal static void Added (Component c)
		{
			if (!building && c is Behaviour b && c.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake (Behaviour b)
		{
			if (b.awoken || b.destroyed) return;
			b.awoken = true;
			Send(b, "Awake");
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
		}

		static void WakeObject (GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && go.activeInHierarchy) Wake(b);
		}

		internal static void ActivationChanged (GameObject go, bool active)
		{
			if (building) return;
			if (active)
			{
				if (!go.activeInHierarchy) return;
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is Behaviour b) || !go.activeInHierarchy) continue;
					if (!b.awoken) Wake(b);
					else if (b.enabled) Send(b, "OnEnable");
				}
				foreach (Transform child in go.transform) if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, true);
			}
			else
			{
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour b && b.awoken && b.enabled) Send(b, "OnDisable");
				coroutines.RemoveAll(co => co.owner.gameObject == go);
				foreach (Transform child in go.transform) if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, false);
			}
		}

		internal static void DestroyObject (GameObject go)
		{
			if (go.destroyed) return;
			if (go.activeInHierarchy) ActivationChanged(go, false);
			foreach (Transform child in go.transform) DestroyObject(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			objects.Remove(go);
			components.RemoveAll(c => c.gameObject == go);
			Camera.all.RemoveAll(c => c.gameObject == go);
		}

		internal static void DestroyComponent (Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			components.Remove(c);
		}

		static MethodInfo Method (Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
			methods[key] = m;
			return m;
		}

		internal static bool Has (Component c, string name) { return Method(c.GetType(), name) != null; }

		/// <summary>Calls a message or named method; an exception is logged, as the engine does.</summary>
		internal static object Call (Component target, string name, object arg = null)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				exceptionCount++;
				Log("[exception] " + target.GetType().Name + "." + name + ": " + e.InnerException);
				return null;
			}
		}

		internal static void Send (Component target, string message, object arg = null) { Call(target, message, arg); }

		/// <summary>Sends a physics message to every script on the object, enabled or not, as the engine does.</summary>
		internal static void SendToObject (GameObject go, string message, object arg)
		{
			if (!go || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Send(c, message, arg);
		}

		internal static void AddInvoke (MonoBehaviour target, string method, float delay)
		{
			invokes.Add(new InvokeEntry { target = target, method = method, at = Time.time + delay });
		}

		internal static void CancelInvoke (MonoBehaviour target, string method)
		{
			invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = name };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines (MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)owner && (name == null || co.methodName == name)) { co.done = true; coroutines.Remove(co); }
		}

		static void Step (Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e)
			{
				exceptionCount++;
				Log("[exception] coroutine on " + co.owner.GetType().Name + ": " + e);
				more = false;
			}
			if (!more) { co.done = true; coroutines.Remove(co); return; }
			co.waiting = co.routine.Current;
			if (co.waiting is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
		}

		static bool Ready (Coroutine co)
		{
			if (co.waiting is WaitForSeconds) return Time.time >= co.resumeAt - 1e-4;
			if (co.waiting is AsyncOperation op) return op.isDone;
			if (co.waiting is Coroutine inner) return inner.done;
			return true;
		}

		static void Each (string message)
		{
			foreach (Component c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || !b.started || !b.isActiveAndEnabled || !Has(b, message)) continue;
				Send(b, message);
			}
		}

		static void RunStarts ()
		{
			for (int i = 0; i < components.Count; i++)
			{
				Behaviour b = components[i] as Behaviour;
				if (b == null || b.started || !b.awoken || !b.isActiveAndEnabled) continue;
				b.started = true;
				Send(b, "Start");
			}
		}

		/// <summary>Runs one frame of 0.02 s of real time.</summary>
		public static void Frame ()
		{
			Time.frameCount++;
			Time.time += FrameTime * Time.timeScale;
			foreach (AsyncOperation op in loads.ToArray()) op.Advance();
			RunStarts();
			fixedAccumulator += FrameTime * Time.timeScale;
			// The step count follows FrameTime, not Time.fixedDeltaTime: changing fixedDeltaTime
			// here only changes how far each step simulates, whereas in Unity it sets how often
			// FixedUpdate runs.
			while (fixedAccumulator >= FrameTime - 1e-6)
			{
				fixedAccumulator -= FrameTime;
				inFixedStep = true;
				try
				{
					Each("FixedUpdate");
					Physics.Simulate(Time.fixedDeltaTime);
				}
				finally { inFixedStep = false; }
			}
			Each("Update");
			foreach (InvokeEntry entry in invokes.ToArray())
			{
				if (entry.at > Time.time + 1e-4 || !invokes.Contains(entry)) continue;
				invokes.Remove(entry);
				if (entry.target) Call(entry.target, entry.method);
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || !co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				if (Ready(co)) Step(co);
			}
			Each("LateUpdate");
			GUI.BeginFrame();
			// OnGUI is sent once per frame here, unlike Unity, which calls it once for each GUI
			// event, several times a frame.
			Each("OnGUI");
			Input.EndFrame();
			foreach (AsyncOperation op in loads.ToArray())
				if (op.isDone) { loads.Remove(op); pendingLevel = op.level; }
			if (pendingLevel >= 0) LoadScene(pendingLevel);
		}

		/// <summary>Every live object of type T, in creation order (for the host).</summary>
		public static List<T> FindAll<T> () where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components) if (c is T t && !c.destroyed) found.Add(t);
			return found;
		}

		public static List<GameObject> Roots ()
		{
			return objects.FindAll(go => go.transform.parent == null);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		/// <summary>
		/// A writable field here, unlike Unity's read-only Time.time; ResetClock sets it back to 0.
		/// </summary>
		public static float time;
		public static int frameCount;
		internal static float levelLoadTime;
		public static float deltaTime { get { return Engine.inFixedStep ? fixedDeltaTime : Engine.FrameTime * timeScale; } }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
	}
}
