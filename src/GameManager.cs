/*
 * Runs scene loading, the state stack, ad display and the pause-before-quit dialog. Awake prepares
 * ads; Start advances a play counter, applies the sound setting, builds three states and loads the
 * main menu. Each load coroutine pushes the loading state, switches to the Loading scene, adds the
 * target scene asynchronously, removes the object tagged LOADING, then changes state. Update
 * forwards to the current state each frame and, on Escape or Z, pauses time and spawns the
 * pre-close window, whose closers clear the flag through setPreClose.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameManager : Singleton<GameManager> {
	public static bool vehicleSteerDisplay = true;
	const float MIN_LOADING_TIME = .1f;
	public Prefabs prefabs;
	[HideInInspector]
	public bool levelCompleted = false;
	public int currentLevelIndex;
	public StateManager stateManager;
	public GameStates gameStates;
	/// <summary>
	/// True while the pre-close window is open; it blocks reopening and turns vehicleSteerDisplay
	/// off.
	/// </summary>
	private bool preCloseStatus = false;
	private GoogleMobileAdsDemoScript adsScript;
	private GameObject guiIcons;
	/// <summary>
	/// Set by ButtonNext.OnDestroy; Update consumes it once to reactivate the GUI icons.
	/// </summary>
	public bool guiCheck = false;
	public bool quitScreen = true;
	/// <summary>
	/// True while the banner is hidden, so showBanner and hideBanner act only on a real change.
	/// </summary>
	public bool bannerPending = true;
	/// <summary>
	/// Must be set elsewhere for showInterstitial to show; afterwards interstitialRequestCheck
	/// makes Update request a new ad once the shown one is no longer loaded.
	/// </summary>
	public bool interStitialCheck = false;
	private bool interstitialRequestCheck = false;
	private bool interstitialPending = false;
	public bool fuelGUI = true;
	public float soundVolume = 1f;

	void Awake ()
	{
		PlayerInfo.Init();

		adsScript = GetComponent<GoogleMobileAdsDemoScript>();
		adsScript.RequestBanner();
		adsScript.HideBanner();
		adsScript.RequestInterstitial();
	}
	void Start ()
	{
		Time.timeScale = 1;
		PlayerInfo.currentPlay ++;
		// Counter cycles 1 to 4: for example 4 becomes 5, which wraps to 1, then it is saved.
		if(PlayerInfo.currentPlay > 4)
		{
			PlayerInfo.currentPlay = 1;
		}
		PlayerInfo.SaveValues();

		//sound
		if(PlayerInfo.soundOnn)
		{
			NGUITools.soundVolume = 1;
			soundVolume = 1;
		}
		else
		{
			NGUITools.soundVolume = 0;
			soundVolume = 0;
		}

		currentLevelIndex = PlayerInfo.currentUnlockedLevel;
		stateManager = new StateManager();
		gameStates.initial = new Initial();
		gameStates.actionPhase = new ActionPhase();
		gameStates.loading = new Loading();
		// Initial is set first so InitialLoading can push loading over it and pop back to it.
		stateManager.SetState(gameStates.initial);
		StartCoroutine(InitialLoading());
	}

	public void showBanner()
	{
		if(bannerPending)
		{
			adsScript.ShowBanner();
			bannerPending = false;
		}
	}

	public void hideBanner()
	{
		if(!bannerPending)
		{
			adsScript.HideBanner();
			bannerPending = true;
		}
	}

	public void showInterstitial()
	{
		if (interStitialCheck)
		{
			adsScript.ShowInterstitial();
			interstitialRequestCheck = true;
			interStitialCheck = false;

		}
	}

	void Update()
	{
		if(guiIcons == null)
		{
			guiIcons = GameObject.Find("vehicleControlsWindowGUI");
		}

		if(preCloseStatus)
		{
			vehicleSteerDisplay = false;
		}
		else if(preCloseStatus == false)
		{
			vehicleSteerDisplay = true;
		}

		if (!interStitialCheck && !adsScript.interstitial.IsLoaded() && interstitialRequestCheck)
		{
			adsScript.RequestInterstitial();
			interstitialRequestCheck = false;
		}

		if(guiCheck)
		{
			guiCheck = false;
			if(guiIcons)
			{
				guiIcons.SetActive(true);
			}
		}



		// && binds tighter than ||, so either key opens the dialog only while none is open;
		// quitScreen and fuelGUI must also be true.
		if (Input.GetKeyDown(KeyCode.Escape) && !isPreCloseOpen() || Input.GetKeyUp(KeyCode.Z) && !isPreCloseOpen())
		{

			if(quitScreen && fuelGUI)
			{
				if(guiIcons)
				{
					guiIcons.SetActive(false);
				}
				// Undone by ButtonNext or WindowPreClose when they close the window.
				Time.timeScale = 0;
				Instantiate(Singleton<GameManager>.Instance.prefabs.windowPreClose);
				setPreClose(true);
			}
		}


		stateManager.GetCurrentState().Update();
	}

	IEnumerator InitialLoading() {
		// Set Loading state
		stateManager.PushState(gameStates.loading);

		Application.LoadLevel("Loading");
		// Waiting one frame lets the Loading scene finish loading before the next scene is added
		// on top.
		yield return null;

		// Load user interface
		AsyncOperation asyncOperation = Application.LoadLevelAdditiveAsync("MainMenu");
		float loadingTime = 0f;
		do {
			loadingTime += Time.deltaTime;
			yield return null;
		} while (!asyncOperation.isDone);
		DestroyImmediate(GameObject.FindGameObjectWithTag("LOADING"));
		
		// Instantiate menus...
		Instantiate(prefabs.windowMainMenu);

		stateManager.PopState();

	}

	public void LoadLevel(int levelIndex) {
		Singleton<GameManager>.Instance.currentLevelIndex = levelIndex;
		StartCoroutine(LoadLevelRoutine());
	}
	
	IEnumerator LoadLevelRoutine() {
		// Set Loading state
		stateManager.PushState(gameStates.loading);
		
		// Load level corresponding to level index
		Application.LoadLevel("Loading");
		yield return null;

		// The index is padded to three digits, for example 1 becomes Level001.
		AsyncOperation asyncOperation = Application.LoadLevelAdditiveAsync("Level" + Singleton<GameManager>.Instance.currentLevelIndex.ToString("000"));
		float loadingTime = 0f;
		do {
			loadingTime += Time.deltaTime;
			yield return null;
		} while (!asyncOperation.isDone);
		DestroyImmediate(GameObject.FindGameObjectWithTag("LOADING"));
		
		// Load Action Phase
		stateManager.PushState(gameStates.actionPhase);
	}

	public void BackToMenu()
	{
		StartCoroutine(BackToMenuRoutine());
	}

	IEnumerator BackToMenuRoutine() {
		// Set Loading state
		stateManager.PushState(gameStates.loading);
		
		Application.LoadLevel("Loading");
		yield return null;

		AsyncOperation asyncOperation = Application.LoadLevelAdditiveAsync("MainMenu");
		float loadingTime = 0f;
		do {
			loadingTime += Time.deltaTime;
			yield return null;
		} while (!asyncOperation.isDone);
		DestroyImmediate(GameObject.FindGameObjectWithTag("LOADING"));
		
		stateManager.SetState(gameStates.initial);
		Instantiate(prefabs.windowMainMenu);
	}

	public bool isInterstitialPending()
	{
		return interstitialPending;
	}

	public void setInterstitialPending(bool state)
	{
		interstitialPending = state;
	}


	public bool isPreCloseOpen()
	{
		return preCloseStatus;
	}
	public void setPreClose(bool state)
	{
		preCloseStatus = state;
	}





	#region Destroy
	void OnDestroy()
	{
		adsScript.DestroyBanner();
		adsScript.DestroyInterstitial();
	}
	#endregion
}
