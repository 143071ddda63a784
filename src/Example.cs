using UnityEngine;

public class Example : MonoBehaviour {

	private CaptureAndSave snapShot = null;
	public GameObject guiControls;
	/// <summary>
	/// Capture bounds are kept as strings and parsed with int.Parse only at capture time, and width
	/// and height stay "0" until F1 to F4 is pressed.
	/// </summary>
	private string x = "0"; 
	private string y = "0"; 
	private string width = "0";
	private string height = "0";

	void Start () {

		// The capture component is looked up once, and the Y key depends on it being present in
		// the scene.
		snapShot = GameObject.FindObjectOfType(typeof(CaptureAndSave)) as CaptureAndSave;
		Debug.Log(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures));
	}

	// Events call
	void OnEnable() {
		// Each subscription is paired with a removal in OnDisable, so the handlers only run while
		// this object is enabled.
		CaptureAndSaveEventListener.onError += OnError;
		CaptureAndSaveEventListener.onSuccess += OnSuccess;
	}

	void OnDisable() {
		// Remove listeners
		CaptureAndSaveEventListener.onError -= OnError;
		CaptureAndSaveEventListener.onSuccess -= OnSuccess;
	}
	
	void OnError(string error) {
		Debug.Log("Error : "+error);
	}
	
	void OnSuccess(string msg) {
		Debug.Log("Success : "+msg); 
	}

	// Update is called once per frame
	void Update () {

		// user input to take SS and change some of its details

		if(Input.GetKeyUp(KeyCode.F1)) {
			Debug.Log ("in 1");
			width = "800";
			height = "500";
		}

		if(Input.GetKeyUp(KeyCode.F2)) {
			width = "1024";
			height = "600";
		}
		
		if(Input.GetKeyUp(KeyCode.F3)) {
			width = "1280";
			height = "800";
		}

		if(Input.GetKeyUp(KeyCode.F4)) {
			width = "800";
			height = "500";
		}
		if(Input.GetKeyUp(KeyCode.H)) {
			guiControls.SetActive(false);
		}
		if(Input.GetKeyUp(KeyCode.U)) {
			guiControls.SetActive(true);
		}

		if(Input.GetKeyUp(KeyCode.L)) {
			// The L key stores 30 km and 41 stars and saves them, which meets the 30-star, 10 km
			// tier checked in BikeFuel but not the 50-star one.
			PlayerInfo.kilometers = 30;

			PlayerInfo.stars  = 41;

			PlayerInfo.SaveValues();
		}


		if(Input.GetKeyUp(KeyCode.Y)) {

			// Y captures the rectangle starting at x and y with the chosen size, and the outcome
			// is reported through OnSuccess or OnError.
			snapShot.CaptureAndSaveToAlbum(int.Parse(x),int.Parse(y),int.Parse(width),int.Parse(height));
			
		}
	}
}
