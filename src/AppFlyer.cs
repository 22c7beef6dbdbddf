/*
 * Sets up AppsFlyer tracking once when the component starts. It passes the key and app id, turns
 * debug off, and registers the object and method names that receive purchase-validation and
 * conversion-data results. Only then does it report the launch, and the conversion-data handler
 * here just logs the data.
 */
using UnityEngine;

public class AppFlyer : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Debug.Log ("flyer");
		AppsFlyer.setAppsFlyerKey ("YOUR_APPSFLYER_DEV_KEY");
		AppsFlyer.setAppID ("YOUR_APP_ID");
		AppsFlyer.setIsDebug (false);
		AppsFlyer.createValidateInAppListener ("AppsFlyerTrackerCallbacks", "onInAppBillingSuccess", "onInAppBillingFailure");
		AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks",                       "didReceiveConversionData",
		                             "didReceiveConversionDataWithError");                                             
		AppsFlyer.trackAppLaunch ();
	}



	
	public void didReceiveConversionData(string conversionData) {                              
		print ("AppsFlyerTrackerCallbacks:: got conversion data = " + conversionData);        
	}                                                                                          








	// Update is called once per frame
	void Update () {
		
	}
}
