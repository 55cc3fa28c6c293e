using UnityEngine;
using UnityEngine.SceneManagement;

public class InterstitialsAd : MonoBehaviour {
	/// <summary>
	/// Static, so the count survives scene reloads within one run.
	/// </summary>
	public static int countPlay = 0;

	void Awake () 
	{
		countPlay++;
		// An ad is requested on plays 1, 5, 9 and so on, and only while ads are still enabled.
		if (PlayerPrefs.GetInt ("NoAds") == 0 && countPlay % 4 == 1) {
			InitialActions ();										//subscribe to events
			UM_AdManager.LoadInterstitialAd ();						//calling load
		}
	}
	void InitialActions()
	{
		UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;			// subscribe to events
		UM_AdManager.OnInterstitialLoadFail += HandleOnInterstitialLoadFail;
		UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;

	}
	void HandleOnInterstitialClosed ()					//when ad was closed
	{
		Debug.Log ("Interstitial Ad was closed");
		// Clears the handlers after the ad closes or fails to load, so the next request subscribes
		// again fresh.
		UM_AdManager.ResetActions ();
	}
	void HandleOnInterstitialLoadFail ()				// when ad filed to load
	{
		Debug.Log ("Interstitial is failed to load");
		UM_AdManager.ResetActions ();

	}
	void HandleOnInterstitialLoaded () 					// When Ad is loaded in and ready to play
	{
		Debug.Log ("Interstitial ad content ready");
		UM_AdManager.ShowInterstitialAd ();
	}
	public void Button()
	{
		SceneManager.LoadScene ("AdmobScene");
	}
}
