/*
 * Initializes Unity Ads at start and plays video ads whose reward is chosen by static flags. A
 * caller sets isCallEarnCoin or isCallBonus before ShowUnityAd; Callx2Bonus sets the latter. When
 * the ad finishes, CheckVideoAds pays 200 coins, else 1000 coins, else ends a revive through
 * UIControler.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class VideoAds : MonoBehaviour {

    /// <summary>
    /// The flags are static, so they outlive this instance. isCallRevive is only ever cleared, and
    /// the revive path runs whenever neither coin flag is set.
    /// </summary>
    public static bool isCallEarnCoin = false , isCallRevive , isCallBonus;
	public static int coin , gems;
	[SerializeField]
	string gameID = "YOUR_UNITY_ADS_GAME_ID";
    // Use this for initialization
    void Start()
    {
        Advertisement.Initialize(gameID, true);
    }

    // Update is called once per frame
    void Update()
    {
    }

	public void Callx2Bonus()       
	{
		isCallBonus = true;        
		ShowUnityAd ();                      
	}                                                   
	
    public void ShowUnityAd(string zone = "")
    {
		
		// An empty zone string is passed to Show as null.
		if (string.Equals(zone, string.Empty))
		{
			zone = null;
		}
		
		var options = new ShowOptions();
		options.resultCallback = AdCallbackhandler;
		
        // When no ad is ready, nothing is shown and the ad counts as failed.
        if (Advertisement.IsReady())
        {
            Advertisement.Show(zone, options);
        }
        else
        {
            AdCallbackhandler(ShowResult.Failed);
        }
    }
	void CheckVideoAds()      
	{
		// The flags are checked in order, and each is cleared before paying, so one finished ad
		// pays once.
		if (isCallEarnCoin)            
		{
            isCallEarnCoin = false;
			FindObjectOfType<MainMenu> ().CoinEff (200, new Vector3 (0, 0, 0));

			Data.AddValue ("coin", 200);                
		}   
		else if (isCallBonus)            
		{
			isCallBonus = false;	
			Data.AddValue ("coin", 1000);
			if(Application.loadedLevel ==1)
			FindObjectOfType<UIControler>().CoinEff(1000, new Vector3(0,0,0));			
			else
			FindObjectOfType<MainMenu> ().CoinEff (1000, new Vector3 (0, 0, 0));
		}
		else     
		{
		       FindObjectOfType<UIControler>().ReviveVideoEnd();                 
		}   
	}	
	
	void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
                // Clearing here means a later finished ad will not pay this one's reward.
                isCallEarnCoin = false;isCallBonus = false;isCallRevive = false;
                Debug.Log("I swear this has never happened to me before");
                break;
            
			case ShowResult.Finished:
				CheckVideoAds ();
                break;
            
			case ShowResult.Skipped:
                // Skipping clears every flag, as failing does, so no reward is paid.
                isCallEarnCoin = false;isCallBonus = false;isCallRevive = false;             
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
        }
    }
}
