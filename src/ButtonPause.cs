/*
 * Switches between the pause and play buttons and sets Time.timeScale to 0 or 1. The paused flag
 * guards each call, so repeated presses have no effect. The garage and settings windows start
 * hidden, and each one closes itself ten seconds after it is opened.
 */
using UnityEngine;
using System.Collections;

public class ButtonPause : MonoBehaviour {
	public GameObject pause; 
	public GameObject play;
	public GameObject buttonShowGarrage;
	public GameObject buttonHideGarrage;
	public GameObject windowGarrage;
	public GameObject buttonShowSettings;
	public GameObject buttonHideSettings;
	public GameObject windowSettings;
	bool paused;


	// Use this for initialization
	void Start () {
		windowGarrage.SetActive (false);
		windowSettings.SetActive (false);
		// The starting state is read from timeScale, so a scene loaded while paused shows the play
		// button.
		if (Time.timeScale == 0) {
			pause.SetActive (false);
			paused = true;
		} else {
			play.SetActive(false);
			paused = false;
		}
	}

	public void Pause(){
		if (paused == false) {
			pause.SetActive (false);
			play.SetActive (true);
			paused = true;
			Time.timeScale = 0;
		}
	}
	public void Play(){
		if (paused == true) {
			pause.SetActive (true);
			play.SetActive (false);
			paused = false;
			Time.timeScale = 1;
		}
	}
	public void showGarrage(){
		buttonShowGarrage.SetActive (false);
		windowGarrage.SetActive (true);
		StartCoroutine (waitForGarrage());

	}
	
	IEnumerator waitForGarrage(){
		// WaitForSeconds runs on scaled time, so while the game is paused at timeScale 0 the
		// window stays open until play resumes.
		yield return new WaitForSeconds (10);
		
		hideGarrage ();
		
		
	}
	public void hideGarrage(){
		buttonShowGarrage.SetActive (true);
		windowGarrage.SetActive (false);
	}
	
	public void showSettings(){
		buttonShowSettings.SetActive (false);
		windowSettings.SetActive (true);
		StartCoroutine (waitForSettings());
		
	}
	
	IEnumerator waitForSettings(){
		yield return new WaitForSeconds (10);
		
		hideSettings ();
		
		
	}
	public void hideSettings(){
		buttonShowSettings.SetActive (true);
		windowSettings.SetActive (false);
	}



}
