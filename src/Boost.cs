/*
 * Runs the boost-selection screen before a level. Equip toggles five static boost flags, and
 * Refresh turns them into a total cost of 300 coins per boost and into each item's on/off visuals.
 * Play charges that cost from saved coins and shows the loading object, and Update keeps the coin
 * and cost labels current every frame. A one-time tutorial coroutine steps the player through
 * choosing item 3 and then pressing Play, using flags those handlers set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Boost : MonoBehaviour {

    /// <summary>
    /// These are static, so choices outlive this screen; setting reset clears them all on the next
    /// Update.
    /// </summary>
    public static bool doublecoin = false, moreHealth = false, shortgun = false, superpower = false, motor = false;
    public MainMenu menu;
    int cost;
    public Text txtCoin, txtCost, txtProgress;
    public Button go;
    public GameObject panelfog, forcusBoost, forcusPlay;
    public Transform items;
    public GameObject loading;

    /// <summary>
    /// Set by Equip for item 3 and by Play or Loading; each releases one wait in Tutorial3.
    /// </summary>
    bool tutorialBoost = false;
    bool tutorialBoost2 = false;
    public GameObject paneltutorial;
    /// <summary>
    /// Set by ClickDialog to release the tutorial's first dialog wait.
    /// </summary>
    bool waitClickDialog = false;

    public static bool reset;
	public static bool loadAnimation = false;

	void OnEnable()
    {
        menu.coin = Data.GetValue("coin");
        Refresh();

        // Runs only once tutorial3 is saved and while tutorial4 or tutorial5 is missing; Tutorial3
        // itself saves only tutorial4.
        if(PlayerPrefs.HasKey("tutorial3"))
			if(!PlayerPrefs.HasKey("tutorial4") || !PlayerPrefs.HasKey("tutorial5")){
				StartCoroutine(Tutorial3());
			}
    }

    IEnumerator Tutorial3(){
		// Grants 300 coins the first time the tutorial starts; reopening it grants nothing again.
		if(!PlayerPrefs.HasKey("tutorial4coin")){
			Data.AddValue("coin", 300);
			PlayerPrefs.SetInt("tutorial4coin", 1);
		}
        yield return new WaitForSeconds(0.5f);

        paneltutorial.SetActive(true);
        paneltutorial.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "You can boost your adventure by adding additional items.";

        // Polls once per frame until the dialog button is clicked.
        while(!waitClickDialog)
            yield return null;

        paneltutorial.SetActive(false);
        panelfog.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        forcusBoost.SetActive(true);

        while(!tutorialBoost)
            yield return null;

        panelfog.SetActive(false);
        forcusBoost.SetActive(false);

        panelfog.SetActive(true);
        forcusPlay.SetActive(true);

        while(!tutorialBoost2)
            yield return null;

        panelfog.SetActive(false);
        forcusPlay.SetActive(false);

        PlayerPrefs.SetInt("tutorial4", 1);
    }

    public void Equip(int item)
    {
        // Any number outside 1–5 falls back to toggling double coin, the same as 1.
        switch (item)
        {
            case 1:
                doublecoin = !doublecoin;
                break;
            case 2:
                superpower = !superpower;
                break;
            case 3:
                shortgun = !shortgun;
                tutorialBoost = true;
                break;
            case 4:
                motor = !motor;
                break;
            case 5:
                moreHealth = !moreHealth;
                break;
            default:
                doublecoin = !doublecoin;
                break;
        }
        Refresh();
        SoundManager.instance.button.PlayClip();
    }

    void LoadItem(Transform item, bool status)
    {
        // Child 0 shows the unselected look, child 1 the selected one.
        item.GetChild(0).gameObject.SetActive(!status);
        item.GetChild(1).gameObject.SetActive(status);
    }

    public void Update()
    {
        // Labels are rewritten every frame, so coin changes made elsewhere show up without a
        // Refresh call.
        txtCoin.text = menu.coin.ToString("N0");
        txtCost.text = cost.ToString("N0");

        if(reset){
            reset = false;
            doublecoin = false;
            moreHealth = false;
            superpower = false;
            shortgun = false;
            motor = false;
            Refresh();
        }
    }

    void Refresh()
    {
        // Each selected boost adds 300; for example, double coin plus motor gives 600.
        cost = 0;
        cost += doublecoin ? 300 : 0;
        cost += moreHealth ? 300 : 0;
        cost += shortgun ? 300 : 0;
        cost += superpower ? 300 : 0;
        cost += motor ? 300 : 0;

        // Child index equals the Equip item number minus one.
        LoadItem(items.GetChild(0), doublecoin);
        LoadItem(items.GetChild(1), superpower);
        LoadItem(items.GetChild(2), shortgun);
        LoadItem(items.GetChild(3), motor);
        LoadItem(items.GetChild(4), moreHealth);
    }

    public void Play()
    {
		// Without enough coins, the coin offer opens and nothing is charged.
		if(menu.coin < cost){
			FindObjectOfType<MainMenu>().MoreCoin();
			return;
		}
		
		// The stored coin value is charged; menu.coin is refreshed from storage the next time
		// OnEnable runs.
		Data.AddValue("coin", -cost);
        SoundManager.instance.button.PlayClip();
        tutorialBoost2 = true;

        LoadLevel.levelLoad = 1;
        loading.SetActive(true);
    }

    public SkeletonDataAsset[] skeletonDataAssets;

    public void LoadGameData(){
        Shader.WarmupAllShaders ();
        // Null slots are skipped.
        for(int i = 0 ; i < skeletonDataAssets.Length; i++){
			if(skeletonDataAssets[i] != null)
                skeletonDataAssets[i].GetSkeletonData(false);
		}
    }
    
    IEnumerator Loading()
    {
        tutorialBoost2 = true;
        // The static flag limits shader and skeleton warmup to once per run.
        if (!loadAnimation)
        {
            LoadGameData();
            loadAnimation = true;
        }

        AsyncOperation async = Application.LoadLevelAsync("GamePlay");
        while (!async.isDone)
        {
            // Progress is shown as a percentage with two decimals.
            txtProgress.text = async.progress.ToString("P2");
            yield return null;
        }

        Debug.Log("loading complete");
    }

    public void ClickDialog()
    {
        waitClickDialog = true;
    }

}
