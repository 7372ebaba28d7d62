// Stand-in for the Unity engine's clock, input, level loading and saved settings, and for the frame loop
// that the engine runs (Engine, driven by the host that builds the levels).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		internal static float frameLength;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return frameLength * timeScale; } }
	}

	public static class Input {
		internal static HashSet<string> held = new HashSet<string> (), heldBefore = new HashSet<string> ();
		internal static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static float GetAxis (string axisName) { return axes.GetValueOrDefault (axisName); }
		public static bool GetButton (string buttonName) { return held.Contains (buttonName); }
		public static bool GetButtonDown (string buttonName) { return held.Contains (buttonName) && !heldBefore.Contains (buttonName); }
		public static bool GetButtonUp (string buttonName) { return !held.Contains (buttonName) && heldBefore.Contains (buttonName); }
	}

	public static class Application {
		internal static int levelToLoad = -1;
		public static int loadedLevel;
		public static void LoadLevel (int index) { levelToLoad = index; }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory and are lost when the process ends, unlike Unity, which keeps
		/// PlayerPrefs on disk between runs.
		/// </summary>
		static Dictionary<string, float> values = new Dictionary<string, float> ();
		public static float GetFloat (string key) { return values.GetValueOrDefault (key); }
		public static void SetFloat (string key, float value) { values [key] = value; }
	}

	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		public static List<string> sounds = new List<string> ();
		static Action<int> buildLevel;

		public static void Start (Action<int> build) {
			objects.Clear ();
			Input.held.Clear ();
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			buildLevel = build;
			Load (0);
		}

		// One frame of seconds real time with these buttons held and axes set.
		public static void Frame (float seconds, IEnumerable<string> buttons, Dictionary<string, float> axes) {
			Time.frameLength = seconds;
			Input.heldBefore = Input.held;
			Input.held = new HashSet<string> (buttons);
			Input.axes = axes;
			StartNew ();
			foreach (var b in Behaviours ())
				b.Call ("Update");
			// Bodies move once per frame by velocity times deltaTime and no FixedUpdate is called,
			// unlike Unity, which steps physics and FixedUpdate at fixedDeltaTime.
			foreach (var o in objects.Where (o => o && o.activeSelf)) {
				var body = o.GetComponent<Rigidbody> ();
				if (body && !body.isKinematic)
					o.transform.position += body.velocity * Time.deltaTime;
			}
			if (Application.levelToLoad >= 0)
				Load (Application.levelToLoad);
		}

		static IEnumerable<MonoBehaviour> Behaviours () {
			return objects.Where (o => o && o.activeSelf).ToArray ()
				.SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (b => b && b.enabled);
		}

		static void StartNew () {
			foreach (var b in Behaviours ().Where (b => !b.started)) {
				b.started = true;
				b.Call ("Start");
			}
		}

		static void Load (int level) {
			foreach (var o in objects.Where (o => !o.kept))
				o.destroyed = true;
			objects.RemoveAll (o => o.destroyed);
			Application.levelToLoad = -1;
			Application.loadedLevel = level;
			buildLevel (level);
		}
	}
}
