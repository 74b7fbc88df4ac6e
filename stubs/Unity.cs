// Stand-in for the Unity engine (UnityEngine), not Unity's code: only the members that the scripts,
// example/ and tests/ call, with a small player loop (Player) in place of Unity's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class GameObject : Object {
		public static readonly List<GameObject> all = new List<GameObject> (); // the loaded scene
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;
		public bool activeSelf { get; private set; }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			all.Add (this);
			transform = new Transform { gameObject = this };
			components.Add (transform);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find (string name) {
			// Matches whole names only, so a name with '/' finds nothing here, unlike Unity, which
			// reads it as a path.
			return all.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			if (activeInHierarchy) Player.Wake (c);
			return c;
		}

		public void SetActive (bool value) {
			if (value == activeSelf) return;
			if (!value) Player.Each (this, false);
			activeSelf = value;
			if (value) Player.Each (this, true);
		}

		// Every component that has the method gets it, public or not.
		public void SendMessage (string method, object value = null) {
			object[] args = value == null ? new object[0] : new[] { value };
			bool received = false;
			foreach (Component c in components.ToArray ()) received |= c.Call (method, args);
			if (!received) Debug.Log ("SendMessage " + method + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera> (); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		// Calls a method by name, as Unity does with Start, Update and messages.
		internal bool Call (string method, params object[] args) {
			MethodInfo m = GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault (x => x.Name == method && x.GetParameters ().Length == args.Length);
			// An exception in the called method reaches the caller, so one thrown in Update stops
			// Frame, unlike Unity, which logs it and goes on.
			m?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
			return m != null;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) {
			Player.Step (this, routine);
		}

		public void Invoke (string method, float time) {
			StartCoroutine (Later (method, time));
		}

		IEnumerator Later (string method, float time) {
			yield return new WaitForSeconds (time);
			Call (method);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// Unity's frame loop: a level load, Start, Update, due coroutines and Invokes, LateUpdate, then the clock.
	public static class Player {
		public static Action<string> build; // builds the named scene's objects; set by example/
		public static bool quit;
		internal static string next;
		static readonly List<(MonoBehaviour who, IEnumerator routine, float due)> waits = new List<(MonoBehaviour, IEnumerator, float)> ();

		public static void Frame () {
			if (next != null) {
				// Old objects get OnDisable but no OnDestroy, unlike Unity, which calls both.
				foreach (GameObject g in GameObject.all.Where (g => g.transform.parent == null).ToArray ()) Each (g, false);
				GameObject.all.Clear ();
				waits.Clear ();
				Application.loadedLevelName = next;
				next = null;
				build (Application.loadedLevelName);
			}
			foreach (MonoBehaviour b in Live ().Where (b => !b.started)) {
				b.started = true;
				b.Call ("Start");
			}
			foreach (MonoBehaviour b in Live ().Where (b => b.started)) b.Call ("Update");
			// A yield of null, or of anything but WaitForSeconds, is due at once, so a routine
			// that yielded in this frame's Start or Update resumes in this same frame, unlike
			// Unity, which waits for the next.
			foreach (var w in waits.Where (w => w.due <= Time.time).ToArray ()) {
				waits.Remove (w);
				Step (w.who, w.routine);
			}
			foreach (MonoBehaviour b in Live ().Where (b => b.started)) b.Call ("LateUpdate");
			Time.frame++;
		}

		static MonoBehaviour[] Live () {
			return GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components)
				.OfType<MonoBehaviour> ().Where (b => b.enabled).ToArray ();
		}

		internal static void Step (MonoBehaviour who, IEnumerator routine) {
			if (routine.MoveNext ()) {
				WaitForSeconds w = routine.Current as WaitForSeconds;
				waits.Add ((who, routine, Time.time + (w == null ? 0 : w.seconds)));
			}
		}

		internal static void Wake (Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			if (!b.awoken) {
				b.awoken = true;
				b.Call ("Awake");
			}
			b.Call ("OnEnable");
		}

		// Wakes, or disables, the behaviours under g that are active in the hierarchy.
		internal static void Each (GameObject g, bool on) {
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray ()) {
				if (on) Wake (c);
				else c.Call ("OnDisable");
			}
			foreach (Transform t in g.transform.children.ToArray ()) Each (t.gameObject, on);
		}
	}

	public class Transform : Component {
		Transform mParent;
		public readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 eulerAngles; // what Rotate has turned

		public Transform parent {
			get { return mParent; }
			set {
				mParent?.children.Remove (this);
				mParent = value;
				value?.children.Add (this);
			}
		}

		public Vector3 position {
			// Parent rotation and scale are ignored, unlike Unity: a world position is only the
			// sum of the local positions.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Rotate (Vector3 axis, float angle) {
			// Angles add up without wrapping, so z can pass 360 or go below 0, unlike Unity's
			// eulerAngles, which stay within 0 to 360.
			eulerAngles += axis * angle;
		}

		// Finds a child, active or not, by a path such as "a/b".
		public Transform Find (string path) {
			Transform t = this;
			foreach (string n in path.Split ('/')) t = t?.children.FirstOrDefault (c => c.gameObject.name == n);
			return t;
		}

		public Transform FindChild (string path) {
			return Find (path);
		}
	}

	// Looks along +z from its position, with no rotation.
	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5, fieldOfView = 60;
		public Rect rect = new Rect (0, 0, 1, 1);

		public static Camera main {
			// Takes the first enabled camera made on an active object, unlike Unity, which takes
			// the first enabled camera tagged MainCamera.
			get { return GameObject.all.Where (g => g.activeInHierarchy).Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled); }
		}

		// Half the view's height at depth z, in world units.
		float Half (float z) {
			return orthographic ? orthographicSize : z * (float)Math.Tan (fieldOfView * Math.PI / 360);
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			float h = Half (p.z), a = (float)Screen.width / Screen.height;
			return transform.position + new Vector3 ((p.x / Screen.width * 2 - 1) * h * a, (p.y / Screen.height * 2 - 1) * h, p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 d = p - transform.position;
			float h = Half (d.z), a = (float)Screen.width / Screen.height;
			return new Vector3 ((d.x / (h * a) + 1) / 2 * Screen.width, (d.y / h + 1) / 2 * Screen.height, d.z);
		}
	}

	public class ParticleSystem : Component {
		public int particleCount; // all that it has emitted

		public void Emit (int count) {
			particleCount += count;
		}
	}

	// Kept in memory; Save writes them, a "key=value" a line, to a file beside the program.
	public static class PlayerPrefs {
		static readonly string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static readonly Dictionary<string, string> prefs = new Dictionary<string, string> ();

		static PlayerPrefs () {
			if (!File.Exists (file)) return;
			foreach (string line in File.ReadAllLines (file)) {
				string[] kv = line.Split ('=', 2);
				if (kv.Length == 2) prefs[kv[0].Trim ()] = kv[1].Trim ();
			}
		}

		public static int GetInt (string key, int defaultValue = 0) {
			string s;
			int v;
			return prefs.TryGetValue (key, out s) && int.TryParse (s, out v) ? v : defaultValue;
		}

		public static void SetInt (string key, int value) {
			prefs[key] = value.ToString (CultureInfo.InvariantCulture);
		}

		public static string GetString (string key, string defaultValue = "") {
			string s;
			return prefs.TryGetValue (key, out s) ? s : defaultValue;
		}

		public static void SetString (string key, string value) {
			prefs[key] = value;
		}

		public static void DeleteAll () {
			prefs.Clear ();
		}

		public static void Save () {
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Application {
		public static int targetFrameRate;
		public static string loadedLevelName;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch {
			"ja" => SystemLanguage.Japanese,
			"en" => SystemLanguage.English,
			_ => SystemLanguage.Unknown
		};

		// The load happens at the start of the next frame.
		public static void LoadLevel (string name) {
			Player.next = name;
		}

		public static void Quit () {
			Player.quit = true;
		}
	}

	public enum RuntimePlatform { Android }
	public enum SystemLanguage { English, Japanese, Unknown }
	public enum KeyCode { None, Escape }

	public static class Screen {
		public static int width = 720, height = 1280;
		public static float dpi = 320;
	}

	public static class Time {
		internal static int frame;
		/// <summary>
		/// Each frame lasts exactly 1/60 s, unlike Unity, which measures the real time between
		/// frames.
		/// </summary>
		public static float deltaTime { get { return 1f / 60; } }
		public static float time { get { return frame / 60f; } }
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static KeyCode keyDown; // the key pressed in this frame

		public static bool GetKeyDown (KeyCode key) {
			return key == keyDown;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void Log (object message, Object context) {
			Console.WriteLine (message);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		public static float Range (float min, float max) {
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public record struct Vector3 (float x, float y, float z) {
		public static readonly Vector3 forward = new Vector3 (0, 0, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	public record struct Rect (float x, float y, float width, float height);

	public class RequireComponent : Attribute {
		public RequireComponent (Type type) { }
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menu) { }
	}

	public class ExecuteInEditMode : Attribute { }
}
