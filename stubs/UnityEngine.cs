// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.UI), not Unity itself: a plain
// in-memory host with the members that the game's scripts call. The host's part is
// Application.RunFrame, which runs one frame, and Application.BuildScene, which lays out the scene
// that LoadLevel loads. Nothing is drawn, and rotation, scale and physics are not modelled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }

		/// <summary>Removes a script from its object and calls its OnDestroy.</summary>
		public static void Destroy(Object obj) {
			var component = (Component)obj;
			component.gameObject.components.Remove(component);
			component.destroyed = true;
			(component as MonoBehaviour)?.Send("OnDestroy");
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).keep = true;
		}

		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Component {
			return GameObject.all.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;
		public readonly Transform transform;
		public GameObject gameObject => this;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value) {
			active = value;
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name) {
			return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public void SendMessage(string methodName, object value = null) {
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
				script.Send(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool destroyed;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoke, started;
		readonly List<(IEnumerator routine, double until)> routines = new List<(IEnumerator, double)>();

		/// <summary>Runs the routine up to its first yield; the frame resumes it once its wait is over.</summary>
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext())
				routines.Add((routine, Time.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal void Resume() {
			foreach (var waiting in routines.ToList())
				if (!destroyed && Time.now >= waiting.until - 1e-4) {
					routines.Remove(waiting);
					StartCoroutine(waiting.routine);
				}
		}

		/// <summary>Calls a message by name, private or public, as Unity does; a script without it ignores it.</summary>
		internal void Send(string methodName, object value = null) {
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			var parameters = method.GetParameters();
			var arguments = parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType) };
			method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		}
	}

	public class Transform : Component, IEnumerable {
		Transform up;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		/// <summary>Keeps the world position, as Unity does.</summary>
		public Transform parent {
			get { return up; }
			set {
				var world = position;
				up?.children.Remove(this);
				up = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position {
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}

		/// <summary>Turns toward the target: yaw and pitch, in degrees.</summary>
		public void LookAt(Transform target) {
			var to = target.position - position;
			var yaw = Math.Atan2(to.x, to.z) * 180 / Math.PI;
			var pitch = Math.Atan2(position.y - target.position.y, Math.Sqrt(to.x * to.x + to.z * to.z)) * 180 / Math.PI;
			localEulerAngles = new Vector3((float)pitch, (float)yaw, 0);
		}

		/// <summary>The direct children, inactive ones too.</summary>
		public IEnumerator GetEnumerator() {
			return children.ToList().GetEnumerator();
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) => prefs.TryGetValue(key, out var value) && value is int number ? number : 0;
		public static float GetFloat(string key) => prefs.TryGetValue(key, out var value) && value is float number ? number : 0;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void Save() { }
		public static void DeleteAll() => prefs.Clear();
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public enum KeyCode { Escape }

	public static class Application {
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static int loadedLevel { get; private set; }

		/// <summary>The host's scene builder: lays out the scene of that number.</summary>
		public static Action<int> BuildScene;

		/// <summary>Every scene is local, so each is fully streamed.</summary>
		public static float GetStreamProgressForLevel(int levelIndex) => 1;

		public static void LoadLevel(int index) {
			Unload(g => !Root(g).keep);
			loadedLevel = index;
			BuildScene(index);
		}

		/// <summary>Ends the run: every object goes, kept ones too, and time runs at normal speed again.</summary>
		public static void Quit() {
			Unload(g => true);
			Time.timeScale = 1;
		}

		/// <summary>One frame of that many seconds with those keys pressed: Awake, Start, Update, then the coroutines.</summary>
		public static void RunFrame(float seconds, params KeyCode[] keys) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.now += Time.deltaTime;
			Input.keys = keys;
			List<MonoBehaviour> due;
			while ((due = Scripts(s => !s.awoke)).Count > 0)
				foreach (var script in due.Where(Live)) {
					script.awoke = true;
					script.Send("Awake");
				}
			foreach (var script in Scripts(s => s.enabled && !s.started).Where(Live)) {
				script.started = true;
				script.Send("Start");
			}
			foreach (var script in Scripts(s => s.started))
				if (Live(script) && script.enabled)
					script.Send("Update");
			foreach (var script in Scripts(s => true).Where(Live))
				script.Resume();
			Input.keys = new KeyCode[0];
		}

		static List<MonoBehaviour> Scripts(Func<MonoBehaviour, bool> which) {
			return Object.FindObjectsOfType<MonoBehaviour>(false).Where(which).ToList();
		}

		static bool Live(MonoBehaviour script) => !script.destroyed && script.gameObject.activeInHierarchy;

		static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

		static void Unload(Func<GameObject, bool> which) {
			foreach (var g in GameObject.all.Where(which).ToList()) {
				GameObject.all.Remove(g);
				foreach (var component in g.components.ToList())
					Object.Destroy(component);
			}
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		internal static double now;
	}

	public static class Input {
		internal static KeyCode[] keys = new KeyCode[0];

		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
	}

	public static class Debug {
		public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
	}

	public static class Mathf {
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public class Camera : Behaviour {
		/// <summary>The first enabled camera on an active object.</summary>
		public static Camera main => Object.FindObjectsOfType<Camera>(false).FirstOrDefault(c => c.enabled);
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip?.name);
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Collider : Component { }

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour { }
}
