/*
 * Runs the main menu scene. Awake checks a saved timestamp to decide whether to show the daily
 * bonus, then loads the coin total and the upgrade, challenge and mission data. Start may show the
 * rating prompt, the earn-coin button and one of two guided tutorials. Each tutorial is a
 * coroutine that polls flags set by button handlers such as Upgrade, UpgradeHealth, UpgradeWeapon
 * and ClickDialog. Update copies the stored coin total into every coin label each frame. The
 * remaining public methods are button handlers that animate panels, play the click sound, log
 * analytics events and toggle sound, music and notifications.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour
{
    public int coin;
    public Text[] txtcoin;
    public Button btnHero, btnWeapon;
    public GameObject panelMoreCoin, panelShop, panelSetting, panelUpgrade, panelMission, panelChallenges, panelTopplayer, panelBoost,
                    panelExit, panelHero, panelWeapon, panelOpenGif, panelLoading,
                    turnOnSound, turnOffSound, turnOnMusic, turnOffMusic, turnOnNoti, turnOffNoti;
    public WeaponUpgrade weaponUpgrade;
    public CharacterUpgrade characterUpgrade;
    public Challenge challenge;
    public MissionCTL mission;
    public GameObject dailyBonus_obj;
    /// <summary>
    /// Static, so it survives reloading the menu scene. Awake sets it to 1 when no "getDay" is
    /// saved, and on a later Awake in the same run a value of 1 shows the daily bonus and moves it
    /// to 2.
    /// </summary>
    public static int bonusStatus;
    /// <summary>
    /// checkday holds the time from the saved "getDay" moment to the current local time, worked out
    /// in Awake.
    /// </summary>
    System.TimeSpan checkday, getDay;
    public GameObject eff_coin;

    public GameObject earCoin_btn;
    #region tutorial
    /// <summary>
    /// Static, and true while a tutorial coroutine is running; Upgrade records tutorialUpgrade only
    /// while it is set.
    /// </summary>
    public static bool tutorial = false;
    public GameObject panelfog;
    public GameObject forcusUpgrade;
    public GameObject panelfog2, forcusUpgradeHealth, forcusUpgradeWeapon, forcusUpgradeReload;
    
    /// <summary>
    /// Static and false only until the first Start of the app run, so the rating check is skipped
    /// on the first menu visit.
    /// </summary>
    public static bool isStartGame = false;
    public GameObject paneltutorial;
    #endregion
    public GameObject confirmVideo;
    public GameObject ratingGame;
    /// <summary>
    /// Once set, the rating prompt is not considered again during this app run, even if it was not
    /// shown.
    /// </summary>
    public static bool isRating = false;
    public GameObject[] list_btn;
    public GoogleAnalyticsV4 googleAnaly;
    /// <summary>
    /// Spawns the coin effect as a child of the menu and labels it with a signed amount: 500 shows
    /// "+500", -200 shows "-200" and 0 shows "0". The effect is destroyed after 1.3 seconds.
    /// </summary>
    public void CoinEff(int value, Vector3 pos)
    {
        GameObject eff = Instantiate(eff_coin,pos, Quaternion.identity) as GameObject;
        // Assigning transform.parent keeps the world scale, so the local scale is set back to 1 on
        // the next line.
        eff.transform.parent = transform;
        eff.transform.localScale = new Vector3(1, 1, 1);
        if (value > 0)
        {
            eff.GetComponentInChildren<Text>().text = "+" + value.ToString();
        }
        else
        {
            eff.GetComponentInChildren<Text>().text = value.ToString();
        }
        Destroy(eff, 1.3f);
    }
    void Awake()
    {
        //get day gift
        System.DateTime currentTime = System.DateTime.Now;
        // There are three cases. If "getDay" is saved and the status is not 1, the elapsed time
        // decides. If the status is 1, the bonus is shown and the status becomes 2. Otherwise the
        // status becomes 1, so the bonus appears on the next Awake in this run.
        if (PlayerPrefs.HasKey("getDay") || bonusStatus == 1)
        {
            if (bonusStatus != 1)
            {             
                // "getDay" is saved in the round-trip format, which reads the same in every culture;
                // a time saved in the culture's own format before that is read as it was.
                string saved = PlayerPrefs.GetString("getDay");
                System.DateTime day;
                // If neither the exact parse nor the fallback Parse can read the string, Parse
                // throws and Awake ends before the loads below.
                if (!System.DateTime.TryParseExact(saved, "o", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind, out day))
                    day = System.DateTime.Parse(saved);
                checkday = currentTime.Subtract(day);
                Debug.Log("get daily bonus time:" + checkday.TotalHours + " h");
                // For example, a save from 30 hours ago gives 30 >= 24 and opens the bonus, while
                // a save from 10 hours ago leaves it closed.
                if (checkday.TotalHours >= 24)
                {
                    //get todaybonus by one day
                    dailyBonus_obj.SetActive(true);
                }
            }
            else
            {
                bonusStatus = 2;
                dailyBonus_obj.SetActive(true);
            }
                       
        }
        else
        {
            bonusStatus = 1;
        }
        // The cached coin value is refreshed every frame by Update, so this first read only covers
        // the time before the first frame.
        coin = Data.GetValue("coin");
        weaponUpgrade.Load();
        characterUpgrade.Load();       
        challenge.Load();
        mission.Load();
    }
    /// <summary>
    /// These three flags are set by Upgrade, UpgradeHealth and UpgradeWeapon and polled by the
    /// tutorial coroutines. Nothing here resets them, so once a flag is true it stays true for this
    /// menu instance.
    /// </summary>
    private bool tutorialUpgrade = false;
    private bool tutorialUpgradeHealth = false;
    private bool tutorialUpgradeWeapon = false;
    void Start()
    {
        // The first Start of the run only records that the game started. On later visits, the
        // rating panel opens only when no "rating" key is saved, "tutorial4" exists and "dailyday"
        // is at least 3.
        if (!isStartGame)
        {
            isStartGame = true;
        }
        else if(!isRating && !PlayerPrefs.HasKey("rating"))
        {
            isRating = true;
            if (PlayerPrefs.HasKey("tutorial4") && PlayerPrefs.GetInt("dailyday") >=3)
            {
                ratingGame.SetActive(true);
            }                
        }     
        // The earn-coin button is offered only if an ad is ready when the menu starts; ShowVideo
        // hides it again.
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            earCoin_btn.SetActive(true);
        }
        #region tutorial
        // Both conditions depend on "tutorial2", one requiring it and one requiring its absence,
        // so at most one tutorial coroutine starts per Start.
        if (PlayerPrefs.HasKey("tutorial") && !PlayerPrefs.HasKey("tutorial2"))
        {
            tutorial = true;
            StartCoroutine(Tutorial());
        }
        if (PlayerPrefs.HasKey("tutorial2") && !PlayerPrefs.HasKey("tutorial3"))
        {
            tutorial = true;
            StartCoroutine(Tutorial2());
        }
        #endregion
    }
    #region Tutorial
    /// <summary>
    /// Set by ClickDialog. Both tutorials wait on this flag before they move past the dialog.
    /// </summary>
    bool waitClickDialog = false;
    /// <summary>
    /// Steps in order: wait 0.5 s, wait while the daily bonus is open, show the dialog until it is
    /// clicked, fog the screen and highlight the upgrade button until Upgrade runs, then highlight
    /// health until UpgradeHealth runs. At the end it saves "tutorial2".
    /// </summary>
    IEnumerator Tutorial()
    {
        // The coins are added when the coroutine first starts. If the app quits before "tutorial2"
        // is saved, the next launch runs the tutorial again but does not add them again.
        if (!PlayerPrefs.HasKey("tutorial2coin"))
        {
            Data.AddValue("coin", 1200);
            PlayerPrefs.SetInt("tutorial2coin", 1);
        }
        yield return new WaitForSeconds(0.5f);
        // Keeps the tutorial dialog from opening on top of the daily bonus panel.
        while (dailyBonus_obj.activeSelf)
        {
            yield return null;
        }
        paneltutorial.SetActive(true);
        paneltutorial.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "You should upgrade your hero frequently to level up power";
        while (!waitClickDialog)
        {
            yield return null;
        }
        paneltutorial.SetActive(false);
        panelfog.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        forcusUpgrade.SetActive(true);
        while (!tutorialUpgrade)
        {
            yield return null;
        }
        panelfog.SetActive(false);
        forcusUpgrade.SetActive(false);
        panelfog2.SetActive(true);
        forcusUpgradeHealth.SetActive(true);
        while (!tutorialUpgradeHealth)
        {
            yield return null;
        }
        panelfog2.SetActive(false);
        forcusUpgradeHealth.SetActive(false);
      
       
        // With "tutorial2" saved, the next Start finds it without "tutorial3" and runs Tutorial2
        // instead.
        PlayerPrefs.SetInt("tutorial2", 1);
        tutorial = false;
    }
    /// <summary>
    /// Follows the same pattern as Tutorial with 500 coins, then adds a weapon step and a reload
    /// step. The reload step waits on the same flag that UpgradeHealth sets.
    /// </summary>
    IEnumerator Tutorial2()
    {
        if (!PlayerPrefs.HasKey("tutorial3coin"))
        {
            Data.AddValue("coin", 500);
            PlayerPrefs.SetInt("tutorial3coin", 1);
        }
        yield return new WaitForSeconds(0.5f);
        while (dailyBonus_obj.activeSelf)
        {
            yield return null;
        }
        // For the rest of this menu instance, Play skips the boost panel and goes straight to
        // loading, even after "tutorial3" is saved.
        skipboost = true;
        paneltutorial.SetActive(true);
        paneltutorial.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "You should upgrade hero's weapon frequently to attack stronger, faster";
        while (!waitClickDialog)
        {
            yield return null;
        }
        paneltutorial.SetActive(false);
        panelfog.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        forcusUpgrade.SetActive(true);
        while (!tutorialUpgrade)
        {
            yield return null;
        }
        panelfog.SetActive(false);
        forcusUpgrade.SetActive(false);
       
        panelfog2.SetActive(true);
        forcusUpgradeWeapon.SetActive(true);
        while (!tutorialUpgradeWeapon)
        {
            yield return null;
        }
        panelfog2.SetActive(false);
        forcusUpgradeWeapon.SetActive(false);

        panelfog2.SetActive(true);
        forcusUpgradeReload.SetActive(true);
        while (!tutorialUpgradeHealth)
        {
            yield return null;
        }
        panelfog2.SetActive(false);
        forcusUpgradeReload.SetActive(false);


        PlayerPrefs.SetInt("tutorial3", 1);
        tutorial = false;
    }
    #endregion
    /// <summary>
    /// Reading the stored value every frame shows coin changes made by other scripts. "N0" adds the
    /// current culture's group separators, so 1234567 shows as "1,234,567" under en-US.
    /// </summary>
    void Update()
    {
        coin = Data.GetValue("coin");
        for (int i = 0; i < txtcoin.Length; i++)
        {
            txtcoin[i].text = coin.ToString("N0");
        }
    }
    bool skipboost = false;
    /// <summary>
    /// The boost panel appears only once "tutorial3" is saved and skipboost is not set. Otherwise
    /// the level index is set to 1 and the loading panel is shown. The banner is hidden in both
    /// branches.
    /// </summary>
    public void Play()
    {
        if (PlayerPrefs.HasKey("tutorial3") && !skipboost)
        {
            panelBoost.SetActive(true);
            SoundManager.instance.button.PlayClip();
            FindObjectOfType<googleAds>().HideBanner();
        }
        else
        {
            LoadLevel.levelLoad = 1;
            FindObjectOfType<googleAds>().HideBanner();
            panelLoading.SetActive(true);
        }
    }
    public void Go()
    {
        SoundManager.instance.button.PlayClip();
    }
    public void ShowVideo()
    {
        PostEvent("PressButton", "Press EarnCoin BTN", "Press EarnCoin BTN", 0);
        earCoin_btn.SetActive(false);
        VideoAds.isCallEarnCoin = true;
        FindObjectOfType<VideoAds>().ShowUnityAd(string.Empty);
        confirmVideo.SetActive(false);
    }
    public void CallEarCoin()
    {
        // Opens only the confirmation dialog; ShowVideo is the action taken on confirm.
        confirmVideo.SetActive(true);
    }
    public void Back()
    {
        FindObjectOfType<googleAds>().ShowBanner();
        panelBoost.SetActive(false);
        SoundManager.instance.button.PlayClip();
    }
    public void MoreCoin()
    {
        // Each press flips the panel between shown and hidden.
        panelMoreCoin.SetActive(!panelMoreCoin.activeSelf);
        SoundManager.instance.button.PlayClip();
    }
    public void Shop()
    {
        // Plays the default clip of this object's Animation to open the shop; ShopClose plays
        // "shopClose" on the same component.
        GetComponent<Animation>().Play();
        SoundManager.instance.button.PlayClip();
        PostEvent("PressButton", "Press Open Shop BTN", "Press Open Shop BTN", 0);
    }
    public void ShopClose()
    {
        GetComponent<Animation>().Play("shopClose");
        SoundManager.instance.button.PlayClip();
        PostEvent("PressButton", "Press Close Shop BTN", "Press Close Shop BTN", 0);
    }
    public void Setting()
    {
        PostEvent("PressButton", "Press Setting BTN", "Press Setting BTN", 0);
        panelSetting.GetComponent<Animation>().Play("OpenSetting");
        // Sets the notification icons from the static flag before the panel opens, and
        // ReLoadSetting does the same for sound and music.
        if (PushNoti.isOffNoti)
        {
            turnOnNoti.SetActive(false);
            turnOffNoti.SetActive(true);
        }
        else
        {
            turnOnNoti.SetActive(true);
            turnOffNoti.SetActive(false);
        }
        ReLoadSetting();
        SoundManager.instance.button.PlayClip();
    }
    public void CloseSetting()
    {
        PostEvent("PressButton", "Press Close Setting BTN", "Press Close Setting BTN", 0);
        panelSetting.GetComponent<Animation>().Play("Close_Setting");
        SoundManager.instance.button.PlayClip();
    }
    public void Upgrade()
    {
        PostEvent("PressButton", "Press Update BTN", "Press Update BTN", 0);
        if (tutorial)
        {
            tutorialUpgrade = true;
        }
        panelUpgrade.GetComponent<Animation>().Play("upgrade_open");
        FindObjectOfType<googleAds>().HideBanner();
        SoundManager.instance.button.PlayClip();
    }
    public void CloseUpgrade()
    {
        FindObjectOfType<googleAds>().ShowBanner();
        PostEvent("PressButton", "Press Close Update BTN", "Press Close Update BTN", 0);
        panelUpgrade.GetComponent<Animation>().Play("upgrade_close");
        SoundManager.instance.button.PlayClip();
    }
    public void Mission()
    {
        PostEvent("PressButton", "Press Mission BTN", "Press Mission BTN", 0);
        panelMission.GetComponent<Animation>().Play("OpenSetting");
        SoundManager.instance.button.PlayClip();
        // The check runs 1 second later, after the opening animation has had time to play.
        Invoke("CheckCompleteMission",1);
    }
    public void CheckCompleteMission()
    {
        // The panel must still be active, so a mission panel closed within that second shows no
        // gift. The && stops at the first mission that is not complete.
        if (panelMission.activeSelf && MissionCTL.Current.mission1.CheckComplete() && MissionCTL.Current.mission2.CheckComplete() && MissionCTL.Current.mission3.CheckComplete())
        {          
            panelOpenGif.SetActive(true);
        }
    }
    public void CloseMission()
    {
        PostEvent("PressButton", "Press Close Mission BTN", "Press Close Mission BTN", 0);
        panelMission.GetComponent<Animation>().Play("Close_Setting");
        SoundManager.instance.button.PlayClip();
    }
    public void Challenges()
    {
        PostEvent("PressButton", "Press Challenges BTN", "Press Challenges BTN", 0);
        panelChallenges.GetComponent<Animation>().Play("OpenSetting");
        SoundManager.instance.button.PlayClip();
    }
    public void CloseChallenges()
    {
        panelChallenges.GetComponent<Animation>().Play("Close_Setting");
        SoundManager.instance.button.PlayClip();
    }
    public void TopPlayer()
    {
        PostEvent("PressButton", "Press GameCenter BTN", "Press GameCenter BTN", 0);
        SoundManager.instance.button.PlayClip();
        FindObjectOfType<GameCenter>().ShowLeaderBoard();
    }
    public void ExitYes()
    {
        PostEvent("PressButton", "Press Exit Game Yes BTN", "Press Yes Exit Game BTN", 0);
        panelExit.SetActive(false);
        SoundManager.instance.button.PlayClip();
        Application.Quit();
    }
    public void ExitNo()
    {
        PostEvent("PressButton", "Press Exit No BTN", "Exit Game No BTN", 0);
        panelExit.GetComponent<Animation>().Play("Close_Setting");
        SoundManager.instance.button.PlayClip();
    }
    public void Exit()
    {
        PostEvent("PressButton", "Press Exit Game BTN", "Exit Game BTN", 0);
        panelExit.GetComponent<Animation>().Play("OpenSetting");
        SoundManager.instance.button.PlayClip();
    }
    public void Rating()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.runandgun");
        PostEvent("PressButton", "Press Rating BTN", "Rating BTN", 0);
        SoundManager.instance.button.PlayClip();
    }
    public void Fanpage()
    {
        PostEvent("PressButton", "Press Fanpage BTN", "Fanpage BTN", 0);
        Application.OpenURL("https://www.facebook.com/examplestudio/?ref=hl");
        SoundManager.instance.button.PlayClip();
    }
    public void Sound()
    {
        // The setting is flipped in SoundManager first, so ReLoadSetting shows the new state.
        SoundManager.instance.Sound();
        ReLoadSetting();
        SoundManager.instance.button.PlayClip();
    }
    public void Music()
    {
        SoundManager.instance.Music();
        ReLoadSetting();
        SoundManager.instance.button.PlayClip();
    }
    public void Noti()
    {
        // Flips the static flag and saves it as 1 for off and 0 for on under "isOffNoti", swapping
        // the on and off icons to match.
        if (PushNoti.isOffNoti)
        {
            turnOffNoti.SetActive(false);
            turnOnNoti.SetActive(true);
            PushNoti.isOffNoti = false;
            PlayerPrefs.SetInt("isOffNoti", 0);
        }
        else
        {
            turnOffNoti.SetActive(true);
            turnOnNoti.SetActive(false);
            PushNoti.isOffNoti = true;
            PlayerPrefs.SetInt("isOffNoti", 1);
        }
        SoundManager.instance.button.PlayClip();
    }
    /// <summary>
    /// Each on icon follows the SoundManager value and each off icon its opposite, so exactly one
    /// of each pair is visible.
    /// </summary>
    void ReLoadSetting()
    {
        turnOnSound.SetActive(SoundManager.instance.sound);
        turnOffSound.SetActive(!SoundManager.instance.sound);

        turnOnMusic.SetActive(SoundManager.instance.music);
        turnOffMusic.SetActive(!SoundManager.instance.music);
    }
    #region cheat
    public void AddCoin()
    {
        // Adds 100000 coins and refreshes the cached value at once rather than waiting for the
        // next Update.
        Data.AddValue("coin", 100000);
        coin = Data.GetValue("coin");
        SoundManager.instance.button.PlayClip();
    }

    #endregion
    public void HeroPanel()
    {
        // Acts as a tab: it shows the hero panel and disables its own button so the current tab
        // cannot be pressed again. WeaPonPanel mirrors this.
        SoundManager.instance.button.PlayClip();
        PostEvent("PressButton", "Press Hero Panel BTN", "Press Hero Panel BTN", 0);
        panelHero.SetActive(true);
        panelWeapon.SetActive(false);
        btnHero.interactable = false;
        btnWeapon.interactable = true;
    }
    public void WeaPonPanel()
    {
        SoundManager.instance.button.PlayClip();
        PostEvent("PressButton", "Press WeaPon Panel BTN", "Press WeaPon Panel BTN", 0);
        panelHero.SetActive(false);
        panelWeapon.SetActive(true);
        btnHero.interactable = true;
        btnWeapon.interactable = false;
    }
    public void ClaimGif()
    {
        PostEvent("open gif", "open gif", "open gif", 0);
        Data.AddValue("coin", 500);
        CoinEff(500, new Vector3(0, 0, 0));
        MissionCTL.Current.NewMission();
        panelOpenGif.SetActive(false);
    }
    public void X2Gif()
    {
        PostEvent("open gif", "double gif", "double gif", 0);
        FindObjectOfType<VideoAds>().Callx2Bonus();

        MissionCTL.Current.NewMission();
        panelOpenGif.SetActive(false);
    }
    //Event 
    public void PostEvent(string type, string action, string label, long valueNum)
    {
        // Passes all four values unchanged to the GoogleAnalyticsV4 component set in the
        // inspector.
        googleAnaly.LogEvent(type, action, label, valueNum);
    }
    #region tutorial  
    public void UpgradeHealth()
    {
        tutorialUpgradeHealth = true;
    }
    public void UpgradeWeapon()
    {
        tutorialUpgradeWeapon = true;
    }
    public void ClickDialog()
    {
        waitClickDialog = true;
    }
    #endregion
}
