/*
 * Drives the level through Run commands and checks what driving changes: fuel, kilometres, crowns,
 * unlocks, the garage swap, refuelling after an empty tank, and what a relaunch reads back. Each
 * test starts from Run.Play with its own save lines.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DriveTests {
	/// <summary>
	/// Turns the shown text, such as "90%", into 90 so readings can be compared as numbers.
	/// </summary>
	static float Fuel () {
		return float.Parse (Run.Text ("fuelPercentageText").TrimEnd ('%'));
	}

	[Fact]
	public void DrivingBurnsFuelAndAddsKilometresOnlyWhileMoving () {
		Run.Play ("kilometers=1.5");
		// Starting from 1.5 km, this run ends at 2.00 km with the tank near 90%.
		Run.Do ("drive 10", "wait 0.1");
		Assert.Equal ("2.00  KM", Run.Text ("KilometersText"));
		float fuel = Fuel ();
		Assert.InRange (fuel, 89.5f, 90.5f);
		// While paused, neither waiting nor driving may change fuel or distance, so both must
		// match the readings taken before the pause.
		Run.Do ("wait 5", "tap Pause", "drive 5", "tap Play", "wait 0.1");
		Assert.Equal (fuel, Fuel ());
		Assert.Equal ("2.00  KM", Run.Text ("KilometersText"));
	}

	[Fact]
	public void EachCrownPlaysTheCoinOnceHidesAndCounts () {
		Run.Play ();
		Run.Do ("drive 2", "wait 0.1");
		Assert.Equal ("5", Run.Text ("starsText"));
		Assert.Equal (5, PlayerInfo.stars);
		// Counting log lines catches a crown that plays its sound more than once before it hides.
		Assert.Equal (5, Regex.Matches (Run.log.ToString (), "PlayOneShot coin at pitch 2").Count);
		Assert.Equal (120, GameObject.Find ("crown").transform.position.z);
	}

	[Fact]
	public void UnlockingNeedsBothTheCrownsAndTheKilometres () {
		// Each case is crowns, kilometres and the expected unlock count, with every threshold
		// tried just below and at its value: 10 crowns with 1.99 km unlocks none, 10 with 2 km
		// unlocks one.
		var cases = new[] { (9, 2f, 0), (10, 1.99f, 0), (10, 2f, 1), (19, 6f, 1), (20, 6f, 2), (30, 9.99f, 2), (30, 10f, 3), (50, 19.99f, 3), (50, 20f, 4) };
		foreach (var (stars, kilometers, unlocked) in cases) {
			Run.Play ("stars=" + stars, "kilometers=" + kilometers);
			Assert.Equal (unlocked, PlayerInfo.unlockedVehicles);
			GameObject[] icons = GameObject.Find ("vehicleSelectionScript").GetComponent<vehicleSelectionScript> ().lockIcons;
			for (int i = 0; i < icons.Length; i++) {
				// A lock icon shows only above the unlock count, so with 1 unlocked, icons 0 and 1
				// are hidden.
				Assert.Equal (i > unlocked, icons[i].activeSelf);
			}
		}
	}

	[Fact]
	public void GarageSwapsAnUnlockedVehicleInPlaceAndExplainsTheOthers () {
		Run.Play ("stars=10", "kilometers=2");
		Run.Do ("drive 1", "tap showGarrage", "tap vehicleTwo");
		// vehicleTwo needs 20 crowns and 6 km, more than the saved 10 and 2, so the garage
		// explains instead of swapping.
		Assert.Equal ("Drive 6 KM & Collect 20 Crowns to unlock this vehicle", Run.Text ("messageText"));
		Run.Do ("tap vehicleZero");
		Assert.Equal ("Vehicle in use", Run.Text ("messageText"));
		Run.Do ("wait 3.1");
		Assert.Equal ("", Run.Text ("messageText"));
		Vector3 stood = GameObject.Find ("VEHICLE").transform.position;
		// The new vehicle starts with no slider or kilometres label and looks each up until it is there.
		GameObject slider = GameObject.Find ("fuelSlider");
		// Disabled objects are missed by Find, so the new vehicle's lookups keep failing until the
		// slider is enabled again below.
		slider.SetActive (false);
		GameObject.Find ("KilometersText").SetActive (false);
		Run.Do ("tap vehicleOne", "wait 0.1");
		Assert.Null (GameObject.Find ("VEHICLE-00(Clone)"));
		Assert.Equal (stood, GameObject.Find ("VEHICLE-01(Clone)").transform.position);
		Assert.Contains ("currentVehicle=1", File.ReadAllText (Path.Combine (Run.home, ".playerprefs")));
		slider.SetActive (true);
		// Clearing the log keeps only what the frames after the slider returns write.
		Run.log.GetStringBuilder ().Clear ();
		Run.Do ("wait 0.1");
		Assert.DoesNotContain ("Exception", Run.log.ToString ());
	}

	[Fact]
	public void AnEmptyTankRefuelsAndRespawnsTheVehicleWhereItStood () {
		Run.Play ();
		GoogleMobileAdsDemoScript ads = Singleton<GameManager>.Instance.GetComponent<GoogleMobileAdsDemoScript> ();
		// This long drive empties the tank: the vehicle and skid marks go and the refuel panel
		// replaces the controls.
		Run.Do ("drive 100");
		Assert.Null (GameObject.Find ("VEHICLE"));
		Assert.Null (GameObject.Find ("skidMarks(Clone)"));
		string screen = Run.Show ();
		Assert.Contains ("bikeFuelText: ", screen);
		Assert.DoesNotContain ("[throttle]", screen);
		Run.Do ("key Escape");
		Assert.DoesNotContain ("exitNoButton", Run.Show ());
		Assert.DoesNotContain ("ShowInterstitial", Run.log.ToString ());
		Run.Do ("wait 1.5");
		Assert.Contains ("ShowInterstitial", Run.log.ToString ());
		// Showing the interstitial requests another, so two requests are logged and one is loaded
		// again.
		Assert.Equal (2, Regex.Matches (Run.log.ToString (), "RequestInterstitial").Count);
		Assert.True (ads.interstitial.IsLoaded ());
		Run.Do ("wait 9");
		Assert.Contains ("[bikeFuelButtonContinue]", Run.Show ());
		Assert.InRange (GameObject.Find ("reFuelSlider").GetComponent<UnityEngine.UI.Slider> ().value, 99, 100);
		Vector3 stood = GameObject.Find ("fuelPosition").transform.position;
		Run.Do ("tap bikeFuelButtonContinue", "wait 0.1");
		screen = Run.Show ();
		Assert.Contains ("[throttle]", screen);
		Assert.Contains ("fuelPercentageText: 100%", screen);
		Assert.DoesNotContain ("bikeFuelText", screen);
		Assert.Equal (stood, GameObject.Find ("VEHICLE").transform.position);
		Assert.NotNull (GameObject.Find ("skidMarks(Clone)"));
	}

	[Fact]
	public void ProgressIsReadBackByTheNextLaunch () {
		Run.Play ("kilometers=1.6");
		// Saved with 1.6 km, this run reaches 2.20 km and 30 crowns, switches to vehicleOne and
		// quits, and the relaunch must read all of it back.
		Run.Do ("drive 10", "tap showGarrage", "tap vehicleOne", "wait 0.1", "drive 2", "key Escape", "tap exitYesButton");
		Run.Relaunch ();
		Run.Do ("wait 1", "tap playButton", "wait 1");
		Assert.Equal ("30", Run.Text ("starsText"));
		Assert.Equal ("2.20  KM", Run.Text ("KilometersText"));
		Assert.InRange (Fuel (), 87.5f, 88.5f);
		Assert.NotNull (GameObject.Find ("VEHICLE-01(Clone)"));
		Assert.Equal (1, PlayerInfo.unlockedVehicles);
	}
}
