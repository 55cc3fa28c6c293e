// Stand-in for the ad SDK: banners and interstitials are only logged; an interstitial loads at once
// and closes as soon as it is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public static class UM_AdManager {
	static int lastBanner;
	static HashSet<int> banners = new HashSet<int> ();
	public static event Action OnInterstitialLoaded, OnInterstitialLoadFail, OnInterstitialClosed;

	public static void Init () { Debug.Log ("Ads: initialised"); }
	public static int CreateAdBanner (TextAnchor anchor, GADBannerSize size) {
		banners.Add (++lastBanner);
		Debug.Log ("Ads: banner " + lastBanner + " created, " + size + " at " + anchor);
		return lastBanner;
	}
	public static bool IsBannerLoaded (int id) { return banners.Contains (id); }
	public static void ShowBanner (int id) { Debug.Log ("Ads: banner " + id + " shown"); }
	public static void HideBanner (int id) { Debug.Log ("Ads: banner " + id + " hidden"); }
	public static void DestroyBanner (int id) {
		banners.Remove (id);
		Debug.Log ("Ads: banner " + id + " destroyed");
	}
	public static void LoadInterstitialAd () {
		Debug.Log ("Ads: interstitial loaded");
		if (OnInterstitialLoaded != null)
			OnInterstitialLoaded ();
	}
	public static void ShowInterstitialAd () {
		Debug.Log ("Ads: interstitial shown and closed");
		if (OnInterstitialClosed != null)
			OnInterstitialClosed ();
	}
	public static void ResetActions () {
		OnInterstitialLoaded = OnInterstitialLoadFail = OnInterstitialClosed = null;
		Debug.Log ("Ads: interstitial handlers reset");
	}
}
