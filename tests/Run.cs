using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is global: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the player's start in this process, in a new home, and keeps what it prints and logs.
/// </summary>
static class Run {
	public static StringWriter log, output;
	public static string home;

	// The last game quits first. saved holds lines of the save file, as an earlier launch would have left them.
	public static void Launch (params string[] saved) {
		Application.Quit ();
		home = Directory.CreateTempSubdirectory ().FullName;
		Environment.SetEnvironmentVariable ("HOME", home);
		File.WriteAllLines (Path.Combine (home, ".playerprefs"), saved);
		Relaunch ();
	}

	// Launches and taps playButton into Level001.
	public static void Play (params string[] saved) {
		Launch (saved);
		Do ("wait 1", "tap playButton", "wait 1");
	}

	public static void Relaunch () {
		log = new StringWriter ();
		output = new StringWriter ();
		Console.SetError (log);
		Console.SetOut (output);
		Player.Start ();
	}

	// Plays the lines; false once the game has quit.
	public static bool Do (params string[] lines) {
		bool on = true;
		foreach (string line in lines) {
			on = Player.Do (line);
		}
		return on;
	}

	public static string Show () {
		int at = output.GetStringBuilder ().Length;
		Player.Do ("show");
		return output.ToString ().Substring (at);
	}

	public static string Text (string name) {
		return GameObject.Find (name).GetComponent<Text> ().text;
	}
}
