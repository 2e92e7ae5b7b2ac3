// Stand-in for the Unity engine's objects, components and frame loop (UnityEngine): not the engine,
// only what the game's scripts call and what a host needs to drive them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		internal bool destroyed;

		public static implicit operator bool(Object o) {
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// Destroys at once in this stub; Unity's Destroy only marks the object and removes it
		/// after the current frame's update.
		/// </summary>
		public static void Destroy(Object o) {
			DestroyImmediate(o);
		}

		public static void DestroyImmediate(Object o) {
			if (!o) {
				return;
			}
			GameObject go = o as GameObject;
			if (go) {
				foreach (Transform child in go.transform) {
					DestroyImmediate(child.gameObject);
				}
				foreach (Component c in go.components.ToList()) {
					DestroyImmediate(c);
				}
				GameObject.all.Remove(go);
			}
			Behaviour b = o as Behaviour;
			if (b) {
				b.enabled = false;
				b.Send("OnDestroy");
			}
			Component comp = o as Component;
			if (comp) {
				comp.gameObject.components.Remove(comp);
			}
			o.destroyed = true;
		}

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.all.Where(g => g.active)) {
				found.Add(go);
				found.AddRange(go.components);
			}
			found = found.Where(type.IsInstanceOfType).ToList();
			Object[] result = (Object[])System.Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();

		internal List<Component> components = new List<Component>();

		public int layer;

		public string tag = "Untagged";

		public bool active = true;

		public Transform transform;

		public GameObject(string name, params Type[] types) {
			this.name = name;
			all.Add(this);
			transform = (Transform)AddComponent(typeof(Transform));
			foreach (Type t in types) {
				AddComponent(t);
			}
		}

		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }

		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }

		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.loading) {
				// While a scene loads, this stub holds Awake back until the first Step. Unity
				// calls Awake inside AddComponent, and then OnEnable, which this stub never sends.
				c.Send("Awake");
			}
			return c;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			return components.Find(type.IsInstanceOfType);
		}

		public void SetActiveRecursively(bool state) {
			active = state;
			foreach (Transform child in transform) {
				child.gameObject.SetActiveRecursively(state);
			}
		}

		public static GameObject Find(string name) {
			// Matches exact names only; Unity's Find also takes a path with slashes.
			return all.Find(g => g.active && g.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public Renderer renderer { get { return gameObject.renderer; } }

		public AudioSource audio { get { return gameObject.audio; } }

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}

		// Calls the script's own message method of that name, if it has one; a coroutine it returns runs.
		internal void Send(string message) {
			MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			object result = m == null ? null : m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			if (result is IEnumerator) {
				((MonoBehaviour)this).StartCoroutine((IEnumerator)result);
			}
		}
	}

	public class Behaviour : Component {
		private bool on = true;

		public bool enabled {
			get { return on; }
			set {
				bool wasOn = on;
				on = value;
				if (wasOn && !value) {
					Send("OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		private List<(IEnumerator routine, float until, int frame)> coroutines = new List<(IEnumerator, float, int)>();

		// Runs the coroutine to its first yield; the frame loop resumes it from a later frame on.
		public void StartCoroutine(IEnumerator routine) {
			// Returns nothing here, unlike Unity, which returns a Coroutine that a script can
			// yield on.
			Resume(routine);
		}

		public void StartCoroutine_Auto(IEnumerator routine) {
			Resume(routine);
		}

		private void Resume(IEnumerator routine) {
			if (routine.MoveNext()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				coroutines.Add((routine, wait == null ? 0 : Time.time + wait.seconds, Time.frameCount));
			}
		}

		internal void RunCoroutines() {
			var waiting = coroutines;
			coroutines = new List<(IEnumerator, float, int)>();
			foreach (var c in waiting) {
				if (c.frame == Time.frameCount || Time.time + 0.0001f < c.until) {
					coroutines.Add(c);
				} else {
					Resume(c.routine);
				}
			}
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public class Transform : Component, IEnumerable {
		private List<Transform> children = new List<Transform>();

		private Transform parentTransform;

		public Vector3 position;

		public Quaternion rotation = Quaternion.identity;

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value) {
					value.children.Add(this);
				}
			}
		}

		public IEnumerator GetEnumerator() {
			return children.ToList().GetEnumerator();
		}

		public void Rotate(Vector3 eulerAngles) {
			rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}
	}

	/// <summary>
	/// The host's side of the frame loop: each Step is one frame. A scene loads from Reset to the
	/// first Step, which wakes what it holds; a component added after that wakes at once.
	/// </summary>
	public static class Engine {
		internal static bool loading = true;

		public static void Reset() {
			loading = true;
			GameObject.all.Clear();
			Time.time = Time.deltaTime = 0;
			Time.frameCount = 0;
			Input.held.Clear();
			Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
			Input.NextFrame();
			RenderTexture.active = null;
		}

		public static void Step(float deltaTime = 0.02f) {
			Time.frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.NextFrame();
			if (loading) {
				loading = false;
				foreach (Component c in GameObject.all.SelectMany(g => g.components).ToList()) {
					c.Send("Awake");
				}
			}
			foreach (MonoBehaviour b in Live()) {
				if (!b.started) {
					b.started = true;
					b.Send("Start");
				}
			}
			foreach (MonoBehaviour b in Live()) {
				b.Send("Update");
			}
			foreach (MonoBehaviour b in Live()) {
				b.RunCoroutines();
			}
			foreach (MonoBehaviour b in Live()) {
				b.Send("LateUpdate");
			}
		}

		public static void Steps(int frames) {
			for (int i = 0; i < frames; i++) {
				Step();
			}
		}

		/// <summary>
		/// Coroutines run only for enabled behaviours on active objects. Disabling a script
		/// therefore pauses its coroutines here, while Unity keeps running them until the object is
		/// deactivated.
		/// </summary>
		private static List<MonoBehaviour> Live() {
			return GameObject.all.Where(g => g.active).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
		}
	}

	public static class Time {
		public static float deltaTime;

		public static float time;

		public static int frameCount;
	}

	/// <summary>
	/// The host puts the keys ("p") and mouse buttons ("mouse 0") held in a frame into held.
	/// </summary>
	public static class Input {
		public static HashSet<string> held = new HashSet<string>();

		public static Vector3 mousePosition;

		private static HashSet<string> now = new HashSet<string>(), last = new HashSet<string>();

		internal static void NextFrame() {
			last = now;
			now = new HashSet<string>(held);
		}

		public static bool GetKeyDown(string key) {
			return now.Contains(key) && !last.Contains(key);
		}

		public static bool GetMouseButton(int button) {
			return now.Contains("mouse " + button);
		}

		public static bool GetMouseButtonDown(int button) {
			return GetKeyDown("mouse " + button);
		}

		public static bool GetMouseButtonUp(int button) {
			return last.Contains("mouse " + button) && !now.Contains("mouse " + button);
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}
}
