// Stand-in for the Unity engine: only the members that src/ and the example call. It holds the loaded
// scene's objects and runs its frames (Awake, Start, Update, coroutines, sphere-overlap physics, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static string scene;
		// Builds a scene's objects by name; the example hands it in.
		public static Action<string> Builder;
		static string pending;
		class Routine { public MonoBehaviour owner; public string name; public IEnumerator e; public float wait; }
		static readonly List<Routine> routines = new List<Routine> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		public static List<MonoBehaviour> Scripts => objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();

		public static void Load (string name)
		{
			objects.Clear ();
			routines.Clear ();
			touching.Clear ();
			scene = name;
			Builder (name);
			Console.WriteLine ("scene " + name);
		}

		internal static AsyncOperation Request (string name)
		{
			pending = name;
			return new AsyncOperation ();
		}

		// One frame of 1/60 s; true when a scene was loaded at its end.
		public static bool Frame ()
		{
			var scripts = Scripts;
			foreach (var b in scripts.Where (b => b.gameObject.activeInHierarchy)) {
				if (!b.awoken) {
					b.awoken = true;
					Send (b, "Awake");
				}
				if (b.enabled && !b.started) {
					b.started = true;
					Send (b, "Start");
				}
			}
			Physics ();
			foreach (var b in scripts.Where (b => b.started && b.enabled && b.gameObject.activeInHierarchy))
				Send (b, "Update");
			// A coroutine waiting on an AsyncOperation is never resumed here; Unity resumes it
			// once the operation is done.
			foreach (var r in routines.ToList ())
				if (routines.Contains (r) && !(r.e.Current is AsyncOperation) && (r.wait -= Time.deltaTime) <= 0)
					Step (r);
			if (pending == null)
				return false;
			var next = pending;
			pending = null;
			Load (next);
			return true;
		}

		public static object Send (MonoBehaviour b, string method, params object[] args)
		{
			try {
				return b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (b, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine ($"error in {b.GetType ().Name}.{method}: {e.InnerException}");
				return null;
			}
		}

		internal static void Start (MonoBehaviour owner, string name, IEnumerator e)
		{
			var r = new Routine { owner = owner, name = name, e = e };
			routines.Add (r);
			Step (r);
		}

		/// <summary>
		/// This also cancels a pending Invoke of that name, since Invoke runs as a routine under
		/// the method's name; in Unity only CancelInvoke does that.
		/// </summary>
		internal static void Stop (MonoBehaviour owner, string name) => routines.RemoveAll (r => r.owner == owner && r.name == name);

		static void Step (Routine r)
		{
			if (!r.e.MoveNext ())
				routines.Remove (r);
			else
				r.wait = r.e.Current is WaitForSeconds w ? w.seconds : 0;
		}

		static void Physics ()
		{
			var colliders = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<Collider> ()).ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], c = colliders[j];
					// Overlapping spheres touch with no Rigidbody needed, while Unity sends
					// collision and trigger messages only when a Rigidbody is involved.
					if (Holds (a.transform, c.transform) || Holds (c.transform, a.transform) || (a.transform.position - c.transform.position).magnitude >= a.radius + c.radius)
						continue;
					now.Add ((a, c));
					if (touching.Contains ((a, c)))
						continue;
					Hit (a, c);
					Hit (c, a);
				}
			touching = now;
		}

		static void Hit (Collider self, Collider other)
		{
			foreach (var b in self.gameObject.components.OfType<MonoBehaviour> ().ToList ())
				if (self.isTrigger || other.isTrigger)
					Send (b, "OnTriggerEnter", other);
				else
					Send (b, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
		}

		static bool Holds (Transform ancestor, Transform t)
		{
			for (; t != null; t = t.parent)
				if (t == ancestor)
					return true;
			return false;
		}
	}

	public class Object
	{
		public static T FindObjectOfType<T> () => Engine.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<T> ()).FirstOrDefault (c => c != null);
	}

	public class GameObject : Object
	{
		public string name, tag;
		public bool activeSelf = true;
		public readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) => activeSelf = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		/// <summary>
		/// A tag no object uses gives null here, while Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		/// <summary>
		/// Searches hidden children too, unlike Unity, whose GetComponentInChildren skips inactive
		/// objects unless told otherwise.
		/// </summary>
		public T GetComponentInChildren<T> () => GetComponent<T> () ?? transform.children.Select (c => c.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;

		public void StartCoroutine (string methodName) => Engine.Start (this, methodName, (IEnumerator)Engine.Send (this, methodName));
		public void StopCoroutine (string methodName) => Engine.Stop (this, methodName);
		public void Invoke (string methodName, float time) => Engine.Start (this, methodName, Later (methodName, time));

		IEnumerator Later (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Engine.Send (this, methodName);
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Transform parent { get; private set; }
		internal readonly List<Transform> children = new List<Transform> ();
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		// Keeps the local position, which is the world one for an object made at the origin.
		public void SetParent (Transform p)
		{
			// Unity's SetParent keeps the world position instead.
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
		}

		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];
		public IEnumerator GetEnumerator () => children.ToList ().GetEnumerator ();

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : parent.rotation.Inverse * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : parent.rotation.Inverse * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public void Translate (Vector3 v) => position += rotation * v;
		public void LookAt (Transform target) => rotation = Quaternion.LookRotation (target.position - position);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public float magnitude => MathF.Sqrt (Dot (this, this));
		public Vector3 normalized => this / magnitude;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public override string ToString () => $"({x:0.0}, {y:0.0}, {z:0.0})";

		// Turns current toward target by at most maxRadiansDelta and moves its length by at most maxMagnitudeDelta.
		public static Vector3 RotateTowards (Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			float from = current.magnitude, to = target.magnitude;
			Vector3 a = current / from, b = target / to;
			float angle = MathF.Acos (Math.Clamp (Dot (a, b), -1f, 1f));
			var dir = angle <= maxRadiansDelta ? b : (a * MathF.Sin (angle - maxRadiansDelta) + b * MathF.Sin (maxRadiansDelta)) / MathF.Sin (angle);
			return dir * (from + Math.Clamp (to - from, -maxMagnitudeDelta, maxMagnitudeDelta));
		}
	}

	// A rotation, held as the rotated right, up and forward axes.
	public struct Quaternion
	{
		Vector3 r, u, f;
		public static Quaternion identity => new Quaternion { r = Vector3.right, u = Vector3.up, f = Vector3.forward };
		internal Quaternion Inverse => new Quaternion { r = new Vector3 (r.x, u.x, f.x), u = new Vector3 (r.y, u.y, f.y), f = new Vector3 (r.z, u.z, f.z) };
		public static Vector3 operator * (Quaternion q, Vector3 v) => q.r * v.x + q.u * v.y + q.f * v.z;
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion { r = a * b.r, u = a * b.u, f = a * b.f };

		public static Quaternion LookRotation (Vector3 forward)
		{
			var f = forward.normalized;
			var r = Vector3.Cross (Vector3.up, f).normalized;
			return new Quaternion { r = r, u = Vector3.Cross (f, r), f = f };
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 1/60 s per frame times timeScale, where Unity measures each frame.
		/// </summary>
		public static float deltaTime => timeScale / 60f;
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();
		public static int seed { set => generator = new System.Random (value); }
		public static int Range (int min, int max) => generator.Next (min, max);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Held in memory only, where Unity writes PlayerPrefs to storage.
		/// </summary>
		public static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object> ();
		public static void SetInt (string key, int value) => saved[key] = value;
		public static void SetFloat (string key, float value) => saved[key] = value;
		public static void SetString (string key, string value) => saved[key] = value;
		public static int GetInt (string key) => saved.GetValueOrDefault (key) is int v ? v : 0;
		public static string GetString (string key) => saved.GetValueOrDefault (key) as string ?? "";
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Application
	{
		public static event Action quitting;
		/// <summary>
		/// Prints the address instead of opening it.
		/// </summary>
		public static void OpenURL (string url) => Console.WriteLine ("open " + url);
		/// <summary>
		/// Only raises quitting and ends nothing itself, while Unity's Quit closes the player.
		/// </summary>
		public static void Quit () => quitting?.Invoke ();
		public static AsyncOperation LoadLevelAsync (string name) => Engine.Request (name);
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AsyncOperation { }

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class Animation : Component
	{
		public string played;
		public void Play () => CrossFade ("default clip");
		public void CrossFade (string clip)
		{
			played = clip;
			Console.WriteLine ($"animation {name} plays {clip}");
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	// A sphere of the given radius.
	public class Collider : Component
	{
		public float radius = 1;
		public bool isTrigger;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class Material { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (string sceneName) => Engine.Request (sceneName);
		public static AsyncOperation LoadSceneAsync (string sceneName) => Engine.Request (sceneName);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Slider : Component
	{
		/// <summary>
		/// Setting value calls no handler here, unlike Unity's Slider, whose value setter invokes
		/// onValueChanged.
		/// </summary>
		public float value;
		// The handler the scene wires to the slider.
		public Action onValueChanged;
	}
}
