/*
 * Plays the example's commands through Program.Run and checks the open scene, its objects,
 * PlayerPrefs, the time scale and the captured console output. The constructor resets the static
 * state a test can change before Program.Start loads the menu, so one case's pauses or unlocks do
 * not leak into the next. The helpers look objects up by name in Engine.Objects, which holds only
 * the open scene after each load.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each case starts from a fresh MainMenu, as the program does, and plays the example's commands.
public class GameTests {

	StringWriter output = new StringWriter ();

	public GameTests () {
		Console.SetOut (output);
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		// Zero first, so the MainMenu case proves the menu itself sets the never-sleep value.
		Screen.sleepTimeout = 0;
		Program.Start ();
	}

	static void Run (params string[] lines) {
		foreach (string line in lines) {
			Program.Run (line);
		}
	}

	/// <summary>
	/// Searches inactive objects too and throws when the name is absent; Load clears the list, so
	/// only the open scene's objects match.
	/// </summary>
	static GameObject Find (string name) => Engine.Objects.First (g => g.name == name);
	static bool Shows (string name) => Find (name).activeInHierarchy;
	/// <summary>
	/// One digit per numbered object, 1 when active in the hierarchy: "010" means only the second
	/// shows.
	/// </summary>
	static string Three (string name) => string.Concat (Enumerable.Range (1, 3).Select (i => Shows (name + " " + i) ? 1 : 0));
	static bool Locked (int level) => Find ("Level " + level).transform.GetChild (0).gameObject.activeSelf;
	static bool Muted => Find ("Main Camera").GetComponent<AudioSource> ().mute;
	/// <summary>
	/// Pieces after splitting minus one: two matches split the output into three pieces, giving 2.
	/// </summary>
	int Count (string text) => output.ToString ().Split (text).Length - 1;

	[Fact]
	public void MainMenu () {
		Assert.Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Run ("key Escape");
		Assert.True (Shows ("Exit"));
		Run ("OnNo");
		Assert.False (Shows ("Exit"));
		Run ("OnExit");
		Assert.True (Shows ("Exit"));
		Run ("OnRateUs", "OnMoreApps");
		Assert.Equal (1, Count ("open: https://play.google.com/store/apps/details?id="));
		Assert.Equal (1, Count ("open: https://play.google.com/store/apps/developer?id="));
		Run ("OnYes");
		// Main's loop would stop here, but Run does not check Quit, so the case goes on playing
		// commands.
		Assert.True (Engine.Quit);
		// Kept before OnPlay because the load that follows clears Engine.Objects and builds a new
		// scene with its own Loading object.
		GameObject loading = Find ("Loading");
		Run ("OnPlay");
		Assert.True (loading.activeSelf);
		Assert.Equal ("Jeep_Selection", Engine.Scene);
		Assert.Equal (6, Count ("sound: click"));
	}

	[Fact]
	public void JeepSelection () {
		Run ("OnPlay", "OnPrevious");
		Assert.Equal ("100", Three ("Jeep"));
		Run ("OnNext");
		Assert.Equal ("010", Three ("Jeep"));
		Run ("OnNext", "OnNext");
		Assert.Equal ("001", Three ("Jeep"));
		Run ("OnBack");
		Assert.Equal ("MainMenu", Engine.Scene);
		Run ("OnPlay", "OnNext", "OnSelect");
		Assert.Equal (1, PlayerPrefs.GetInt ("Jeep"));
		Assert.Equal ("LevelSelection", Engine.Scene);
	}

	[Fact]
	public void LevelSelection () {
		Run ("OnPlay", "OnSelect");
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockLevels"));
		Assert.False (Locked (1));
		Assert.True (Locked (2));
		Run ("OnPlay", "OnLevelSelect 2");
		Assert.Equal ("LevelSelection", Engine.Scene);
		Assert.Equal (2, Count ("sound: click"));
		Run ("OnBack");
		Assert.Equal ("MainMenu", Engine.Scene);
		Run ("OnPlay", "OnSelect", "OnLevelSelect 1");
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelNo"));
		Assert.Equal ("GamePlay", Engine.Scene);
		Assert.Equal (7, Count ("sound: click"));
	}

	[Fact]
	public void LevelStart () {
		Run ("OnPlay", "OnNext", "OnSelect", "OnLevelSelect 1");
		Assert.Equal ("010", Three ("Jeep"));
		Assert.Equal ("010", Three ("Car Camera"));
		Assert.Equal ("010", Three ("Camera Button"));
		Assert.Same (Find ("Jeep 2").transform, Find ("RCC Camera").GetComponent<RCC_Camera> ().playerCar);
		Assert.Equal ("Night", RenderSettings.skybox.name);
		PlayerPrefs.SetInt ("UnlockLevels", 2);
		Run ("OnHome", "OnPlay", "OnSelect", "OnLevelSelect 2");
		Assert.Equal ("Day", RenderSettings.skybox.name);
		Assert.True (Shows ("Level 2"));
		Assert.False (Shows ("Level 1"));
		Transform start = Find ("Level 2").transform.GetChild (0);
		Assert.Equal (start.position, Find ("Jeep 1").transform.position);
		Assert.Equal (start.rotation, Find ("Jeep 1").transform.rotation);
		// Counts a console line reading just 2, which newlines on both sides keep from matching
		// 12.
		Assert.Equal (1, Count ("\n2\n"));
	}

	[Fact]
	public void Parking () {
		// "enter target" runs one frame and "wait 0.3" fifteen, so the dialog is still hidden 16
		// frames in and shows by frame 26, after "wait 0.2" adds ten.
		Run ("OnPlay", "OnSelect", "OnLevelSelect 1", "enter target", "wait 0.3");
		Assert.False (Shows ("levelComplete"));
		Run ("wait 0.2");
		Assert.True (Shows ("levelComplete"));
		Assert.True (Muted);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (2, PlayerPrefs.GetInt ("UnlockLevels"));
		Run ("OnNext");
		Assert.True (Shows ("Level 2"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void RateUsAndUnlocks () {
		PlayerPrefs.SetInt ("UnlockLevels", 3);
		Run ("OnPlay", "OnSelect", "OnLevelSelect 3", "enter target", "wait 1");
		Assert.True (Shows ("RateUs"));
		Assert.False (Shows ("levelComplete"));
		Run ("OnRateUsDisable");
		Assert.True (Shows ("levelComplete"));
		Assert.True (Muted);
		Run ("wait 0.1");
		Assert.True (Shows ("RateUs"));
		Assert.Equal (4, PlayerPrefs.GetInt ("UnlockLevels"));
		Assert.Equal (4, PlayerPrefs.GetInt ("LevelNo"));
		// Replaying level 2 after level 3 leaves UnlockLevels at 4, and at level 15 it stays 15
		// while OnNext shows level 15 again.
		Run ("OnHome", "OnPlay", "OnSelect", "OnLevelSelect 2", "enter target", "wait 1");
		Assert.False (Shows ("RateUs"));
		Assert.Equal (4, PlayerPrefs.GetInt ("UnlockLevels"));
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelNo"));
		PlayerPrefs.SetInt ("UnlockLevels", 15);
		Run ("OnHome", "OnPlay", "OnSelect", "OnLevelSelect 15", "enter target", "wait 1");
		Assert.Equal (15, PlayerPrefs.GetInt ("UnlockLevels"));
		Assert.Equal (15, PlayerPrefs.GetInt ("LevelNo"));
		Run ("OnNext");
		Assert.True (Shows ("Level 15"));
	}

	[Fact]
	public void InLevelMenu () {
		Run ("OnPlay", "OnSelect", "OnLevelSelect 1", "OnPause");
		Assert.True (Shows ("pauseDialog"));
		Assert.True (Muted);
		Assert.Equal (0, Time.timeScale);
		Run ("OnResume");
		Assert.False (Shows ("pauseDialog"));
		Assert.False (Muted);
		Assert.Equal (1, Time.timeScale);
		Run ("OnLevelFail", "OnLevelComplete", "OnPause", "OnRateUs");
		Assert.True (Shows ("levelFail"));
		Assert.True (Shows ("levelComplete"));
		Assert.False (Muted);
		Assert.Equal (1, Count ("open: https://play.google.com/store/apps/details?id="));
		Run ("OnRestart");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shows ("pauseDialog"));
		Run ("OnPause", "OnHome");
		Assert.Equal ("MainMenu", Engine.Scene);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void WheelsOffTheGround () {
		// Counting one frame per "air" command, the wheels are off the ground 246 frames (4.92 s)
		// without a fail and 256 frames (5.12 s) with one; the earlier 4 s in the air did not
		// carry over past the grounded spell.
		Run ("OnPlay", "OnSelect", "OnLevelSelect 1", "air", "wait 4", "ground", "wait 3");
		Assert.False (Shows ("levelFail"));
		Run ("air", "wait 4.9");
		Assert.False (Shows ("levelFail"));
		Run ("wait 0.2");
		Assert.True (Shows ("levelFail"));
		Assert.True (Muted);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void TimedTrigger () {
		Run ("OnPlay", "OnSelect", "OnLevelSelect 1", "enter Untagged", "wait 16");
		Assert.False (Shows ("levelComplete"));
		Assert.False (Shows ("Ramp"));
		// After "enter trigger" the barriers still show at 746 frames (14.92 s) and are gone, with
		// the ramp shown, by 756 frames (15.12 s).
		Run ("enter trigger", "wait 14.9");
		Assert.True (Shows ("Barrier 1"));
		Run ("wait 0.2");
		Assert.False (Shows ("Barrier 1"));
		Assert.False (Shows ("Barrier 2"));
		Assert.True (Shows ("Ramp"));
	}
}
