// Stand-in for the Unity engine, which can't be had here. It is no engine: only the members that
// src/Test.cs, the start (example/) and the tests call, each doing the plain thing that lets the
// scripts run. Engine holds the stand-in's own calls for the start and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		public bool gone;

		public static implicit operator bool(Object o) {
			return !(o is null) && !o.gone;
		}

		/// <summary>
		/// Only a GameObject is queued, to go at the end of the frame; a component passed here is
		/// ignored in this stub, unlike Unity, which destroys it.
		/// </summary>
		public static void Destroy(Object o) {
			if (o is GameObject) Engine.doomed.Add((GameObject)o);
		}

		public static void DontDestroyOnLoad(Object o) {
			((GameObject)o).kept = true;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject from = original as GameObject ?? (original as Component).gameObject;
			GameObject g = new GameObject(from.name);
			g.tag = from.tag;
			g.components.Clear();
			foreach (Component c in from.components) {
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = g;
				k.started = false;
				g.components.Add(k);
			}
			g.transform = g.GetComponent<Transform>();
			g.transform.position = position;
			g.transform.rotation = rotation;
			foreach (Component c in g.components) Engine.Send(c, "Awake");
			if (original is GameObject) return g as T;
			return g.components[from.components.IndexOf(original as Component)] as T;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public bool kept;
		public bool prefab;
		public List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name, bool prefab = false) {
			this.name = name;
			this.prefab = prefab;
			transform = AddComponent<Transform>();
			if (!prefab) Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Send(c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T) return (T)c;
			}
			return null;
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public bool CompareTag(string t) {
			return tag == t;
		}

		public static GameObject Find(string n) {
			foreach (GameObject g in Engine.Live()) {
				if (g.name == n) return g;
			}
			return null;
		}

		public static GameObject FindWithTag(string t) {
			GameObject[] found = FindGameObjectsWithTag(t);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject FindGameObjectWithTag(string t) {
			return FindWithTag(t);
		}

		public static GameObject[] FindGameObjectsWithTag(string t) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject g in Engine.Live()) {
				if (g.tag == t) found.Add(g);
			}
			return found.ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public bool started;

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		public static void print(object message) {
			Console.WriteLine(message);
		}

		public void Invoke(string method, float time) {
			Engine.Run(this, Call(method, time));
		}

		IEnumerator Call(string method, float time) {
			yield return new WaitForSeconds(time);
			Engine.Send(this, method);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;

		/// <summary>
		/// Always world up in this stub, whatever the rotation, unlike Unity, where it turns with
		/// the object.
		/// </summary>
		public Vector3 up { get { return Vector3.up; } }

		public void Translate(float x, float y, float z, Space relativeTo) {
			position = position + new Vector3(x, y, z);
		}
	}

	public class Texture : Object {
		public Texture(string name) {
			this.name = name;
		}
	}

	public class Texture2D : Texture {
		public Texture2D(string name) : base(name) {
		}
	}

	public class Material {
		public Texture mainTexture;
		public Vector2 offset;
		public Vector2 scale;

		/// <summary>
		/// The slot name is ignored, here and in the two setters below: this always replaces
		/// mainTexture, unlike Unity, which sets the named property.
		/// </summary>
		public void SetTexture(string slot, Texture t) {
			mainTexture = t;
		}

		public void SetTextureOffset(string slot, Vector2 v) {
			offset = v;
		}

		public void SetTextureScale(string slot, Vector2 v) {
			scale = v;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class AudioSource : Component {
		public bool isPlaying = true;

		public void Pause() {
			isPlaying = false;
		}

		public void UnPause() {
			isPlaying = true;
		}
	}

	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public bool useGravity = true;
		public Vector3 velocity;
		public Vector3 force;

		public void AddForce(Vector3 f) {
			force = force + f;
		}

		public void AddExplosionForce(float power, Vector3 at, float radius, float upwardsModifier) {
			Vector3 away = transform.position - at;
			if (away.magnitude < radius) AddForce((away + Vector3.up * upwardsModifier).normalized * (power * (1 - away.magnitude / radius)));
		}
	}

	public class Camera : Component {
		/// <summary>
		/// With no object tagged MainCamera this throws NullReferenceException in this stub, unlike
		/// Unity, which gives null.
		/// </summary>
		public static Camera main { get { return GameObject.FindWithTag("MainCamera").GetComponent<Camera>(); } }

		/// <summary>
		/// No projection here: one screen pixel is one world unit around the camera's x and y,
		/// unlike Unity, which uses the camera's projection.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 s) {
			Vector3 p = transform.position;
			return new Ray { origin = new Vector3(s.x - Screen.width / 2 + p.x, s.y - Screen.height / 2 + p.y, p.z) };
		}

		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 p = transform.position;
			return new Vector3(w.x - p.x + Screen.width / 2, w.y - p.y + Screen.height / 2, w.z - p.z);
		}
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		public static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		public static List<Collider> Colliders() {
			List<Collider> found = new List<Collider>();
			foreach (Component c in Engine.Components()) {
				if (c is Collider) found.Add((Collider)c);
			}
			return found;
		}

		/// <summary>
		/// The ray has no direction in this stub: it goes along +z from its origin and hits the
		/// nearest box covering that x and y, unlike Unity, which follows the ray's direction.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity) {
			hit = new RaycastHit();
			foreach (Collider c in Colliders()) {
				Vector3 p = c.transform.position;
				float d = p.z - c.size.z / 2 - ray.origin.z;
				if (Math.Abs(ray.origin.x - p.x) <= c.size.x / 2 && Math.Abs(ray.origin.y - p.y) <= c.size.y / 2 && d >= 0 && d < maxDistance) {
					maxDistance = d;
					hit.collider = c;
				}
			}
			return !(hit.collider is null);
		}

		/// <summary>
		/// Only collider centres within the radius count in this stub, unlike Unity, which takes
		/// any collider whose volume touches the sphere.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders()) {
				if ((c.transform.position - position).magnitude <= radius) found.Add(c);
			}
			return found.ToArray();
		}

		static bool Near(float d, float a, float b, float slack) {
			return Math.Abs(d) < (a + b) / 2 + slack;
		}

		// Moves the bodies, lowest first, letting a falling one rest on what it reaches, then tells
		// every touching pair that holds a body of its contact.
		public static void Step() {
			float dt = Time.fixedDeltaTime;
			List<Collider> all = Colliders();
			List<Collider> bodies = new List<Collider>();
			foreach (Collider c in all) {
				if (c.GetComponent<Rigidbody>()) bodies.Add(c);
			}
			bodies.Sort((a, b) => (a.transform.position.y - a.size.y / 2).CompareTo(b.transform.position.y - b.size.y / 2));
			foreach (Collider c in bodies) {
				Rigidbody r = c.GetComponent<Rigidbody>();
				if (r.useGravity) r.velocity.y -= 9.81f * dt;
				r.velocity = r.velocity + r.force * (dt / r.mass);
				r.force = new Vector3(0, 0, 0);
				Vector3 p = c.transform.position + r.velocity * dt;
				float oldBottom = c.transform.position.y - c.size.y / 2, bottom = p.y - c.size.y / 2;
				bool falling = r.velocity.y < 0;
				foreach (Collider o in all) {
					Vector3 q = o.transform.position;
					float top = q.y + o.size.y / 2;
					if (o != c && falling && top <= oldBottom + 0.001f && top > bottom && Near(p.x - q.x, c.size.x, o.size.x, 0) && Near(p.z - q.z, c.size.z, o.size.z, 0)) {
						bottom = top;
						p.y = top + c.size.y / 2;
						r.velocity = new Vector3(0, 0, 0);
					}
				}
				c.transform.position = p;
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					Vector3 d = a.transform.position - b.transform.position;
					if ((a.GetComponent<Rigidbody>() || b.GetComponent<Rigidbody>()) && Near(d.x, a.size.x, b.size.x, 0.001f) && Near(d.y, a.size.y, b.size.y, 0.001f) && Near(d.z, a.size.z, b.size.z, 0.001f)) now.Add((a, b));
				}
			}
			foreach ((Collider a, Collider b) in now) {
				string message = contacts.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
				foreach (Component c in a.gameObject.components.ToArray()) Engine.Send(c, message, new Collision { gameObject = b.gameObject });
				foreach (Component c in b.gameObject.components.ToArray()) Engine.Send(c, message, new Collision { gameObject = a.gameObject });
			}
			// OnCollisionExit is never sent in this stub, unlike Unity, which sends it when a pair
			// stops touching.
			contacts = now;
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float time;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;

		/// <summary>
		/// A fixed 0.02 s per frame times timeScale in this stub, unlike Unity, where it follows
		/// the real frame time.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public enum KeyCode { None, Escape }

	public enum Space { World }

	public static class Input {
		public static KeyCode key;
		public static bool down;
		public static bool up;
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode k) {
			return k == key;
		}

		/// <summary>
		/// The button number is ignored in this stub, unlike Unity, which tracks each button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) {
			return down;
		}

		public static bool GetMouseButtonUp(int button) {
			return up;
		}
	}

	public static class PlayerPrefs {
		public static Dictionary<string, string> values = new Dictionary<string, string>();

		public static string GetString(string key) {
			string v;
			return values.TryGetValue(key, out v) ? v : "";
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}
	}

	public static class Application {
		public static int loadedLevel;

		public static void LoadLevel(string name) {
			Engine.next = name;
		}

		public static void LoadLevel(int index) {
			Engine.next = Engine.names[index];
		}

		public static void Quit() {
			Console.WriteLine("quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url) {
			Console.WriteLine("open " + url);
		}
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Random {
		static System.Random numbers = new System.Random();

		public static int Range(int min, int max) {
			return numbers.Next(min, max);
		}

		public static float Range(float min, float max) {
			return min + (float)numbers.NextDouble() * (max - min);
		}
	}

	public struct Quaternion {
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		/// <summary>
		/// A zero vector gives NaN here, unlike Unity, which returns a zero vector when the length
		/// is tiny.
		/// </summary>
		public Vector3 normalized { get { return this * (1 / magnitude); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float f) {
			return new Vector3(a.x * f, a.y * f, a.z * f);
		}

		// Turns the direction of a toward b about the origin while its length goes to b's.
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
			float ma = a.magnitude, mb = b.magnitude;
			double w = Math.Acos(Math.Clamp((a.x * b.x + a.y * b.y + a.z * b.z) / (ma * mb), -1, 1)), s = Math.Sin(w);
			if (!(s > 1e-5)) return a + (b - a) * t;
			return (a * (float)(Math.Sin((1 - t) * w) / s / ma) + b * (float)(Math.Sin(t * w) / s / mb)) * (ma + (mb - ma) * t);
		}
	}

	public static class Engine {
		public class Job {
			public Component owner;
			public IEnumerator routine;
			public float at;
		}

		public static List<GameObject> objects = new List<GameObject>();
		public static List<GameObject> doomed = new List<GameObject>();
		public static List<Job> jobs = new List<Job>();
		public static List<string> names = new List<string>();
		public static List<Action> builders = new List<Action>();
		public static string scene;
		public static string next;
		public static bool quit;

		public static void Reset() {
			objects.Clear();
			doomed.Clear();
			jobs.Clear();
			names.Clear();
			builders.Clear();
			Physics.contacts.Clear();
			PlayerPrefs.values.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			next = null;
			quit = false;
		}

		public static void AddScene(string name, Action build) {
			names.Add(name);
			builders.Add(build);
		}

		public static void Load(string name) {
			next = null;
			foreach (GameObject g in objects.ToArray()) {
				if (!g.kept) Gone(g);
			}
			Physics.contacts.Clear();
			scene = name;
			Application.loadedLevel = names.IndexOf(name);
			builders[Application.loadedLevel]();
		}

		static void Gone(GameObject g) {
			g.gone = true;
			objects.Remove(g);
		}

		public static List<GameObject> Live() {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject g in objects) {
				if (g.activeSelf) found.Add(g);
			}
			return found;
		}

		public static List<Component> Components() {
			List<Component> found = new List<Component>();
			foreach (GameObject g in Live()) found.AddRange(g.components);
			return found;
		}

		static void Guard(Action a) {
			try {
				a();
			} catch (Exception x) {
				Console.Error.WriteLine(x.InnerException ?? x);
			}
		}

		// Calls a script's message by its name, as the engine does, on a live object only.
		public static void Send(Component c, string message, params object[] args) {
			GameObject g = c.gameObject;
			// GetMethod by name finds public methods only, so a private Start or Update is never
			// called in this stub, unlike Unity, which calls private messages too.
			MethodInfo m = c.GetType().GetMethod(message);
			if (m == null || !g.activeSelf || g.gone || g.prefab) return;
			Guard(() => {
				IEnumerator routine = m.Invoke(c, args) as IEnumerator;
				if (routine != null) Run(c, routine);
			});
		}

		public static void Run(Component owner, IEnumerator routine) {
			if (!routine.MoveNext()) return;
			WaitForSeconds w = routine.Current as WaitForSeconds;
			jobs.Add(new Job { owner = owner, routine = routine, at = Time.time + (w == null ? 0 : w.seconds) });
		}

		public static void Frame() {
			foreach (Component c in Components()) {
				if (!c.started && c.gameObject.activeSelf) {
					c.started = true;
					Send(c, "Start");
				}
			}
			if (Time.timeScale > 0) {
				foreach (Component c in Components()) Send(c, "FixedUpdate");
				Physics.Step();
			}
			Time.time += Time.deltaTime;
			RaycastHit hit;
			if (Input.down && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
				foreach (Component c in hit.collider.gameObject.components.ToArray()) Send(c, "OnMouseDown");
			}
			foreach (Component c in Components()) Send(c, "Update");
			foreach (Job j in jobs.ToArray()) {
				if (j.owner.gameObject.gone) jobs.Remove(j);
				else if (j.at <= Time.time) {
					jobs.Remove(j);
					Guard(() => Run(j.owner, j.routine));
				}
			}
			foreach (GameObject g in doomed) Gone(g);
			doomed.Clear();
			if (next != null) Load(next);
			Input.down = false;
			Input.up = false;
			Input.key = KeyCode.None;
		}
	}
}

namespace UnityEngine.UI {
	public class Slider : Component {
	}

	public class Text : Component {
	}
}

namespace UnityScript.Lang {
	public class Array {
		public List<object> items = new List<object>();

		public void push(object item) {
			items.Add(item);
		}

		public object this[int index] {
			get { return items[index]; }
			set { items[index] = value; }
		}
	}
}
