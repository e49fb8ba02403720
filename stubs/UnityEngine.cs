// Stand-in for the Unity engine, which no registry serves and which is not rebuilt here: only the
// engine members that src/ calls, plus Engine, the host's part (frame loop and scene loading).
// Nothing is drawn or played; Debug.Log writes to standard error, as the player's log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// The host's part: the loaded scene's objects, the frame loop and scene loading. build makes
	/// a scene's objects by name, as a project's build settings would.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static string pending;
		public static Action<string> build;
		public static string scene;

		internal static void Load(string name) { pending = name; }

		internal static GameObject[] Active() { return objects.Where(g => g.activeInHierarchy).ToArray(); }

		static MonoBehaviour[] Behaviours() { return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray(); }

		static void Send(string message) {
			foreach (MonoBehaviour b in Behaviours())
				if (b && b.started && b.enabled && b.gameObject.activeInHierarchy)
					b.Message(message);
		}

		/// <summary>
		/// One frame: first the scene load asked for since the last one (the old scene's objects and
		/// Invokes are cleared, then build makes the new one), Awake to behaviours new to an active
		/// object, Start to enabled ones not yet started, then to started ones FixedUpdate and the
		/// Rigidbodies' motion (not while time is frozen) and Update, then the Invokes that are due.
		/// </summary>
		public static void Step() {
			if (pending != null) {
				foreach (GameObject g in objects.ToArray()) Object.Destroy(g);
				invokes.Clear();
				scene = pending;
				pending = null;
				build(scene);
			}
			foreach (MonoBehaviour b in Behaviours())
				if (!b.awoken) { b.awoken = true; b.Message("Awake"); }
			foreach (MonoBehaviour b in Behaviours())
				if (b && b.enabled && !b.started) { b.started = true; b.Message("Start"); }
			// FixedUpdate runs exactly once per frame here, while Unity may run it zero or several
			// times per frame.
			if (Time.timeScale > 0f) {
				Send("FixedUpdate");
				foreach (GameObject g in Active())
					foreach (Rigidbody r in g.components.OfType<Rigidbody>())
						g.transform.position += r.velocity * Time.deltaTime;
			}
			Send("Update");
			Time.time += Time.deltaTime;
			foreach (var due in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToArray()) {
				invokes.Remove(due);
				if (due.behaviour) due.behaviour.Message(due.method);
			}
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Only this conversion treats a destroyed object as missing here. Unity also overloads ==,
		/// so there a destroyed object equals null, which this stub does not do.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Destroy takes effect at once in this stub, while Unity destroys the object at the end of
		/// the frame.
		/// </summary>
		public static void Destroy(Object o) {
			GameObject g = o as GameObject;
			if (g == null) { o.destroyed = true; return; }
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform.children.ToArray()) Destroy(child.gameObject);
			Engine.objects.Remove(g);
		}

		public static Object FindObjectOfType(Type type) {
			return Engine.Active().SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only sets the flag in this stub, while Unity also sends OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// Awake waits for the next Engine.Step in this stub, while Unity calls it inside
		/// AddComponent on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.Active().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().Where(g => g.tag == tag).ToArray(); }

		/// <summary>Calls the method on every behaviour of this object that has it.</summary>
		public void SendMessage(string methodName, object value) {
			// A method that is missing or takes a different number of parameters is skipped
			// silently here, while Unity's default logs an error when nothing receives the
			// message.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				b.Message(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the method after the given seconds of scaled time.</summary>
		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }

		internal void Message(string method, params object[] args) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetParameters().Length != args.Length) return;
			try { m.Invoke(this, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } }

		public Transform GetChild(int index) { return children[index]; }
		public Vector3 InverseTransformPoint(Vector3 point) { return Quaternion.Inverse(rotation) * (point - position); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 0f ? this * (1f / m) : zero; } }
		internal float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			Vector3 n = axis.normalized;
			double half = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask(int mask) { return new LayerMask { value = mask }; }
		public static implicit operator int(LayerMask mask) { return mask.value; }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		/// <summary>min inclusive, max exclusive.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		/// <summary>Each frame stands for a fixed 0.02 s of real time.</summary>
		public static float timeScale = 1f;
		public static float deltaTime { get { return 0.02f * timeScale; } }
		internal static float time;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static void LoadLevel(string name) { Engine.Load(name); }
		/// <summary>
		/// Only logs the link in this stub; no page is opened.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		/// <summary>
		/// Only logs in this stub, instead of closing the player as Unity does.
		/// </summary>
		public static void Quit() { Debug.Log("Quit"); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are kept in memory and only as ints, and are never written to disk as Unity's
		/// are.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
	}

	/// <summary>A box of the given size around its object's position, along the world axes.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest active, enabled BoxCollider on the mask's layers that the ray enters within
		/// maxDistance. A box the ray starts in is not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (GameObject g in Engine.Active()) {
				if ((layerMask & (1 << g.layer)) == 0) continue;
				foreach (BoxCollider box in g.components.OfType<BoxCollider>()) {
					if (!box.enabled) continue;
					float near = 0f, far = maxDistance;
					bool inside = true;
					for (int i = 0; i < 3; i++) {
						float min = g.transform.position[i] - box.size[i] / 2f, max = g.transform.position[i] + box.size[i] / 2f;
						inside &= origin[i] > min && origin[i] < max;
						if (Math.Abs(d[i]) < 1e-6f) {
							if (origin[i] < min || origin[i] > max) far = -1f;
							continue;
						}
						float t1 = (min - origin[i]) / d[i], t2 = (max - origin[i]) / d[i];
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
					}
					if (!inside && near <= far && near < hitInfo.distance)
						hitInfo = new RaycastHit { collider = box, distance = near };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>The engine moves the object by this each step.</summary>
		public Vector3 velocity;
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
	}

	public class Camera : Behaviour
	{
		public float far = 1000f;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.Load(sceneName); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour
	{
		/// <summary>
		/// Starts false in this stub, whereas Unity's Button starts interactable.
		/// </summary>
		public bool interactable;
	}
}

namespace UnityEngine.AI
{
	public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance }

	/// <summary>No nav mesh here: the desired velocity points straight at the destination on the ground plane.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float radius, speed, height, baseOffset;
		public int avoidancePriority;
		public ObstacleAvoidanceType obstacleAvoidanceType;
		Vector3? destination;

		/// <summary>
		/// The agent never moves its object in this stub, while Unity's agent moves the transform
		/// itself by default.
		/// </summary>
		public bool SetDestination(Vector3 target) { destination = target; return true; }

		public Vector3 desiredVelocity {
			get {
				if (destination == null) return Vector3.zero;
				Vector3 d = destination.Value - transform.position;
				d.y = 0f;
				return d.normalized * speed;
			}
		}
	}
}
