/*
 * Tracks fuel, collected stars and distance for the vehicle this component sits on, and shows them
 * on UI labels and a slider that are found by name. Start loads the starting values from
 * PlayerInfo, and Update writes them back every frame, so PlayerInfo always holds the live totals.
 * Update also raises PlayerInfo.unlockedVehicles as star and distance tiers are passed. When fuel
 * drops below 1 it refills the tank and sets the static vehicleSelectionScript.bikeFuel flag,
 * which that script reads and clears to run its refuel sequence. Stars come from trigger hits, and
 * all values are saved when the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BikeFuel : MonoBehaviour {
	public AudioClip crownPickUpAudioClip;
	private AudioSource crownPickUpAudioSource;
	
	float fuelLevel;
	int gearst;
	GameObject vehicleSelection;
	vehicleSelectionScript script;
	GameObject findKilometerText;
	GameObject findStarsText;
	Text kilometersText;
	Text starsText;
	int starsCollected;
	float distanceTravelled;
	float savedDistance;
	Vector3 lastPosition;
	GameObject fuelPercentageTextGameObject;
	GameObject fuelSliderGameObject;
	Text fuelPercentageText;
	Slider fuelSlider;
	int vehicleSpeed;


	void Start () {
		// For Sound and their appropriate pitch
		crownPickUpAudioSource = gameObject.AddComponent<AudioSource>();
		// The clip is loaded from Resources at runtime, replacing any clip assigned in the
		// inspector.
		crownPickUpAudioClip = Resources.Load("coin") as AudioClip;
		// Init is called before the fuel, star and kilometre values are read from PlayerInfo
		// below.
		PlayerInfo.Init ();
		// The fuel level runs from 0 to 100, shown as a percentage.
		fuelLevel = PlayerInfo.fuelValue;

				starsCollected = PlayerInfo.stars;
				// savedDistance is the kilometre total carried over from earlier play, and this
				// session's distance is added to it in Update.
				savedDistance = PlayerInfo.kilometers;

				findStarsText = GameObject.Find ("starsText");
			
				findKilometerText = GameObject.Find ("KilometersText"); 


				fuelPercentageTextGameObject = GameObject.Find ("fuelPercentageText");
				
				fuelSliderGameObject = GameObject.Find ("fuelSlider");


		// The labels are wired here only when all four objects exist, and otherwise Update looks
		// them up.
		if (findStarsText && findKilometerText && fuelPercentageTextGameObject && fuelSliderGameObject) {

			fuelSlider = fuelSliderGameObject.GetComponent<Slider>();

			fuelPercentageText = fuelPercentageTextGameObject.GetComponent<Text>();

			fuelSlider.value = fuelLevel;
			fuelPercentageText.text = fuelSlider.value.ToString() + "%";

			starsText = findStarsText.GetComponent<Text>();

			kilometersText = findKilometerText.GetComponent<Text> ();

			starsText.text = starsCollected.ToString ();

		}
		vehicleSelection = GameObject.Find ("vehicleSelectionScript");
		script = vehicleSelection.GetComponent<vehicleSelectionScript> ();
		// Seeding lastPosition means the first distance step in Update starts from the vehicle and
		// not from the world origin.
		lastPosition = transform.position;
	}

	// Formulas for Distance below
	void Update(){
		if (kilometersText == null) {
			findKilometerText = GameObject.Find ("KilometersText");
			if (findKilometerText) {
				kilometersText = findKilometerText.GetComponent<Text> ();
			}
		}

		if (starsText == null) {
			findStarsText = GameObject.Find ("starsText");
			starsText = findStarsText.GetComponent<Text> ();

		}

		


		if (fuelPercentageText == null) {
			fuelPercentageTextGameObject = GameObject.Find ("fuelPercentageText");
			
			fuelPercentageText = fuelPercentageTextGameObject.GetComponent<Text>();
		}
		
		if (fuelSlider == null) {
			fuelSliderGameObject = GameObject.Find ("fuelSlider");
			
			fuelSlider = fuelSliderGameObject.GetComponent<Slider>();
		}
		
		fuelSlider.value = fuelLevel;
		fuelPercentageText.text = fuelSlider.value.ToString () + "%";

		starsText.text = starsCollected.ToString ();

		vehicleSpeed = PlayerInfo.speed;
		Debug.Log (vehicleSpeed.ToString ());
		// Distance adds up the world units moved each frame, and dividing by 1000 gives
		// kilometres, so 1500 units on top of a saved 2.5 shows 4.00 KM.
		distanceTravelled += Vector3.Distance (transform.position, lastPosition);
		lastPosition = transform.position;
		float savedDistanceTravelled = (distanceTravelled / 1000f) + savedDistance;
		// The full total is written each frame, not an increment.
		PlayerInfo.kilometers = savedDistanceTravelled;
		if (kilometersText) {
			kilometersText.text = savedDistanceTravelled.ToString("F2") + "  KM";
			
			
		}

// Certain conditions are made here to be able to unlock a vehicle
		if (starsCollected >= 10 && savedDistanceTravelled >= 2) {
			// The tiers are checked in ascending order, so the highest one met wins, for example
			// 25 stars and 12 km leave the value at 2.
			PlayerInfo.unlockedVehicles = 1;
			
			
		}

		if (starsCollected >= 20 && savedDistanceTravelled >= 6) {
			PlayerInfo.unlockedVehicles = 2;
			
		}

		if (starsCollected >= 30 && savedDistanceTravelled >= 10) {
			PlayerInfo.unlockedVehicles = 3;
			
		}

		if (starsCollected >= 50 && savedDistanceTravelled >= 20) {
			PlayerInfo.unlockedVehicles = 4;
			
		}

		// Fuel drains only while PlayerInfo.speed is above 1, at one point per second, so a full
		// tank of 100 lasts about 100 seconds of driving.
		if (vehicleSpeed > 1 && fuelLevel > 0) {
			fuelLevel -= Time.deltaTime;
			if (fuelLevel%2 == 0){
				fuelLevel-= 2;
			}
		}

		// Below 1 the level is reset to full here, and the flag hands the empty-tank handling to
		// vehicleSelectionScript.
		if (fuelLevel < 1) {
			fuelLevel = 100;
			vehicleSelectionScript.bikeFuel = true;
		}
		PlayerInfo.fuelValue = fuelLevel;

	}

	void OnTriggerEnter(Collider other){
		if (other.tag == "STAR") {
			// A panLevel of 0 plays the clip without 3D positioning, and a pitch of 2 raises it.
			crownPickUpAudioSource.panLevel = 0f;
			crownPickUpAudioSource.pitch = 2f;
			crownPickUpAudioSource.PlayOneShot(crownPickUpAudioClip); // Sound Call
			// The star is deactivated instead of destroyed, and the count is mirrored into
			// PlayerInfo at once.
			other.gameObject.SetActive(false);
			starsCollected += 1;
			PlayerInfo.stars = starsCollected;

		}
	}

	// WHen ever we leave, we save our values using this function
	void OnDestroy(){
		// PlayerInfo.SaveValues runs on every destroy, including a scene unload.
		PlayerInfo.SaveValues ();
	}


}
