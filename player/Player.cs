using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: it does Unity's part. It builds the scenes and prefabs that the editor would hold,
/// plays frames of 1/30 s and reads the commands from standard input.
/// </summary>
public static class Player {
	const float FRAME = 1f / 30;

	static int Main () {
		Start ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			Do (line);
		}
		if (!Engine.quit) {
			Application.Quit ();
		}
		return 0;
	}

	public static void Start () {
		Engine.scenes["Game"] = Game;
		Engine.scenes["Loading"] = () => Obj ("loading", null).tag = "LOADING";
		Engine.scenes["MainMenu"] = MainMenu;
		Engine.scenes["Level001"] = Level001;
		Engine.Launch ("Game");
	}

	// Plays one command; false once the game has quit.
	public static bool Do (string line) {
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return !Engine.quit;
		}
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
		case "wait":
			Play (arg, false);
			break;
		case "drive":
			Play (arg, true);
			break;
		case "key":
			Engine.keyDown = (KeyCode)Enum.Parse (typeof(KeyCode), arg);
			Engine.Frame (FRAME);
			Engine.keyUp = Engine.keyDown;
			Engine.keyDown = null;
			Engine.Frame (FRAME);
			Engine.keyUp = null;
			break;
		case "tap":
			GameObject o = GameObject.Find (arg);
			Button b = o ? o.GetComponent<Button> () : null;
			if (b && b.target) {
				Engine.Send (b.target, arg);
			} else {
				Console.WriteLine ("no button " + arg);
			}
			break;
		case "show":
			foreach (GameObject s in Engine.objects) {
				if (!s.activeInHierarchy) {
					continue;
				}
				Text t = s.GetComponent<Text> ();
				Slider slider = s.GetComponent<Slider> ();
				if (t) {
					Console.WriteLine (s.name + ": " + t.text);
				} else if (slider) {
					Console.WriteLine (s.name + ": " + slider.value);
				} else if (s.GetComponent<Button> ()) {
					Console.WriteLine ("[" + s.name + "]");
				}
			}
			break;
		}
		return !Engine.quit;
	}

	// The throttle moves the vehicle's body 50 units a second of game time along +z; this is what
	// physics and the vehicle's controller would do.
	static void Play (string seconds, bool drive) {
		int frames = (int)Math.Round (float.Parse (seconds, CultureInfo.InvariantCulture) / FRAME);
		for (int i = 0; i < frames && !Engine.quit; i++) {
			GameObject body = GameObject.Find ("VEHICLE");
			bool moves = drive && body && GameObject.Find ("throttle") && Time.timeScale > 0;
			if (moves) {
				body.transform.position = body.transform.position + new Vector3 (0, 0, 50 * FRAME * Time.timeScale);
			}
			PlayerInfo.speed = moves ? 50 : 0;
			Engine.Frame (FRAME);
		}
		PlayerInfo.speed = 0;
	}

	static GameObject Obj (string name, GameObject parent) {
		GameObject o = new GameObject (name);
		if (parent) {
			o.transform.parent = parent.transform;
		}
		return o;
	}

	static Text Txt (string name, GameObject parent, string text) {
		Text t = Obj (name, parent).AddComponent<Text> ();
		t.text = text;
		return t;
	}

	// A button named after its handler, wired to target as the inspector would.
	static GameObject Btn (string name, GameObject parent, MonoBehaviour target) {
		GameObject o = Obj (name, parent);
		o.AddComponent<Button> ().target = target;
		return o;
	}

	// A button whose handler sits on it.
	static T Btn<T> (string name, GameObject parent) where T : MonoBehaviour, new() {
		GameObject o = Obj (name, parent);
		T handler = o.AddComponent<T> ();
		o.AddComponent<Button> ().target = handler;
		return handler;
	}

	static void Game () {
		GameObject go = Obj ("GameManager", null);
		go.AddComponent<GoogleMobileAdsDemoScript> ();
		GameManager gm = go.AddComponent<GameManager> ();
		GameObject w = Obj ("windowMainMenu", null);
		Btn<ButtonTapHere> ("playButton", w).parentWindow = w;
		gm.prefabs.windowMainMenu = Engine.Prefab (w);
		w = Obj ("windowPreClose", null);
		w.AddComponent<WindowPreClose> ().parentWindow = w;
		Btn<ButtonNext> ("exitNoButton", w).parentWindow = w;
		Btn<ButtonCloseGame> ("exitYesButton", w);
		Btn<ButtonRateMe> ("exitRateMeButton", w).packageName = "com.example.drive";
		Btn<ButtonOpenLink> ("moreGamesButton", w).link = "http://www.example.com/games";
		gm.prefabs.windowPreClose = Engine.Prefab (w);
	}

	static void MainMenu () {
		Text news = Txt ("newsText", null, "News");
		news.gameObject.AddComponent<DataLoader> ().myTextGameObject = news;
		Txt ("counterText", null, "").gameObject.AddComponent<dummyScript> ();
	}

	// The road runs along +z from the start marker to the finish, with a crown every 20 units.
	static void Level001 () {
		vehicleSelectionScript v = Obj ("vehicleSelectionScript", null).AddComponent<vehicleSelectionScript> ();
		v.vehiclesPrefab = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			GameObject root = Obj ("VEHICLE-0" + i, null);
			GameObject body = Obj ("VEHICLE", root);
			body.AddComponent<Rigidbody> ();
			body.AddComponent<Collider> ();
			body.AddComponent<BikeFuel> ();
			v.vehiclesPrefab[i] = Engine.Prefab (root);
		}
		v.skidMarksPrefab = Engine.Prefab (Obj ("skidMarks", null));
		v.vehiclePosition = Obj ("vehiclePosition", null).transform;
		v.fuelPosition = Obj ("fuelPosition", null).transform;
		v.bikeFuelWindow = Obj ("bikeFuelWindow", null);
		v.reFuelText = Txt ("reFuelText", v.bikeFuelWindow, "");
		v.reFuelSlider = Obj ("reFuelSlider", v.bikeFuelWindow).AddComponent<Slider> ();
		v.bikeFuelText = Txt ("bikeFuelText", v.bikeFuelWindow, "Out of fuel: refuelling").gameObject;
		v.bikeFuelContinuButton = Btn ("bikeFuelButtonContinue", v.bikeFuelWindow, v);
		v.bikeFuelWindow.SetActive (false);
		v.messageText = Txt ("messageText", null, "");
		v.guiControlsWindow = Obj ("vehicleControlsWindowGUI", null);
		Btn ("throttle", v.guiControlsWindow, null);
		Txt ("starsText", null, "");
		Txt ("KilometersText", null, "");
		Txt ("fuelPercentageText", null, "");
		Obj ("fuelSlider", null).AddComponent<Slider> ();

		ButtonPause p = Obj ("ButtonPause", null).AddComponent<ButtonPause> ();
		p.pause = Btn ("Pause", p.gameObject, p);
		p.play = Btn ("Play", p.gameObject, p);
		p.buttonShowGarrage = Btn ("showGarrage", p.gameObject, p);
		p.windowGarrage = Obj ("windowGarrage", p.gameObject);
		p.buttonHideGarrage = Btn ("hideGarrage", p.windowGarrage, p);
		string[] handlers = { "vehicleZero", "vehicleOne", "vehicleTwo", "vehicleThree", "vehicleFour" };
		v.lockIcons = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			v.lockIcons[i] = Obj ("lockIcon", Btn (handlers[i], p.windowGarrage, v));
		}
		p.buttonShowSettings = Btn ("showSettings", p.gameObject, p);
		p.windowSettings = Obj ("windowSettings", p.gameObject);
		p.buttonHideSettings = Btn ("hideSettings", p.windowSettings, p);
		Btn ("BackToMenu", p.windowSettings, Singleton<GameManager>.Instance);

		Obj ("Example", null).AddComponent<Example> ().guiControls = v.guiControlsWindow;
		Obj ("CaptureAndSave", null).AddComponent<CaptureAndSave> ();
		GameObject finish = Obj ("finish", null);
		finish.transform.position = new Vector3 (0, 0, 5000);
		finish.AddComponent<Collider> ().radius = 5;
		GameObject d = Obj ("Distance", null);
		d.AddComponent<Rigidbody> ();
		Distance distance = d.AddComponent<Distance> ();
		distance.textObject = Txt ("distanceText", null, "");
		distance.Object_to_follow = v.fuelPosition;
		distance.Target_to_look_at = finish.transform;
		Obj ("MainCamera", null);
		Obj ("sky", null).AddComponent<RealSky> ();
		for (int z = 20; z < 5000; z += 20) {
			GameObject crown = Obj ("crown", null);
			crown.tag = "STAR";
			crown.transform.position = new Vector3 (0, 0, z);
			Collider c = crown.AddComponent<Collider> ();
			c.isTrigger = true;
			c.radius = 2;
		}
	}
}
