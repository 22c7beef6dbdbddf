using UnityEngine;
using GoogleMobileAds.Api;

public class googleAds : MonoBehaviour
{
	public static googleAds instance;
    /// <summary>
    /// Seconds since start or since the last interstitial attempt.
    /// </summary>
    float timeleft = 0f;
	GoogleMobileAds.Api.InterstitialAd interstitial;
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        // Keeps only the first instance across scenes and destroys later copies.
        if (instance == null)
        {
            instance = this;
			CreateInter();
        }
        else
        {
            Destroy(gameObject);
        }
    }
	void CreateInter()
	{
		// The ad before is shown or failed to load, so it is destroyed to release its resources.
		if (interstitial != null)
			interstitial.Destroy();
		interstitial 	 = new InterstitialAd ("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
	// Update is called once per frame
	void Update()
	{
		timeleft += Time.deltaTime;
	}

	public void CallInterAds()
	{
        // Shows at most once per 70 seconds, never once "removeads" exists, and only after
        // "tutorial4" exists. The timer resets even when no ad is loaded.
        if( (timeleft > 70) && !PlayerPrefs.HasKey("removeads") && PlayerPrefs.HasKey("tutorial4"))
        {
            timeleft = 0;
            Debug.Log("Call inter ads");
			if (interstitial.IsLoaded()) {
				interstitial.Show ();
			}
			// An interstitial is shown only once, and a request that failed to load is made again,
			// so the next one starts loading right away.
			CreateInter ();
        }
	}
	
	public void ShowBanner()
	{
	}
	
	public void HideBanner()
	{
	}
	
}
