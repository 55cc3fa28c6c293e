/*
 * Creates a bottom smart banner when the NoAds preference is 0, then polls until it loads and
 * shows it. The static members let other scripts hide the banner or reach this component.
 */
using UnityEngine;
using System.Collections;

public class Banner_Ad : MonoBehaviour {
	public static int bannerid;
	public static Banner_Ad instance;
	void Awake () {
		instance = this;
		if (PlayerPrefs.GetInt ("NoAds") == 0) {
			UM_AdManager.Init ();
			bannerid = UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
		}
		instance.StartCoroutine (RunAd());
	}

	public static IEnumerator RunAd () {
		if (PlayerPrefs.GetInt ("NoAds") == 0) {
			yield return null;
		}
		for (;;) {
			// Polls at the end of every frame until the banner reports loaded; the loop ends only
			// after the banner is shown.
			if (UM_AdManager.IsBannerLoaded (bannerid)) {
				UM_AdManager.ShowBanner(bannerid);
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}

	public void Destroy() {
		Debug.Log ("Banner Ad Destroy method called");
		UM_AdManager.DestroyBanner (bannerid);
	}

	//Calling Non-Static or non-const cannot work hence using static method
	public static void HideBanner() {
		if (PlayerPrefs.GetInt ("NoAds") == 0) {
			Debug.Log ("Banner Hidden");
			UM_AdManager.HideBanner (bannerid);
		}
	}
}
