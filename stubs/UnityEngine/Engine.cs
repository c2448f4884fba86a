// Stand-in for the Unity engine, which can't be had here: the frame loop, scene loading and
// coroutines, with a small host side (EngineHost) that play/ and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Does the engine's part: registers a builder per scene index, loads scenes and runs frames of
	/// 1/30 s (Start, Update, coroutines, then a requested load).
	/// </summary>
	public static class EngineHost
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeAt;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static bool loading;
		internal static int sceneToLoad = -1;

		public static IReadOnlyList<GameObject> Objects { get { return objects; } }
		public static bool QuitRequested { get; set; }

		public static void Register(int index, Action build)
		{
			scenes[index] = build;
		}

		/// <summary>
		/// Keeps a built object out of the scene: no life cycle, not found; Instantiate copies it in.
		/// </summary>
		public static void Prefab(GameObject root)
		{
			objects.Remove(root);
			root.inScene = false;
			foreach (Transform child in root.transform.children) Prefab(child.gameObject);
		}

		public static void Press(KeyCode key)
		{
			pressed.Add(key);
		}

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad, builds the scene and wakes it: Awake
		/// and OnEnable for every active object, then Start for all, before any input or Update.
		/// </summary>
		public static void Load(int index)
		{
			sceneToLoad = -1;
			foreach (GameObject g in objects.ToArray())
				if (!g.keep && g.transform.parent == null) Object.Destroy(g);
			int first = objects.Count;
			loading = true;
			try { scenes[index](); }
			finally { loading = false; }
			foreach (GameObject g in objects.GetRange(first, objects.Count - first))
				foreach (Component c in g.components.ToArray()) Enable(c);
			Each("Start", false);
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			Time.unscaledTime += Time.unscaledDeltaTime;
			Time.frameCount++;
			down = pressed;
			pressed = new HashSet<KeyCode>();
			Each("Start", false);
			Each("Update", true);
			foreach (Routine r in routines.ToArray())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (Time.frameCount > r.frame && Time.time >= r.resumeAt - 1e-4f && !Step(r)) routines.Remove(r);
			}
			if (sceneToLoad >= 0) Load(sceneToLoad);
		}

		static void Each(string method, bool started)
		{
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components.ToArray())
					if (c && c.awoken && c.started == started && g.activeInHierarchy)
					{
						c.started = true;
						Call(c, method);
					}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			routines.RemoveAll(r => r.owner == owner);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			var r = new Routine { owner = owner, steps = steps };
			if (Step(r)) routines.Add(r);
		}

		// Runs a coroutine to its next yield: null and WaitForEndOfFrame resume next frame,
		// WaitForSeconds after that much scaled time.
		static bool Step(Routine r)
		{
			if (!r.steps.MoveNext()) return false;
			var wait = r.steps.Current as WaitForSeconds;
			r.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
			r.frame = Time.frameCount;
			return true;
		}

		internal static void Enable(Component c)
		{
			if (!c || !c.gameObject.activeInHierarchy) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			if (c && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
		}

		internal static void Switch(GameObject g, bool on)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (on) Enable(c);
				else if (c.awoken) Call(c, "OnDisable");
			}
			foreach (Transform child in g.transform.children.ToArray())
				if (child.gameObject.active) Switch(child.gameObject, on);
		}

		internal static void Call(Component c, string name)
		{
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo m))
				methods[key] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) m.Invoke(c, null);
		}
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1;
		public static float unscaledDeltaTime { get { return 1 / 30f; } }
		public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame { }

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return EngineHost.down.Contains(key);
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	/// <summary>
	/// The stand-in is the Android player; Quit only asks the host to end.
	/// </summary>
	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void Quit()
		{
			EngineHost.QuitRequested = true;
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			return new AsyncOperation(index);
		}
	}

	/// <summary>
	/// Loading here is instant: progress stands at 0.9, and the scene opens when activation is
	/// allowed.
	/// </summary>
	public class AsyncOperation
	{
		readonly int scene;
		bool allow = true;

		internal AsyncOperation(int scene)
		{
			this.scene = scene;
		}

		public float progress { get { return 0.9f; } }

		public bool allowSceneActivation
		{
			get { return allow; }
			set
			{
				allow = value;
				if (value) SceneManagement.SceneManager.LoadScene(scene);
			}
		}
	}

	public static class Mathf
	{
		public static int Min(int a, int b)
		{
			return a < b ? a : b;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The load happens at the end of the frame.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			EngineHost.sceneToLoad = sceneBuildIndex;
		}
	}
}
