// The example, doing the host's part: it sets up the four scenes that the scripts load (the art is
// blank, named placeholders) and plays a player's commands, read one a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// One clip for every scene's button-sound field; the stub prints "sound: click" for it unless
	/// muted, which the tests count.
	/// </summary>
	static AudioClip click = new AudioClip { name = "click" };

	/// <summary>
	/// Prints the state before any input and after each command, stopping once a script sets
	/// Engine.Quit or input ends.
	/// </summary>
	public static void Main () {
		Start ();
		Show ();
		string line;
		while (!Engine.Quit && (line = Console.ReadLine ()) != null) {
			Run (line);
			Show ();
		}
	}

	/// <summary>
	/// SetUp must be assigned before Load, which calls it; Quit is reset so that calling Start
	/// again, as each test does, starts a fresh game.
	/// </summary>
	public static void Start () {
		Engine.SetUp = SetUp;
		Engine.Quit = false;
		Engine.Load ("MainMenu");
	}

	/// <summary>
	/// A button (a public method of a script in the open scene, with its int argument), "wait S",
	/// "key K", "enter TAG", "air" or "ground"; then the frames it takes, at least one.
	/// </summary>
	public static void Run (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		int frames = 1;
		try {
			switch (words[0]) {
			case "wait":
				// At 50 frames a second, "wait 0.3" gives 15 frames; a time below 0.01 rounds to 0
				// and is raised to one frame.
				frames = Math.Max (1, (int)Math.Round (double.Parse (words[1], CultureInfo.InvariantCulture) * 50));
				break;
			case "key":
				// Engine.Frame clears Key after the frame, so the key is held only during this
				// command's first frame.
				Engine.Key = Enum.Parse<KeyCode> (words[1]);
				break;
			case "enter":
				// Sends OnTriggerEnter to every script on the first active jeep, with the first
				// active collider whose object has the given tag; First throws when none match and
				// the catch prints it.
				Find<JeepScript> ().First ().gameObject.SendMessage ("OnTriggerEnter", Find<Collider> ().First (c => c.gameObject.tag == words[1]));
				break;
			case "air":
			case "ground":
				foreach (RCC_WheelCollider wheel in Find<RCC_WheelCollider> ()) {
					wheel.isGrounded = words[0] == "ground";
				}
				break;
			default:
				Button (words);
				break;
			}
		} catch (Exception e) {
			// A bad argument or failed lookup prints its message; the frames below still run.
			Console.WriteLine (e.Message);
		}
		for (int i = 0; i < frames; i++) {
			Engine.Frame ();
		}
	}

	static void Button (string[] words) {
		foreach (MonoBehaviour script in Find<MonoBehaviour> ()) {
			// DeclaredOnly skips inherited methods, so only a method the script's own class
			// declares counts as a button; the first active script declaring it wins.
			MethodInfo method = script.GetType ().GetMethod (words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (method != null) {
				// Each parameter gets words[1] as an int; a parameterless method gets an empty
				// array and words[1] is never read.
				Engine.Call (script, words[0], method.GetParameters ().Select (p => (object)int.Parse (words[1])).ToArray ());
				return;
			}
		}
		Console.WriteLine ("no button " + words[0] + " in " + Engine.Scene);
	}

	static T[] Find<T> () where T : Component => (T[])UnityEngine.Object.FindObjectsOfType (typeof (T));

	static void Show () {
		Console.WriteLine ("scene " + Engine.Scene + ", time scale " + Time.timeScale + ", skybox " + (RenderSettings.skybox?.name ?? "none"));
		foreach (GameObject root in Engine.Objects.Where (g => g.transform.parent == null)) {
			Show (root.transform, "");
		}
	}

	static void Show (Transform t, string indent) {
		// An inactive object hides its whole subtree; position shows only when not the zero
		// vector, "muted" only for a muted AudioSource.
		if (t.gameObject.activeSelf) {
			AudioSource source = t.GetComponent<AudioSource> ();
			Console.WriteLine (indent + t.gameObject.name + (t.position.Equals (new Vector3 ()) ? "" : " " + t.position) + (source != null && source.mute ? " muted" : ""));
			foreach (Transform child in t.children) {
				Show (child, indent + "  ");
			}
		}
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		GameObject g = new GameObject (name);
		g.transform.parent = parent?.transform;
		g.SetActive (active);
		return g;
	}

	static GameObject[] Three (string name, GameObject parent, bool active) => Enumerable.Range (1, 3).Select (i => Make (name + " " + i, parent, active)).ToArray ();

	static GameObject Tagged (string name, string tag) {
		GameObject g = Make (name);
		g.tag = tag;
		return g;
	}

	/// <summary>
	/// Every scene gets a Main Camera tagged MainCamera, with the AudioSource whose mute flag the
	/// tests read.
	/// </summary>
	static void SetUp (string scene) {
		GameObject camera = Tagged ("Main Camera", "MainCamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioSource> ();
		switch (scene) {
		case "MainMenu":
			MainMenuControler menu = Make ("Menu").AddComponent<MainMenuControler> ();
			menu.audio = click;
			menu.Exit = Make ("Exit", menu.gameObject, false);
			menu.loading = Make ("Loading", menu.gameObject, false);
			break;
		case "Jeep_Selection":
			SelectionScript selection = Make ("Selection").AddComponent<SelectionScript> ();
			selection.buttonaudio = click;
			selection.jeeps = Three ("Jeep", selection.gameObject, true);
			selection.loading = Make ("Loading", selection.gameObject, false);
			break;
		case "LevelSelection":
			LevelSelection levels = Make ("LevelSelection").AddComponent<LevelSelection> ();
			levels.buttonaudio = click;
			levels.Levels = Make ("Levels", levels.gameObject);
			// Each level button has a Lock child at index 0, which the tests check to see if a
			// level is locked.
			for (int i = 1; i <= 15; i++) {
				GameObject button = Make ("Level " + i, levels.Levels);
				button.AddComponent<Image> ();
				Make ("Lock", button);
			}
			levels.Loading = Make ("Loading", levels.gameObject, false);
			break;
		case "GamePlay":
			GamePlay ();
			break;
		}
	}

	static void GamePlay () {
		GameObject canvas = Make ("Canvas");
		foreach (string dialog in new[] { "pauseDialog", "RateUs", "levelComplete", "levelFail" }) {
			Make (dialog, canvas, false);
		}
		canvas.transform.FindChild ("levelComplete").gameObject.AddComponent<LevelCompleteScript> ().RateUsDialig = canvas.transform.FindChild ("RateUs").gameObject;
		GameController game = Make ("GameController").AddComponent<GameController> ();
		game.canvas = canvas;
		game.Buttonaudio = click;
		game.LoadingImage = Make ("Loading", canvas, false);
		G_Controller level = Make ("G_Controller").AddComponent<G_Controller> ();
		level.gameObject.AddComponent<CollisionScript> ();
		level.LevelSelector = Make ("LevelSelector");
		GameObject[] starts = new GameObject[15];
		for (int i = 0; i < 15; i++) {
			// Level roots start inactive, keeping their colliders out of FindObjectsOfType until
			// one is activated; level n's start lies at (10n, 0, 0), so level 2 starts at (20, 0,
			// 0).
			GameObject objects = Make ("Level " + (i + 1), level.LevelSelector, false);
			objects.AddComponent<Collider> ();
			starts[i] = Make ("Start", objects);
			starts[i].transform.position = new Vector3 (10 * (i + 1), 0, 0);
			starts[i].transform.rotation = new Quaternion (0, 1, 0, 0);
		}
		Tagged ("Target", "target").AddComponent<Collider> ();
		Tagged ("Trigger", "trigger").AddComponent<Collider> ();
		GameObject[] barriers = { Make ("Barrier 1"), Make ("Barrier 2") };
		GameObject ramp = Make ("Ramp", null, false);
		// The inactive jeeps share one start array, barriers and ramp; their four wheels are what
		// "air" and "ground" set.
		level.Jeeps = Three ("Jeep", null, false);
		foreach (GameObject jeep in level.Jeeps) {
			JeepScript script = jeep.AddComponent<JeepScript> ();
			script.Positions = starts;
			script.canvas = canvas;
			TriggerScript trigger = jeep.AddComponent<TriggerScript> ();
			trigger.objects = barriers;
			trigger.otherObjects = ramp;
			for (int i = 1; i <= 4; i++) {
				Make ("Wheel " + i, jeep).AddComponent<RCC_WheelCollider> ();
			}
		}
		level.rcc_Cams = Three ("Car Camera", null, false);
		level.camButton = Three ("Camera Button", canvas, false);
		level.RCC_Cam = Make ("RCC Camera");
		level.RCC_Cam.AddComponent<RCC_Camera> ();
		level.skyboc = new[] { new Material { name = "Day" }, new Material { name = "Night" } };
	}
}
