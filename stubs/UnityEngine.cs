// Stand-in for the Unity engine, not the engine: only the API that src/ and the example call, and a
// plain player loop (Engine) that runs the open scene's scripts frame by frame, 50 frames a second.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static Object[] FindObjectsOfType (Type type) {
			Object[] found = Engine.Objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).Where (type.IsInstanceOfType).ToArray ();
			Object[] typed = (Object[])Array.CreateInstance (type, found.Length);
			Array.Copy (found, typed, found.Length);
			return typed;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.Objects.Add (this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			active = value;
		}

		/// <summary>
		/// Unity calls Awake as soon as it adds a component to an active object; here Awake waits
		/// for the next Load or Frame.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		/// <summary>
		/// Unity reports an error when no script has the method; here Engine.Call just skips it.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ()) {
				Engine.Call (b, methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component {
		/// <summary>
		/// A plain field, unlike Unity, where position is in world space and moves with the parent;
		/// here parents don't affect it.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform GetChild (int index) => children[index];
		public Transform FindChild (string name) => children.FirstOrDefault (c => c.gameObject.name == name);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () => $"({x}, {y}, {z})";
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public static void print (object message) => Console.WriteLine (message);

		public void StartCoroutine (string methodName) {
			Engine.Routine routine = new Engine.Routine { owner = this, name = methodName, body = (IEnumerator)Engine.Call (this, methodName) };
			Engine.Routines.Add (routine);
			Engine.Step (routine);
		}

		public void StopCoroutine (string methodName) {
			Engine.Routines.RemoveAll (r => r.owner == this && r.name == methodName);
		}
	}

	public class Collider : Component { }
	public class AudioClip : Object { }
	public class Material : Object { }
	public class Sprite : Object { }

	public class Camera : Component {
		public static Camera main => ((Camera[])FindObjectsOfType (typeof (Camera))).FirstOrDefault (c => c.gameObject.tag == "MainCamera");
	}

	public class AudioSource : Component {
		public bool mute;

		public void PlayOneShot (AudioClip clip) {
			if (!mute) {
				Console.WriteLine ("sound: " + clip.name);
			}
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class RenderSettings {
		public static Material skybox;
	}

	public static class Application {
		public static void OpenURL (string url) => Console.WriteLine ("open: " + url);
		public static void Quit () => Engine.Quit = true;
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		/// <summary>
		/// Unity's GetKey stays true while the key is held; here a key counts only for the one
		/// frame before Engine.Frame clears it.
		/// </summary>
		public static bool GetKey (KeyCode key) => key == Engine.Key;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory, unlike Unity, which saves them to disk; only ints are kept.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) => ints.TryGetValue (key, out int value) ? value : 0;
		public static void SetInt (string key, int value) => ints[key] = value;
		public static void DeleteAll () => ints.Clear ();
	}

	/// <summary>
	/// The host's part: the open scene's objects, its coroutines, and the loop that calls the scripts.
	/// SetUp builds the scene of the given name; Load wakes and starts its scripts at once.
	/// </summary>
	public static class Engine {
		public class Routine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public double resumeAt;
		}

		public static List<GameObject> Objects = new List<GameObject> ();
		public static List<Routine> Routines = new List<Routine> ();
		public static Action<string> SetUp;
		public static string Scene, Next;
		public static KeyCode Key;
		public static bool Quit;
		static double time;

		public static void Load (string scene) {
			Objects.Clear ();
			Routines.Clear ();
			RenderSettings.skybox = null;
			Scene = scene;
			SetUp (scene);
			Wake ();
		}

		static void Wake () {
			for (bool again = true; again;) {
				again = false;
				foreach (MonoBehaviour b in Behaviours ().Where (b => !b.awoken)) {
					b.awoken = again = true;
					Call (b, "Awake");
				}
			}
			foreach (MonoBehaviour b in Behaviours ().Where (b => !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
		}

		public static void Frame () {
			Wake ();
			// FixedUpdate runs once per frame here; Unity runs it zero or more times a frame to
			// keep to its fixed step.
			if (Time.timeScale > 0) {
				foreach (MonoBehaviour b in Behaviours ()) {
					Call (b, "FixedUpdate");
				}
			}
			foreach (MonoBehaviour b in Behaviours ()) {
				Call (b, "Update");
			}
			foreach (Routine r in Routines.Where (r => r.resumeAt <= time).ToList ()) {
				Step (r);
			}
			Key = KeyCode.None;
			time += 0.02 * Time.timeScale;
			if (Next != null) {
				string scene = Next;
				Next = null;
				Load (scene);
			}
		}

		static MonoBehaviour[] Behaviours () => (MonoBehaviour[])Object.FindObjectsOfType (typeof (MonoBehaviour));

		public static object Call (object target, string method, params object[] args) {
			try {
				return target.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Log (e.InnerException);
				return null;
			}
		}

		internal static void Step (Routine r) {
			try {
				if (r.body.MoveNext ()) {
					r.resumeAt = time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
				} else {
					Routines.Remove (r);
				}
			} catch (Exception e) {
				Log (e);
				Routines.Remove (r);
			}
		}

		static void Log (Exception e) => Console.WriteLine ("exception: " + e.GetType ().Name + ": " + e.Message);
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene (string sceneName) {
			Engine.Next = sceneName;
		}
	}
}
