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
		Screen.sleepTimeout = 0;
		Program.Start ();
	}

	static void Run (params string[] lines) {
		foreach (string line in lines) {
			Program.Run (line);
		}
	}

	static GameObject Find (string name) => Engine.Objects.First (g => g.name == name);
	static bool Shows (string name) => Find (name).activeInHierarchy;
	static string Three (string name) => string.Concat (Enumerable.Range (1, 3).Select (i => Shows (name + " " + i) ? 1 : 0));
	static bool Locked (int level) => Find ("Level " + level).transform.GetChild (0).gameObject.activeSelf;
	static bool Muted => Find ("Main Camera").GetComponent<AudioSource> ().mute;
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
		Assert.True (Engine.Quit);
		GameObject loading = Find ("Loading");
		Run ("OnPlay");
		Assert.True (loading.activeSelf);
		Assert.Equal ("Jeep_Selection", Engine.Scene);
		Assert.Equal (6, Count ("sound: click"));
	}
}
