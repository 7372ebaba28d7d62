// Stand-in for the Unity engine's objects and components: only the members that src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed, kept;

		internal virtual bool alive { get { return !destroyed; } }

		public static implicit operator bool (Object o) { return o is not null && o.alive; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only this object's own components are copied, shallowly, so their fields still point
			// where the original's did and children aren't copied; Unity clones the whole
			// hierarchy and redirects references within it.
			var o = (GameObject)original;
			var copy = new GameObject (o.name + "(Clone)") { tag = o.tag };
			copy.components.Clear ();
			foreach (var c in o.components) {
				var n = (Component)c.MemberwiseClone ();
				n.gameObject = copy;
				copy.components.Add (n);
			}
			copy.transform = copy.GetComponent<Transform> ();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var b in copy.components.OfType<MonoBehaviour> ())
				b.Call ("Awake");
			return copy;
		}

		public static void DontDestroyOnLoad (Object target) { target.kept = true; }
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }

		public static GameObject FindWithTag (string tag) { return Engine.objects.Find (o => o && o.activeSelf && o.tag == tag); }

		public void SendMessage (string methodName, object value) {
			// A message no component handles passes silently here, while Unity by default logs an
			// error for it.
			foreach (var b in components.OfType<MonoBehaviour> ().ToArray ())
				b.Call (methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal override bool alive { get { return gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource> (); } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer> (); } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal void Call (string method, params object[] args) {
			var m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : args, null);
		}
	}

	// Position follows the parent's position; rotation is not carried down the hierarchy.
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation;
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set { var p = position; parentTransform = value; position = p; }
		}
		public Vector3 position {
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}
		public Quaternion rotation {
			get { return localRotation; }
			set { localRotation = value; }
		}

		// Turns so that forward (+z) points at the point.
		public void LookAt (Vector3 point) {
			var d = point - position;
			float toDegrees = 180 / MathF.PI;
			rotation = Quaternion.Euler (-MathF.Atan2 (d.y, MathF.Sqrt (d.x * d.x + d.z * d.z)) * toDegrees, MathF.Atan2 (d.x, d.z) * toDegrees, 0);
		}
	}

	// Mass 1, no gravity; collisions are reported by the host.
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, freezeRotation;
		public void AddForce (float x, float y, float z) { velocity += new Vector3 (x, y, z) * Time.fixedDeltaTime; }
	}

	public class Collision {
		public Transform transform;
	}

	public class CapsuleCollider : Component {
	}

	public class AudioClip : Object {
	}

	// Records what played, for the host to print.
	public class AudioSource : Behaviour {
		public void Play () { Engine.sounds.Add (gameObject.name); }
		public void PlayOneShot (AudioClip clip) { Engine.sounds.Add (clip.name); }
	}

	public class Animator : Behaviour {
		/// <summary>
		/// Every kind of parameter shares one float table and unknown names read as 0; Unity keeps
		/// each parameter's type and knows only those its controller defines.
		/// </summary>
		Dictionary<string, float> parameters = new Dictionary<string, float> ();
		public void SetFloat (string name, float value) { parameters [name] = value; }
		public void SetInteger (string name, int value) { SetFloat (name, value); }
		public void SetBool (string name, bool value) { SetFloat (name, value ? 1 : 0); }
		public float GetFloat (string name) { return parameters.GetValueOrDefault (name); }
		public int GetInteger (string name) { return (int)GetFloat (name); }
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material ();
	}

	public class Material {
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();
		public void SetTextureOffset (string name, Vector2 offset) { offsets [name] = offset; }
	}
}
