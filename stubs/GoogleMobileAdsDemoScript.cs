// Stand-in for the ads SDK's demo script: there is no ad service. It keeps whether the banner
// shows and whether an interstitial is loaded, and logs each call.
using UnityEngine;

public class InterstitialAd {
	public bool loaded;
	public bool IsLoaded() { return loaded; }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public bool bannerShown;
	public InterstitialAd interstitial = new InterstitialAd();

	public void RequestBanner() { Debug.Log("RequestBanner"); }
	public void ShowBanner() { Show(true, "ShowBanner"); }
	public void HideBanner() { Show(false, "HideBanner"); }
	public void DestroyBanner() { Show(false, "DestroyBanner"); }
	public void RequestInterstitial() { Load(true, "RequestInterstitial"); }
	public void ShowInterstitial() { Load(false, "ShowInterstitial"); }
	public void DestroyInterstitial() { Load(false, "DestroyInterstitial"); }

	void Show(bool shown, string call) {
		bannerShown = shown;
		Debug.Log(call);
	}

	// Showing an interstitial uses it up.
	void Load(bool loaded, string call) {
		interstitial.loaded = loaded;
		Debug.Log(call);
	}
}
