/*
 * Covers menu and level flow through Run: loading Level001 with the saved vehicle, going back to
 * the menu, the quit dialog and its stop of game time, links, the counter and the news text. The
 * news test instead starts the player in a separate process whose http_proxy points at a loopback
 * listener, which serves one answer and is then stopped.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class LevelTests {
	[Fact]
	public void PlayLoadsLevel001WithTheCurrentVehicleAtTheStart () {
		// The saved currentVehicle=2 must put VEHICLE-02 instead of VEHICLE-00 at vehiclePosition.
		Run.Play ("currentVehicle=2");
		GameManager gm = Singleton<GameManager>.Instance;
		Assert.IsType<ActionPhase> (gm.stateManager.GetCurrentState ());
		Assert.DoesNotContain ("playButton", Run.Show ());
		Assert.Null (GameObject.Find ("VEHICLE-00(Clone)"));
		Assert.Equal (GameObject.Find ("vehiclePosition").transform.position, GameObject.Find ("VEHICLE-02(Clone)").transform.position);
		Assert.True (gm.GetComponent<GoogleMobileAdsDemoScript> ().bannerShown);
	}

	[Fact]
	public void BackToMenuBringsTheMenuBackAndHidesTheBanner () {
		Run.Play ();
		Run.Do ("tap showSettings", "tap BackToMenu", "wait 1");
		Assert.Contains ("[playButton]", Run.Show ());
		GameManager gm = Singleton<GameManager>.Instance;
		Assert.IsType<Initial> (gm.stateManager.GetCurrentState ());
		Assert.False (gm.GetComponent<GoogleMobileAdsDemoScript> ().bannerShown);
	}

	[Fact]
	public void QuitDialogOpensOnceStopsTimeAndClosesOrQuits () {
		// The menu has no controls to bring back.
		Run.Launch ();
		// Any exception from this round trip through the dialog on the menu would show in the log.
		Run.Do ("wait 1", "key Escape", "tap exitNoButton", "wait 0.1", "tap playButton", "wait 1");
		Assert.DoesNotContain ("Exception", Run.log.ToString ());
		GameObject controls = GameObject.Find ("vehicleControlsWindowGUI");
		foreach (string close in new[] { "key Escape", "tap exitNoButton" }) {
			// Escape then Z must leave a single dialog, time at scale 0 and the controls hidden;
			// each close path is then checked to undo all three.
			Run.Do ("key Escape", "key Z");
			Assert.Single (Regex.Matches (Run.Show (), "exitNoButton"));
			Assert.Equal (0, Time.timeScale);
			Assert.False (controls.activeInHierarchy);
			Run.Do (close, "wait 0.1");
			Assert.DoesNotContain ("exitNoButton", Run.Show ());
			Assert.Equal (1, Time.timeScale);
			Assert.True (controls.activeInHierarchy);
		}
		Run.Do ("drive 2", "key Z");
		// Tapping yes quits, and by then the five crowns from driving are in the save file.
		Assert.False (Run.Do ("tap exitYesButton"));
		Assert.Contains ("stars=5", File.ReadAllText (Path.Combine (Run.home, ".playerprefs")));
	}

	[Fact]
	public void LinksOpenTheirAddresses () {
		Run.Launch ();
		Run.Do ("wait 1", "key Escape", "tap moreGamesButton", "tap exitRateMeButton");
		Assert.Contains ("OpenURL http://www.example.com/games\nOpenURL market://details?id=com.example.drive\n", Run.output.ToString ());
	}

	[Fact]
	public void CounterCountsToAHundredAndStops () {
		Run.Launch ();
		Run.Do ("wait 1");
		// About ten counts a second: 8 to 10 after one second allows for frame timing, and after
		// twelve seconds in all it holds at 100.
		Assert.InRange (int.Parse (Run.Text ("counterText")), 8, 10);
		Run.Do ("wait 11");
		Assert.Equal ("100", Run.Text ("counterText"));
	}

	// The news comes through the standard proxy setting from a listener here.
	[Fact]
	public void NewsShowsTheAnswerOrKeepsItsTextOnAnError () {
		var listener = new TcpListener (IPAddress.Loopback, 0);
		listener.Start ();
		string proxy = "http://" + listener.LocalEndpoint;
		Task.Run (() => {
			using (TcpClient client = listener.AcceptTcpClient ()) {
				NetworkStream stream = client.GetStream ();
				var request = new StreamReader (stream);
				// Reads the request headers up to the blank line, then answers with a 12-byte
				// body.
				while (!string.IsNullOrEmpty (request.ReadLine ())) {
				}
				byte[] answer = System.Text.Encoding.ASCII.GetBytes ("HTTP/1.1 200 OK\r\nContent-Length: 12\r\nConnection: close\r\n\r\nRoad is open");
				stream.Write (answer, 0, answer.Length);
			}
		});
		Assert.Contains ("newsText: Road is open", Player (proxy)[0]);
		// With the listener stopped, the second run cannot connect, so the text keeps its default
		// and the error is logged.
		listener.Stop ();
		string[] failed = Player (proxy);
		Assert.Contains ("newsText: News", failed[0]);
		Assert.Contains ("WWW Error: ", failed[1]);
	}

	// Runs the player's start in a process of its own; gives what it prints and logs.
	static string[] Player (string proxy) {
		// Runs the assembly holding Player under dotnet so the child gets its own environment: the
		// proxy and an empty temporary HOME.
		var start = new ProcessStartInfo ("dotnet", typeof(Player).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
		start.Environment["http_proxy"] = proxy;
		start.Environment["HOME"] = Directory.CreateTempSubdirectory ().FullName;
		Process player = Process.Start (start);
		player.StandardInput.WriteLine ("wait 1");
		// The sleep gives the news request time to finish before the last frame and show print the
		// screen.
		Thread.Sleep (3000);
		player.StandardInput.WriteLine ("wait 0.1\nshow");
		player.StandardInput.Close ();
		// Index 0 is what the player printed, 1 what it logged.
		return new[] { player.StandardOutput.ReadToEnd (), player.StandardError.ReadToEnd () };
	}
}
