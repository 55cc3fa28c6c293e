/*
 * Configures the AppsFlyer SDK with its key and app ID, initializes it, then requests conversion
 * data.
 */
using UnityEngine;

public class AppsFlyerScript: MonoBehaviour {

	void Start () {
		AppsFlyer.setAppsFlyerKey ("YOUR_APPSFLYER_DEV_KEY");
		AppsFlyer.setAppID ("YOUR_APP_ID");
		AppsFlyer.init ("YOUR_APPSFLYER_APP_ID");
		AppsFlyer.loadConversionData ("AppsFlyerTrackerCallbacks");
	}

}
