// Stand-in for the Unity engine (UnityEngine), which can't run here: the members that the game's
// scripts call, with Unity's order of Awake, OnEnable, Start, Update and coroutines, messages,
// scenes and prefabs. Engine holds the hooks with which the start and the tests load scenes, run
// frames, press keys and make objects touch. Nothing is drawn; an impulse changes a velocity and
// there is no other physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) {
			return Dead(a) ? Dead(b) : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		static bool Dead(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		// A live copy; its fields that pointed into the original point into the copy.
		public static Object Instantiate(Object original) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			// The cast limits Instantiate to GameObjects. Unity also accepts a lone component,
			// copies its whole object and returns the copied component.
			GameObject go = Engine.Copy((GameObject)original, copies);
			go.name += "(Clone)";
			foreach (MonoBehaviour b in copies.Values.OfType<MonoBehaviour>()) {
				for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = f.GetValue(b) as Object;
						if (value != null && copies.ContainsKey(value)) {
							f.SetValue(b, copies[value]);
						}
					}
				}
			}
			if (go.activeInHierarchy) {
				Engine.Wake(go);
			}
			return go;
		}

		/// <summary>
		/// Destroy works at once, sends no OnDestroy and takes only a GameObject. Unity defers
		/// destruction to the end of the frame, calls OnDestroy and also destroys single
		/// components.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject go = (GameObject)obj;
			if (go == null) {
				return;
			}
			if (go.activeInHierarchy) {
				Engine.Sleep(go);
			}
			go.transform.parent = null;
			Engine.Remove(go);
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) {
				Engine.Wake(this);
			}
			if (was && !activeInHierarchy) {
				Engine.Sleep(this);
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
				received |= Engine.Call(b, methodName, value);
			}
			if (!received) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name) {
			return Engine.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>
		/// A tag that no object carries gives null here. Unity throws for a tag not defined in its
		/// tag list.
		/// </summary>
		public static GameObject FindWithTag(string tag) {
			return Engine.Objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D>(); }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component Copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 position;
		Transform up;
		List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return up; }
			set {
				if (up != null) {
					up.children.Remove(this);
				}
				up = value;
				if (value != null) {
					value.children.Add(this);
				}
			}
		}

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// Setting enabled here only writes the field. Unity sends OnEnable or OnDisable when it
		/// changes on an active object.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.Routine r = new Engine.Routine { owner = this, steps = routine };
			if (Engine.Advance(r)) {
				Engine.Routines.Add(r);
			}
		}

		public void StartCoroutine(string methodName) {
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Application {
		public static string loadedLevelName;

		public static void LoadLevel(string name) {
			Engine.NextLevel = name;
		}

		public static void LoadLevelAdditive(string name) {
			Engine.NextAdditive.Add(name);
		}

		public static void Quit() {
			Console.WriteLine("Application: quit");
			Engine.Quit = true;
		}

		public static void OpenURL(string url) {
			Console.WriteLine("Application: open " + url);
		}
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, int> values = new Dictionary<string, int>();
		internal static string file;

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static int GetInt(string key) {
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
			// The file is rewritten on every SetInt. Unity writes PlayerPrefs to disk on quit or
			// on PlayerPrefs.Save.
			if (file != null) {
				File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
			}
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("ERROR: " + message);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) {
			return Engine.Keys.Contains(key);
		}
	}

	public static class Random {
		/// <summary>
		/// Seeded with 0, and reseeded by Reset, so every run draws the same numbers, unlike Unity,
		/// whose seed differs between runs.
		/// </summary>
		internal static System.Random generator = new System.Random(0);

		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}
	}

	public class AudioClip : Object {
		public float length;

		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		double end;

		// Plays for the clip's length of unscaled time, not counting time while the listener is paused.
		public bool isPlaying {
			get { return Engine.Clock < end; }
		}

		public void Play() {
			end = Engine.Clock + clip.length;
			Console.WriteLine("Audio: playing " + clip.name);
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>
	/// Vector3 carries no coordinates here, so positions are copied but hold nothing, unlike
	/// Unity's x, y and z.
	/// </summary>
	public struct Vector3 {
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public enum ForceMode2D { Impulse }

	public class Rigidbody2D : Component {
		public Vector2 velocity;

		public void AddForce(Vector2 force, ForceMode2D mode) {
			// The impulse is added straight to the velocity, as for a mass of 1, and the mode is
			// ignored. Unity divides an impulse by the body's mass.
			velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
		}
	}

	public class Collider2D : Component {
	}

	public struct Color {
		public static readonly Color red = new Color("red");
		public static readonly Color white = new Color("white");
		public static readonly Color yellow = new Color("yellow");
		string name;

		Color(string name) {
			this.name = name;
		}

		/// <summary>
		/// Prints the colour's name, where Unity's Color prints its RGBA values.
		/// </summary>
		public override string ToString() {
			return name;
		}
	}

	// The host's part: scenes, frames, keys and touches.
	public static class Engine {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double wait;
		}

		const float Step = 0.05f;
		public static bool Quit;
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static List<GameObject> Objects = new List<GameObject>();
		internal static List<Routine> Routines = new List<Routine>();
		internal static HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> NextKeys = new HashSet<KeyCode>();
		internal static string NextLevel;
		internal static List<string> NextAdditive = new List<string>();
		internal static double Clock;

		// A fresh engine; PlayerPrefs are kept in prefsFile when one is named, else in memory.
		public static void Reset(string prefsFile = null) {
			Objects.Clear();
			Routines.Clear();
			NextKeys.Clear();
			NextAdditive.Clear();
			NextLevel = null;
			Quit = false;
			Clock = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Random.generator = new System.Random(0);
			PlayerPrefs.file = prefsFile;
			PlayerPrefs.values = prefsFile != null && File.Exists(prefsFile)
				? File.ReadAllLines(prefsFile).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
				: new Dictionary<string, int>();
			Localization.language = "English";
			PathologicalGames.PoolManager.Pools.Clear();
			AdNetwork.Shown = 0;
			GooglePlayGames.PlayGamesPlatform.best.Clear();
			GooglePlayGames.PlayGamesPlatform.friends.Clear();
		}

		// Loads a scene at once, as the host loads the first one.
		public static void Load(string scene) {
			Application.LoadLevel(scene);
			LoadPending();
		}

		// Makes a prefab: a template outside the scene, never updated or found.
		public static GameObject Prefab(GameObject go) {
			Objects.Remove(go);
			foreach (Transform t in go.transform) {
				Prefab(t.gameObject);
			}
			return go;
		}

		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds / Step) && !Quit; i++) {
				Frame();
			}
		}

		// The key is down in the next frame.
		public static void Press(KeyCode key) {
			NextKeys.Add(key);
		}

		public static void Touch(GameObject a, GameObject b) {
			StartAll();
			foreach (MonoBehaviour m in a.components.OfType<MonoBehaviour>().ToList()) {
				Call(m, "OnTriggerEnter2D", b.GetComponent<Collider2D>());
			}
			foreach (MonoBehaviour m in b.components.OfType<MonoBehaviour>().ToList()) {
				Call(m, "OnTriggerEnter2D", a.GetComponent<Collider2D>());
			}
		}

		static void Frame() {
			Time.deltaTime = Step * Time.timeScale;
			if (!AudioListener.pause) {
				Clock += Step;
			}
			Keys = NextKeys;
			NextKeys = new HashSet<KeyCode>();
			List<Routine> due = Routines.ToList();
			StartAll();
			foreach (MonoBehaviour b in Live()) {
				if (b.started) {
					Call(b, "Update");
				}
			}
			foreach (Routine r in due) {
				r.wait -= Time.deltaTime;
				if (Routines.Contains(r) && r.wait <= 0.0001 && !Advance(r)) {
					Routines.Remove(r);
				}
			}
			Keys.Clear();
			LoadPending();
		}

		static IEnumerable<MonoBehaviour> Live() {
			return Objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>().ToList())
				.Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy);
		}

		static void StartAll() {
			foreach (MonoBehaviour b in Live()) {
				if (!b.started) {
					b.started = true;
					Call(b, "Start");
				}
			}
		}

		static void LoadPending() {
			List<string> scenes = NextAdditive;
			NextAdditive = new List<string>();
			if (NextLevel != null) {
				foreach (GameObject go in Objects.Where(go => go.transform.parent == null && !go.kept).ToList()) {
					Object.Destroy(go);
				}
				Application.loadedLevelName = NextLevel;
				scenes.Insert(0, NextLevel);
				NextLevel = null;
			}
			foreach (string scene in scenes) {
				List<GameObject> before = Objects.ToList();
				Scenes[scene]();
				foreach (GameObject go in Objects.Except(before).Where(go => go.transform.parent == null).ToList()) {
					if (go.active && !go.destroyed) {
						Wake(go);
					}
				}
			}
		}

		internal static bool Advance(Routine r) {
			if (!r.steps.MoveNext()) {
				return false;
			}
			WaitForSeconds w = r.steps.Current as WaitForSeconds;
			r.wait = w == null ? 0 : w.seconds;
			return true;
		}

		internal static bool Call(MonoBehaviour b, string method, object value = null) {
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) {
				return false;
			}
			try {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		internal static void Wake(GameObject go) {
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) {
				if (!b.awoken) {
					b.awoken = true;
					Call(b, "Awake");
				}
				if (b.enabled) {
					Call(b, "OnEnable");
				}
			}
			foreach (Transform t in go.transform) {
				if (t.gameObject.active) {
					Wake(t.gameObject);
				}
			}
		}

		internal static void Sleep(GameObject go) {
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) {
				Routines.RemoveAll(r => r.owner == b);
				if (b.enabled) {
					Call(b, "OnDisable");
				}
			}
			foreach (Transform t in go.transform) {
				if (t.gameObject.active) {
					Sleep(t.gameObject);
				}
			}
		}

		internal static void Remove(GameObject go) {
			go.destroyed = true;
			foreach (Component c in go.components) {
				c.destroyed = true;
			}
			Objects.Remove(go);
			foreach (Transform t in go.transform) {
				Remove(t.gameObject);
			}
		}

		internal static GameObject Copy(GameObject original, Dictionary<Object, Object> copies) {
			GameObject go = new GameObject(original.name);
			go.tag = original.tag;
			go.active = original.active;
			go.transform.position = original.transform.position;
			copies[original] = go;
			copies[original.transform] = go.transform;
			foreach (Component c in original.components.Where(c => !(c is Transform))) {
				Component copy = c.Copy();
				copy.gameObject = go;
				go.components.Add(copy);
				copies[c] = copy;
				if (copy is MonoBehaviour b) {
					b.awoken = b.started = false;
				}
			}
			foreach (Transform t in original.transform) {
				Copy(t.gameObject, copies).transform.parent = go.transform;
			}
			return go;
		}
	}
}
