using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Spawns the chosen vehicle and moves it to the fuel marker. It runs the refuel screen when
/// BikeFuel raises bikeFuel, and handles the five vehicle buttons.
/// </summary>
public class vehicleSelectionScript : MonoBehaviour {
	public GameObject bikeFuelWindow;
	public GameObject bikeFuelContinuButton;
	public GameObject bikeFuelText;
	public Text messageText;
	public GameObject guiControlsWindow;
	public GameObject[] vehiclesPrefab;
	public GameObject[] lockIcons;
	int vehicleIndex;
	int tempCurrentVehicle;
	
	
	public Transform vehiclePosition;
	public GameObject skidMarksPrefab;
	GameObject skidMarksGameObject;
	GameObject go;
	GameManager gm;
	GameObject findVehicle;
	GameObject findGUI_Convas;
	GameObject vehicle;
	
	
	public Transform fuelPosition;
	public Text reFuelText;
	public Slider reFuelSlider;
	float fuelAmount;
	bool refill;
	[HideInInspector]
	public static bool bikeFuel = false;
	string vehicleName = string.Empty;
	int currentVehicle;
	int totalVehicles;
	int unlockedVehicles;
	Vector3 dummyPosition = new Vector3 (0f, 0f, 0f);

	// Use this for initialization We call this method alot for diferent functions like instanting a gameobject or enabling something, disabling or calling upon a scripts variable
	void Awake () {


		
		// Skid marks live beside the vehicle. They are destroyed on a run-out and created again
		// when Continue is pressed.
		skidMarksGameObject = Instantiate (skidMarksPrefab, dummyPosition, Quaternion.identity) as GameObject;

	}
	void Start (){
		
		reFuelSlider.value = fuelAmount;
		reFuelText.text = reFuelSlider.value.ToString () + "%";
		
		
		// Vehicle naming to be able to instantiate another vehicle
		currentVehicle = PlayerInfo.currentVehicle;
		// Unity names a spawned prefab copy with a "(Clone)" suffix, so these strings must match
		// the prefab names. An index above 4 keeps the previous name.
		if (currentVehicle == 0) {
			vehicleName = "VEHICLE-00(Clone)";
		} else 
			if (currentVehicle == 1) {
				vehicleName = "VEHICLE-01(Clone)";
			} else 
				if (currentVehicle == 2) {
					vehicleName = "VEHICLE-02(Clone)";
				} else 
					if (currentVehicle == 3) {
						vehicleName = "VEHICLE-03(Clone)";
					} else 
						if (currentVehicle == 4) {
							vehicleName = "VEHICLE-04(Clone)";
						}
		// Instantiate a vehicle on where we left off
		Instantiate (vehiclesPrefab [currentVehicle], vehiclePosition.position, vehiclePosition.rotation);
		// Store that vehicle to a variable
		vehicle = GameObject.Find ("VEHICLE");
		ButtonSound.gameSoundFunCall = true; // For sound purposes
		
		
		// Get a copy of the gamemanager script
		go = GameObject.Find ("GameManager");
		gm = go.GetComponent<GameManager> ();
		
		
		gm.bannerPending = true; // Adverts call for banners pooping up 
		gm.showBanner(); 
		gm.fuelGUI = true; // is the Gui that contains the guage to display the bike's fuel
	}
	
	// Update is called once per frame
	void Update () {
		// Like the previous naming for vehicles
		
		if (currentVehicle == 0) {
			vehicleName = "VEHICLE-00(Clone)";
		} else 
			if (currentVehicle == 1) {
				vehicleName = "VEHICLE-01(Clone)";
			} else 
				if (currentVehicle == 2) {
					vehicleName = "VEHICLE-02(Clone)";
				} else 
					if (currentVehicle == 3) {
						vehicleName = "VEHICLE-03(Clone)";
					} else 
						if (currentVehicle == 4) {
							vehicleName = "VEHICLE-04(Clone)";
						}
		// If we do not have the gameobject variable called findVehicle
		if (findVehicle == null) {
			findVehicle = GameObject.Find(vehicleName); // then find the gameobject that name given to it 
		}
		
		if (vehicle == null) {
			vehicle = GameObject.Find("VEHICLE");
		} else {
			// The fuel marker follows the vehicle, so a respawn after refuelling or switching
			// happens where the old vehicle stood.
			fuelPosition.position = vehicle.transform.position;
			fuelPosition.rotation = vehicle.transform.rotation;
			
		}
		
		
		// The name chain above ran with last frame's index. On the first frame, Start has already
		// set it from the same value.
		currentVehicle = PlayerInfo.currentVehicle;
		totalVehicles = PlayerInfo.totalVehicles;
		unlockedVehicles = PlayerInfo.unlockedVehicles;
		
		// This is for the lock system if a vehicle is locked then a lock icon displays over it
		for (int i=0; i<=unlockedVehicles; i++) {
			lockIcons[i].SetActive(false);

		}
		Debug.Log ("Vehicles Unlocked: " + unlockedVehicles);
		
		
		// Whenever we run out of fuel or bike explodes then a interstitial ad pops and the bike gets exploded and by the time it is refueled during the event of the interstitial ad
		if (bikeFuel == true) {
			gm.fuelGUI = false;

			bikeFuel = false;
			bikeFuelWindow.SetActive (true);
			guiControlsWindow.SetActive (false);
			// DestroyImmediate removes the vehicle this frame. findVehicle then reads null, and
			// Update looks up the respawned clone by name.
			DestroyImmediate(findVehicle);
			DestroyImmediate(skidMarksGameObject);
			PlayerInfo.controlCheck = false;
			refill = true;
			fuelAmount = 0;
			bikeFuelContinuButton.SetActive(false);
			bikeFuelText.SetActive(true);
			StartCoroutine(showInterstitial(2.0f));
		}
		// Refueling the vehicle 
		if (refill == true) {
			reFuelSlider.value = fuelAmount;
			reFuelText.text = reFuelSlider.value.ToString () + "%";
		}
		// the actual refueling
		if (refill == true && fuelAmount < 100) {
			// Fuel refills at 10 units per second, so 0 to 100 takes about 10 seconds.
			fuelAmount += (Time.deltaTime*10);
			if (fuelAmount%2 == 0){
				fuelAmount+= 1;
			}
		}
		// If refueled 
		if (refill == true && fuelAmount >= 100) {
			// refill is cleared before the coroutine starts, so the Continue button is scheduled
			// only once.
			refill = false;
			StartCoroutine(waitForRefuel(0.1f));
		}
		
	}


	IEnumerator showInterstitial(float delay){
		// Wait until the bike has stopped moving after explosing and displays the interstitial
		yield return new WaitForSeconds (delay);
		gm.interStitialCheck = true;
		gm.showInterstitial ();
	}
	IEnumerator waitForRefuel(float delay){
		// WAit until the bike is done with refuel and we get a countine button to press so the user is ready to move 
		yield return new WaitForSeconds (delay);
		bikeFuelText.SetActive (false);
		bikeFuelContinuButton.SetActive (true);
	}
	// The Continue button brings the vehicle back whenever the user clicks on continue button
	public void bikeFuelButtonContinue(){
		refill = false;
		
		bikeFuelWindow.SetActive (false);
		guiControlsWindow.SetActive (true);
		skidMarksGameObject = Instantiate (skidMarksPrefab, dummyPosition, Quaternion.identity) as GameObject;
		// The new vehicle appears at the last position of the one that ran out of fuel.
		Instantiate (vehiclesPrefab [currentVehicle], fuelPosition.position, fuelPosition.rotation);
		ButtonSound.gameSoundFunCall = true;
		gm.fuelGUI = true;
	}
	// WHenever we leave, the banner ads go away.
	void OnDestroy(){
		// gm is assigned in Start. This call needs Start to have run first.
		gm.hideBanner (); 
	}

	public void vehicleZero (){
		vehicleIndex = 0;
		Debug.Log ("m in 0");

		if (currentVehicle != vehicleIndex) { 

			// Vehicles 0 through unlockedVehicles, inclusive, can be selected.
			if (vehicleIndex <= unlockedVehicles) {
				DestroyImmediate (findVehicle); // this is how we delete a game object

				// The new vehicle takes the position and rotation of the current one.
				Instantiate (vehiclesPrefab [vehicleIndex], fuelPosition.position, fuelPosition.rotation); // This is how we instantiate a gameobject ( opposite of destroy )


				ButtonSound.gameSoundFunCall = true;

				PlayerInfo.currentVehicle = vehicleIndex; // Save the current vehicle into this variable in the playerInfo.cs for later usage. 

				PlayerInfo.SaveValues (); // Save values from the functions in PlayerInfo.cs
			}else{
				messageText.text = "Unlock vehicle by collecting 12 stars";
				StartCoroutine(textDisappear());
			}
		} else {
			messageText.text = "Vehicle in use";
			StartCoroutine(textDisappear());
		}
	}

	public void vehicleOne (){
		vehicleIndex = 1;
		Debug.Log ("m in 0");

		if (currentVehicle != vehicleIndex) {

			if (vehicleIndex <= unlockedVehicles) {
				DestroyImmediate (findVehicle);

				Instantiate (vehiclesPrefab [vehicleIndex], fuelPosition.position, fuelPosition.rotation);


				ButtonSound.gameSoundFunCall = true;

				PlayerInfo.currentVehicle = vehicleIndex;

				PlayerInfo.SaveValues ();
			}else{

				messageText.text = "Drive 2 KM & Collect 10 Crowns to unlock this vehicle";
				StartCoroutine(textDisappear());
			}

			
		} else {
			messageText.text = "Vehicle in use";
			StartCoroutine(textDisappear());
			
		}
	}
	
	public void vehicleTwo (){
		vehicleIndex = 2;
		if (currentVehicle != vehicleIndex) {

			if (vehicleIndex <= unlockedVehicles) {
				DestroyImmediate (findVehicle);

				Instantiate (vehiclesPrefab [vehicleIndex], fuelPosition.position, fuelPosition.rotation);


				ButtonSound.gameSoundFunCall = true;

				PlayerInfo.currentVehicle = vehicleIndex;

				PlayerInfo.SaveValues ();
			}else{
				messageText.text = "Drive 6 KM & Collect 20 Crowns to unlock this vehicle";
				StartCoroutine(textDisappear());
			}
			
		} else {
			messageText.text = "Vehicle in use";
			StartCoroutine(textDisappear());
		}
	}
	
	public void vehicleThree (){
		vehicleIndex = 3;
		if (currentVehicle != vehicleIndex) {

			if (vehicleIndex <= unlockedVehicles) {
				DestroyImmediate (findVehicle);


				Instantiate (vehiclesPrefab [vehicleIndex], fuelPosition.position, fuelPosition.rotation);


				ButtonSound.gameSoundFunCall = true;
				PlayerInfo.currentVehicle = vehicleIndex;
				PlayerInfo.SaveValues ();
			}else{
				messageText.text = "Drive 10 KM & Collect 30 Crowns to unlock this vehicle";
				StartCoroutine(textDisappear());
			}
			
		} else {
			messageText.text = "Vehicle in use";
			StartCoroutine(textDisappear());
		}
	}

	public void vehicleFour (){
		vehicleIndex = 4;
		if (currentVehicle != vehicleIndex) {

			if (vehicleIndex <= unlockedVehicles) {

				DestroyImmediate (findVehicle);
				
				
				Instantiate (vehiclesPrefab [vehicleIndex], fuelPosition.position, fuelPosition.rotation);
				
				
				ButtonSound.gameSoundFunCall = true;
				PlayerInfo.currentVehicle = vehicleIndex;
				PlayerInfo.SaveValues ();
			}else{
				messageText.text = "Drive 20 KM & Collect 50 Crowns to unlock this vehicle";
				StartCoroutine(textDisappear());
			}
			
		} else {
			messageText.text = "Vehicle in use";
			StartCoroutine(textDisappear());
		}
	}

	// This is a way where we want to call a function after several seconds
	IEnumerator textDisappear(){
		// Each message starts its own 3-second timer. An older timer can clear a newer message
		// early.
		yield return new WaitForSeconds (3);

		messageText.text = string.Empty;
	}
}
