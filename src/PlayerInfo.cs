using UnityEngine;

/// <summary>
/// The player's progress, read from and saved to PlayerPrefs. speed and controlCheck are live values
/// only.
/// </summary>
public static class PlayerInfo {
	public static float fuelValue;
	public static int stars;
	public static float kilometers;
	public static int unlockedVehicles;
	public static int currentVehicle;
	public static int totalVehicles;
	public static int currentPlay;
	public static bool soundOnn;
	public static int currentUnlockedLevel;
	public static int speed;
	public static bool controlCheck;

	// A first launch has a full tank, sound on, level 1 and vehicle 0 of 5.
	public static void Init () {
		fuelValue = PlayerPrefs.GetFloat ("fuelValue", 100);
		stars = PlayerPrefs.GetInt ("stars");
		kilometers = PlayerPrefs.GetFloat ("kilometers");
		unlockedVehicles = PlayerPrefs.GetInt ("unlockedVehicles");
		currentVehicle = PlayerPrefs.GetInt ("currentVehicle");
		totalVehicles = PlayerPrefs.GetInt ("totalVehicles", 5);
		currentPlay = PlayerPrefs.GetInt ("currentPlay");
		soundOnn = PlayerPrefs.GetInt ("soundOnn", 1) == 1;
		currentUnlockedLevel = PlayerPrefs.GetInt ("currentUnlockedLevel", 1);
	}

	public static void SaveValues () {
		PlayerPrefs.SetFloat ("fuelValue", fuelValue);
		PlayerPrefs.SetInt ("stars", stars);
		PlayerPrefs.SetFloat ("kilometers", kilometers);
		PlayerPrefs.SetInt ("unlockedVehicles", unlockedVehicles);
		PlayerPrefs.SetInt ("currentVehicle", currentVehicle);
		PlayerPrefs.SetInt ("totalVehicles", totalVehicles);
		PlayerPrefs.SetInt ("currentPlay", currentPlay);
		PlayerPrefs.SetInt ("soundOnn", soundOnn ? 1 : 0);
		PlayerPrefs.SetInt ("currentUnlockedLevel", currentUnlockedLevel);
		PlayerPrefs.Save ();
	}
}
