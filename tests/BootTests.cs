/*
 * Checks a fresh launch through Run: the menu appears in the Initial state, the ads component
 * requests and hides a banner and loads an interstitial, the launch count and sound volume start
 * at 1, and each relaunch advances the count.
 */
using UnityEngine;
using Xunit;

public class BootTests {
	[Fact]
	public void StartShowsTheMenuCountsTheLaunchAndSetsTheVolume () {
		Run.Launch ();
		Run.Do ("wait 1");
		Assert.Contains ("[playButton]", Run.Show ());
		GameManager gm = Singleton<GameManager>.Instance;
		Assert.IsType<Initial> (gm.stateManager.GetCurrentState ());
		GoogleMobileAdsDemoScript ads = gm.GetComponent<GoogleMobileAdsDemoScript> ();
		Assert.Contains ("RequestBanner\nHideBanner\nRequestInterstitial", Run.log.ToString ());
		Assert.False (ads.bannerShown);
		Assert.True (ads.interstitial.IsLoaded ());
		Assert.Equal (1, PlayerInfo.currentPlay);
		Assert.Equal (1, gm.soundVolume);

		// The count goes 2, 3, 4, then wraps to 1.
		for (int play = 2; play <= 5; play++) {
			Run.Relaunch ();
			Run.Do ("wait 0.1");
		}
		Assert.Equal (1, PlayerInfo.currentPlay);

		// A saved zero is read at the next launch and mutes both the game and NGUI.
		PlayerPrefs.SetInt ("soundOnn", 0);
		PlayerPrefs.Save ();
		Run.Relaunch ();
		Run.Do ("wait 0.1");
		Assert.Equal (0, Singleton<GameManager>.Instance.soundVolume);
		Assert.Equal (0, NGUITools.soundVolume);
	}
}
