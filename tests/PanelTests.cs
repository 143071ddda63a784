/*
 * Checks the level's panels and overlays through Run: pausing, the garage and settings panels with
 * their ten-second timeout, the distance marker, the sky following the camera, and keys that
 * capture the screen, hide and show the controls and write progress.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PanelTests {
	[Fact]
	public void PauseStopsGameTimeAndALevelEnteredPausedShowsPlay () {
		Run.Play ();
		// With the game paused, the garage panel is still open after eleven seconds, so its
		// timeout runs on game time.
		Run.Do ("tap showGarrage", "tap Pause");
		string screen = Run.Show ();
		Assert.Contains ("[Play]", screen);
		Assert.DoesNotContain ("[Pause]", screen);
		string fuel = Run.Text ("fuelPercentageText");
		Run.Do ("drive 2", "wait 11");
		Assert.Equal (fuel, Run.Text ("fuelPercentageText"));
		Assert.Contains ("[hideGarrage]", Run.Show ());
		Run.Do ("tap Play");
		Assert.Equal (1, Time.timeScale);
		Assert.Contains ("[Pause]", Run.Show ());
		// Leaving for the menu while paused and coming back must enter the level paused, with Play
		// shown.
		Run.Do ("tap Pause", "tap showSettings", "tap BackToMenu", "wait 1", "tap playButton", "wait 1");
		Assert.Contains ("[Play]", Run.Show ());
	}

	[Fact]
	public void PanelsOpenAndCloseOnTapOrAfterTenSeconds () {
		Run.Play ();
		foreach (string[] panel in new[] { new[] { "showGarrage", "hideGarrage", "vehicleFour" }, new[] { "showSettings", "hideSettings", "BackToMenu" } }) {
			// At 9.9 seconds the panel is still open; 0.2 more passes ten and it closes by itself.
			Run.Do ("tap " + panel[0], "wait 9.9");
			string screen = Run.Show ();
			Assert.Contains ("[" + panel[1] + "]", screen);
			Assert.Contains ("[" + panel[2] + "]", screen);
			Assert.DoesNotContain ("[" + panel[0] + "]", screen);
			Run.Do ("wait 0.2");
			Assert.DoesNotContain ("[" + panel[1] + "]", Run.Show ());
			Run.Do ("tap " + panel[0], "tap " + panel[1]);
			screen = Run.Show ();
			Assert.DoesNotContain ("[" + panel[1] + "]", screen);
			Assert.Contains ("[" + panel[0] + "]", screen);
		}
	}

	[Fact]
	public void DistanceShowsTheWayToTheFinishFromBesideTheVehicle () {
		Run.Play ();
		Assert.Equal ("4995.0", Run.Text ("distanceText"));
		Run.Do ("drive 2", "wait 0.1");
		Assert.Equal ("4895.0", Run.Text ("distanceText"));
		Transform distance = GameObject.Find ("Distance").transform;
		// The marker sits 2 up and 2 across from fuelPosition and turns to face the finish.
		Assert.Equal (GameObject.Find ("fuelPosition").transform.position + new Vector3 (2, 2, 0), distance.position);
		Assert.Equal (Quaternion.LookRotation (GameObject.Find ("finish").transform.position - distance.position), distance.rotation);
	}

	[Fact]
	public void SkyTurnsWithTheCameraAndWaitsWithoutOne () {
		Run.Play ();
		Transform camera = GameObject.Find ("MainCamera").transform;
		camera.rotation = new Quaternion (0, 0.6f, 0, 0.8f);
		Run.Do ("wait 0.1");
		Assert.Equal (camera.rotation, GameObject.Find ("sky").transform.rotation);
		// With the camera destroyed, frames must still pass without an exception.
		UnityEngine.Object.Destroy (camera.gameObject);
		Run.Do ("wait 0.1");
		Assert.DoesNotContain ("Exception", Run.log.ToString ());
	}

	[Fact]
	public void DebugKeysCaptureHideShowAndSetProgress () {
		Run.Play ();
		string pictures = Environment.GetFolderPath (Environment.SpecialFolder.MyPictures, Environment.SpecialFolderOption.DoNotVerify);
		// Before F1 the pictures folder does not exist and the capture logs an error; after F1
		// exactly one file appears there.
		Run.Do ("key Y");
		Assert.Contains ("Error : ", Run.log.ToString ());
		Assert.False (Directory.Exists (pictures));
		Run.Do ("key F1", "key Y");
		string image = Assert.Single (Directory.GetFiles (pictures));
		Assert.Contains ("Success : " + image, Run.log.ToString ());
		byte[] bmp = File.ReadAllBytes (image);
		// Bytes 18 and 22 of a BMP header hold width and height, here 800 by 500.
		Assert.Equal (800, BitConverter.ToInt32 (bmp, 18));
		Assert.Equal (500, BitConverter.ToInt32 (bmp, 22));
		Run.Do ("key H");
		Assert.DoesNotContain ("[throttle]", Run.Show ());
		Run.Do ("key U");
		Assert.Contains ("[throttle]", Run.Show ());
		// L writes fixed progress, 30 km and 41 crowns, to the save file.
		Run.Do ("key L");
		string saved = File.ReadAllText (Path.Combine (Run.home, ".playerprefs"));
		Assert.Contains ("kilometers=30\n", saved);
		Assert.Contains ("stars=41\n", saved);
	}
}
