// Stand-in for the Unity engine (namespace UnityEngine), which does not run here: only the members the game's
// scripts call, behaving as Unity does where they rely on it, plus the host's side that example/ and tests/ use
// (new GameObject, AddComponent, SendMessage, Application.LoadLevel, Input.Press, Application.RunFrame).
// No rendering, physics or device: the host passes on input and physics events and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		internal Object Clone() => (Object)MemberwiseClone();
		static bool Gone(Object o) => (object)o == null || o.destroyed;
		// A destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : (object)a == (object)b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy(original.name + "(Clone)");
			copy.transform.position = position;
			return copy;
		}

		public static void Destroy(Object obj) {
			if (obj == null)
				return;
			// Takes effect at once, unlike Unity, which destroys objects at the end of the frame.
			obj.destroyed = true;
			if (obj is GameObject g) {
				GameObject.scene.Remove(g);
				g.transform.parent = null;
				foreach (Component c in g.components)
					c.destroyed = true;
				foreach (Transform child in g.transform.children.ToArray())
					Destroy(child.gameObject);
			}
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { active = value; }

		public void SetActiveRecursively(bool state) {
			active = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Matches the whole name only; Unity's Find also takes a path such as "Parent/Child".
		/// </summary>
		public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

		// Calls the method, private or not, on each behaviour of this object, as Unity does for physics events and buttons.
		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				received |= b.Call(methodName, value);
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		internal GameObject Copy(string copyName) {
			GameObject copy = new GameObject(copyName) { tag = tag, active = active };
			copy.transform.position = transform.position;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (Component c in components) {
				// A shallow copy: reference fields still point at the original's objects, while
				// Unity points references inside the copied hierarchy at the copies.
				Component k = (Component)c.Clone();
				k.gameObject = copy;
				if (k is MonoBehaviour b)
					b.started = false;
				copy.components.Add(k);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy(child.gameObject.name).transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class Transform : Component {
		Vector3 pos;
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 eulerAngles;

		// Moving a transform moves its children with it.
		public Vector3 position {
			get { return pos; }
			set {
				Vector3 moved = value - pos;
				pos = value;
				foreach (Transform child in children)
					child.position += moved;
			}
		}

		public Transform parent {
			get { return up; }
			set {
				if (up != null)
					up.children.Remove(this);
				up = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Transform GetChild(int index) => children[index];

		// Yaw from x and z, pitch from height (positive looking down), in degrees 0 to 360.
		public void LookAt(Transform target) {
			Vector3 d = target.position - position;
			eulerAngles = new Vector3(Degrees(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Degrees(Math.Atan2(d.x, d.z)), 0);
		}

		static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float until)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		internal bool started;

		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public Renderer renderer => gameObject.GetComponent<Renderer>();
		public static void print(object message) => Debug.Log(message);

		// Runs the coroutine at once up to its first yield.
		public void StartCoroutine(IEnumerator routine) {
			try {
				if (!routine.MoveNext())
					return;
			}
			catch (Exception e) {
				Debug.LogException(e);
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			// Any yield but WaitForSeconds waits no time, so a coroutine started in Start or
			// Update goes on in the same frame; Unity resumes it a frame later.
			routines.Add((this, routine, Time.time + (wait == null ? 0 : wait.seconds)));
		}

		// Goes on with every coroutine whose wait is over; a coroutine ends with its object.
		internal static void ResumeCoroutines() {
			foreach (var r in routines.ToArray()) {
				if (r.owner.destroyed)
					routines.Remove(r);
				else if (r.until <= Time.time) {
					routines.Remove(r);
					r.owner.StartCoroutine(r.routine);
				}
			}
		}

		internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;

		internal bool Call(string methodName, object value) {
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			try {
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return true;
		}
	}

	public class Camera : Behaviour {}
	public class Collider : Component {}

	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 velocity, angularVelocity;
		public float drag;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Texture : Object {}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public float sqrMagnitude => x * x + y * y + z * z;
		public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a - b).sqrMagnitude);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static KeyCode? down;
		public static bool GetKeyDown(KeyCode key) => down == key;
		// The host's side: the key is down in the next frame.
		public static void Press(KeyCode key) { down = key; }
	}

	// Kept in memory for the run; an unset key reads 0 or "".
	public static class PlayerPrefs {
		static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();

		/// <summary>
		/// Every value is kept as text, so GetInt and GetFloat read a key set with SetString; Unity
		/// keeps the type and returns the default instead.
		/// </summary>
		public static string GetString(string key) => prefs.TryGetValue(key, out string value) ? value : "";
		public static int GetInt(string key) => int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : 0;
		public static float GetFloat(string key) => float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0;
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application {
		public static string loadedLevelName = "";
		public static int targetFrameRate = 32;

		// Destroys every object of the scene; the host then builds the new one.
		public static void LoadLevel(string name) {
			foreach (GameObject g in GameObject.scene.ToArray())
				Object.Destroy(g);
			loadedLevelName = name;
		}

		// One frame: time moves on, then Start once on each new live behaviour, Update on each, the coroutines whose wait is over.
		public static void RunFrame() {
			Time.deltaTime = Time.timeScale / targetFrameRate;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in behaviours) {
				if (b.Live && !b.started) {
					b.started = true;
					b.Call("Start", null);
				}
			}
			foreach (MonoBehaviour b in behaviours) {
				if (b.Live)
					b.Call("Update", null);
			}
			MonoBehaviour.ResumeCoroutines();
			Input.down = null;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Collision {
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		internal static void LogException(Exception e) { Log(e.GetType().Name + ": " + e.Message); }
	}

	// A device: vibrating is only logged.
	public static class Handheld {
		public static void Vibrate() { Debug.Log("Handheld: vibrate"); }
	}

	// A sign-in stand-in for the games service: not signed in until the host sets authenticated.
	public static class Social {
		public static readonly LocalUser localUser = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Debug.Log("Social: achievement " + achievementID + " progress " + progress);
			callback(true);
		}
	}

	public class LocalUser {
		public bool authenticated;
	}
}
