/*
 * Runs the in-game HUD, reading Player and GameController each frame to refresh ammo, coins,
 * score, health and power bars, weapon button art and the attack cooldown. It also handles pausing
 * with a three-second countdown before play resumes, the revive offer paid in coins or by video
 * ad, combo popups and analytics events. Pausing saves Time.timeScale in timescale and sets it to
 * 0; Resume2 restores the saved value once the countdown in Update ends.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class UIControler : MonoBehaviour {

	public Player player;
	public GameController controler;
	public Image healbar;
	public Image attack;
	public Image fillPower;

	public Text bullets1;
	public Text bullets2;
	public Text bullets3;
	public Text coin;
	public Text score;
	public Text resume;

	public Text coinRevive;
	public Text costRevive;
	public Text txtHighScore;

	public Text txtTutorial;

	public Button btnRevive;
	public Button sword;
	public Button gun1;
	public Button gun2;
	public Button gun3;
	public Sprite lockGun;
	public Sprite defaultWeapon;
	public Sprite activeWeapon;
	public GameObject panelGameover;
	public GameObject panelPauseGame;
	public GameObject panelRevive;
	public GameObject panelNextStage;
	public GameObject panelbossfight;

	public GameObject turnOnSound;
	public GameObject turnOffSound;
	public GameObject turnOnMusic;
	public GameObject turnOffMusic;

	public GameObject combo;
	public GameObject startBonus;


	/// <summary>
	/// Attack cooldown clock that climbs from 0 toward player.countdown; the attack button works
	/// only once it gets there.
	/// </summary>
	float countDown;
	int hightScore;


	public Text txtfps;
	float fps=60;
	float timescale;
	/// <summary>
	/// Seconds left before a resumed game unpauses, counted with unscaled time because timeScale is
	/// 0 meanwhile.
	/// </summary>
	float timeresume;


	public GameObject panelMoreCoin;
	public GameObject panelShop;

	public int priceRevive;
	public GameObject eff_coin;

	/// <summary>
	/// Negative offset on the shown health: SetMoreHealth drops it to -10 and each FillMorehealth
	/// call adds 1 until it reaches 0, so the bar dips and then refills.
	/// </summary>
	float moreHealth;

	public GoogleAnalyticsV4 googleAnaly;
	// Use this for initialization
	void Start () 
	{
		// Starting at a full cooldown makes the attack ready at once.
		countDown=player.countdown;
		hightScore=Data.GetValue("highscore");
		txtHighScore.text=hightScore.ToString("N0");
	}


	void Update () 
	{
		// Moving average that gives the new frame a tenth of the weight: with 60 shown and a 0.02
		// s frame, (50+540)/10 = 59.
		fps=((1/Time.deltaTime)+(9*fps))/10;
		txtfps.text=fps.ToString("000");
		fillPower.fillAmount=(float)player.countPower/player.fillPower;
		bullets1.text=player.bullets1.ToString();
		bullets2.text=player.bullets2.ToString();
		bullets3.text=player.bullets3.ToString();


		if(player.bullets1>0)
		{
			gun1.interactable=true;
		}
		else
		{
			gun1.interactable=false;
		}
		if(player.bullets2>0)
		{
			gun2.interactable=true;
		}
		else
		{
			gun2.interactable=false;
		}
		if(player.bullets3>0)
		{
			gun3.interactable=true;
		}
		else
		{
			gun3.interactable=false;
		}
		if(!Player.gun1.unlock)
		{
			gun1.transform.GetChild(0).GetComponent<Image>().sprite=lockGun;
		}
		// Gun2's lock icon appears only when it is locked and also out of ammo, while gun1 and
		// gun3 show it whenever they are locked.
		if(!Player.gun2.unlock && player.bullets2==0)
		{
			gun2.transform.GetChild(0).GetComponent<Image>().sprite=lockGun;

		}
		if(!Player.gun3.unlock)
		{
			gun3.transform.GetChild(0).GetComponent<Image>().sprite=lockGun;
		}
		// Highlights the equipped weapon's button and resets the other three.
		if(player.weapon==WeaponName.sword)
		{
			sword.GetComponent<Image>().sprite=activeWeapon;
			gun1.GetComponent<Image>().sprite=defaultWeapon;
			gun2.GetComponent<Image>().sprite=defaultWeapon;
			gun3.GetComponent<Image>().sprite=defaultWeapon;

		}
		else if(player.weapon==WeaponName.shotgun1)
		{
			sword.GetComponent<Image>().sprite=defaultWeapon;
			gun1.GetComponent<Image>().sprite=activeWeapon;
			gun2.GetComponent<Image>().sprite=defaultWeapon;
			gun3.GetComponent<Image>().sprite=defaultWeapon;
		}
		else if(player.weapon==WeaponName.shotgun2)
		{
			sword.GetComponent<Image>().sprite=defaultWeapon;
			gun1.GetComponent<Image>().sprite=defaultWeapon;
			gun2.GetComponent<Image>().sprite=activeWeapon;
			gun3.GetComponent<Image>().sprite=defaultWeapon;
		}
		else if(player.weapon==WeaponName.shotgun3)
		{
			sword.GetComponent<Image>().sprite=defaultWeapon;
			gun1.GetComponent<Image>().sprite=defaultWeapon;
			gun2.GetComponent<Image>().sprite=defaultWeapon;
			gun3.GetComponent<Image>().sprite=activeWeapon;
		}

		coin.text=	controler.coin.ToString();

		score.text=	controler.score.ToString("N0");


		healbar.fillAmount=(player.health+moreHealth)/player.healthMaximun;

		// The fill is taken before the increment, so it shows last frame's progress; the button
		// stays disabled until countDown reaches player.countdown.
		attack.fillAmount=countDown/player.countdown;
		if(countDown<player.countdown)
		{
			countDown+=Time.deltaTime;
			attack.GetComponent<Button>().enabled=false;
		}
		else
		{
			attack.GetComponent<Button>().enabled=true;
		}

		// The countdown halts while the pause panel is open again; "N0" rounds, so 2.4 s left
		// shows as 2.
		if(timeresume>0 && !panelPauseGame.activeSelf)
		{
			timeresume-=Time.unscaledDeltaTime;
			resume.text=timeresume.ToString("N0");
			if(timeresume<=0)
			{
				Resume2();
			}
		}
	}

	public void PlayerAttack()
	{
		player.Attack();
		// Restarting the cooldown here makes Update disable the attack button until it refills.
		countDown=0;
	}

	public void PlayerJump()
	{
		// Allows at most two jumps, as counted by the player.
		if(player.countJump<2)
		{
			player.Jump();
		}
	}

	public void PauseGame()
	{
		// Saves the scale only when the game is not already paused, so a second pause never stores
		// 0 and leaves the game frozen after resume.
		if(Time.timeScale!=0)
		{
			timescale=Time.timeScale;

		}
		Time.timeScale=0;
		panelPauseGame.SetActive(true);
		resume.gameObject.SetActive(false);
		FindObjectOfType<googleAds>().CallInterAds();

		ReLoadPauseGame();
	}

	void OnApplicationPause(bool pauseStatus) {
		// Freezes the game as PauseGame does when the app goes to the background, but only while
		// the player is alive and without the interstitial ad.
		if (pauseStatus && player.health>0)
		{
			if(Time.timeScale!=0)
			{
				timescale=Time.timeScale;
			}
			Time.timeScale=0;
			panelPauseGame.SetActive(true);
			resume.gameObject.SetActive(false);
			ReLoadPauseGame();
		}
	}

	public void MoreCoin()
	{
		panelMoreCoin.SetActive(!panelMoreCoin.activeSelf);
		SoundManager.instance.button.PlayClip();
	}

	public void Shop()
	{
		panelShop.SetActive(!panelShop.activeSelf);
		SoundManager.instance.button.PlayClip();
	}


	public void Resume()
	{

		panelPauseGame.SetActive(false);
		// Only starts the three-second countdown; timeScale stays 0 until Update calls Resume2.
		timeresume=3;
		resume.gameObject.SetActive(true);
		SoundManager.instance.button.PlayClip();
	}

	void Resume2()
	{
		resume.gameObject.SetActive(false);
		Time.timeScale=timescale;

	}

	public void Exit()
	{
		// Time.timeScale is global and outlasts the scene, so it is reset to 1 before scene 0
		// loads.
		Time.timeScale=1;
		Application.LoadLevel(0);
		SoundManager.instance.button.PlayClip();
	}

	public void Sound()
	{
		SoundManager.instance.Sound();
		ReLoadPauseGame();
		SoundManager.instance.button.PlayClip();

	}
	public void Music()
	{
		SoundManager.instance.Music();
		ReLoadPauseGame();
		SoundManager.instance.button.PlayClip();

	}
	void ReLoadPauseGame()
	{
		turnOnSound.SetActive(SoundManager.instance.sound);
		turnOffSound.SetActive(!SoundManager.instance.sound);
		turnOnMusic.SetActive(SoundManager.instance.music);
		turnOffMusic.SetActive(!SoundManager.instance.music);


	}

	public void PanelRevive()
	{

		// Shows the saved coin balance beside the revive price, then calls controler.Die().
		int coin=Data.GetValue("coin");
		coinRevive.text=coin.ToString("N0");
		costRevive.text= priceRevive.ToString("N0");
		controler.Die();

	}
	public void CoinEff(int value,Vector3 pos)
	{
		GameObject clone = Instantiate(eff_coin);
		clone.transform.parent = transform;
		clone.transform.localScale = new Vector3(1, 1, 1);

		clone.transform.position = panelRevive.transform.position;

		// Positive amounts get an explicit plus; negatives already carry their minus sign, and
		// zero shows as 0.
		if (value > 0)
			clone.GetComponentInChildren<Text>().text = "+" + value;
		else
			clone.GetComponentInChildren<Text>().text =  value.ToString();

		GameObject.Destroy(clone,1.3f);
	}

	public void Revive()
	{
		int coin=Data.GetValue("coin");
		// With enough saved coins the player is revived at full health and charged priceRevive;
		// otherwise the more-coins panel toggles.
		if(coin>=priceRevive)
		{
			Debug.Log("Revice!!!");
			panelRevive.GetComponent<Animation>().Play("Close_Revive");
			player.Revive();
			player.health=player.healthMaximun;
			Data.AddValue("coin",-priceRevive);
			controler.ReSume();
			SoundManager.instance.button.PlayClip();
			FindObjectOfType<UIControler>().PostEvent("Results", "Revice using coins", "Revice coins succesful", priceRevive);
		}
		else
		{
			MoreCoin();
		}
	}

	/// <summary>
	/// Revives at full health as Revive does, but charges no coins.
	/// </summary>
	public void ReviveVideoEnd(){
		FindObjectOfType<UIControler>().PostEvent("Results", "Videos Ads Revice Successful", "Revice Success",0);
		panelRevive.GetComponent<Animation>().Play("Close_Revive");
		player.Revive();
		player.health=player.healthMaximun;
		controler.ReSume();
	}

	public void ReviceVideosAds(){
		FindObjectOfType<VideoAds>().ShowUnityAd(string.Empty);
	}

	/// <summary>
	/// Declines the revive: closes the revive panel and shows the game-over panel.
	/// </summary>
	public void Skip()
	{
		
		FindObjectOfType<UIControler>().PostEvent("PressButton", "Press Skip Revice BTN", "Skip Revice BTN",0);
		panelRevive.GetComponent<Animation>().Play("Close_Revive");
		panelGameover.SetActive(true);
		SoundManager.instance.button.PlayClip();
	}

	public void SwitchWeaponSword()
	{
		player.SwitchWeapon(WeaponName.sword);
	}
	public void SwitchWeaponGun1()
	{
		player.SwitchWeapon(WeaponName.shotgun1);
	}
	public void SwitchWeaponGun2()
	{
		player.SwitchWeapon(WeaponName.shotgun2);
	}
	public void SwitchWeaponGun3()
	{
		player.SwitchWeapon(WeaponName.shotgun3);
	}


	public void Combo(int  n,Vector3 pos)
	{
		combo.SetActive(true);
		combo.transform.position=pos;

		// Labels cover 2 to 5 kills, and any other count shows Pentakill.
		switch(n)
		{
		case 2: 
			combo.transform.GetChild(0).GetComponent<Text>().text="Double kill";

			break;
		case 3: 
			combo.transform.GetChild(0).GetComponent<Text>().text="Tripple kill";

			break;
		case 4: 
			combo.transform.GetChild(0).GetComponent<Text>().text="Quadra kill";
			break;
		case 5: 
			combo.transform.GetChild(0).GetComponent<Text>().text="Pentakill";
			break;
		default : 
			combo.transform.GetChild(0).GetComponent<Text>().text="Pentakill";
			break;


		}
		// Sounds start at 3 kills: n from 3 to 8 plays combo[n-2], so 3 plays combo[1], and
		// anything above 8 plays combo[6]; 2 kills stay silent.
		if(n>=3)
		{
			if(n<=8)
			{
			SoundManager.instance.combo[n-2].PlayClip();
			}
			else
			{
				SoundManager.instance.combo[6].PlayClip();

			}
		}



	}
	public void SetMoreHealth()
	{
		moreHealth=-10;
	}
	public void FillMorehealth()
	{
		if(moreHealth<0)
		{
			moreHealth++;
		}
	}




	/// <summary>
	/// Forwards one analytics event with its category, action, label and value to googleAnaly.
	/// </summary>
	public void PostEvent(string type, string action, string label, long valueNum)
	{
		googleAnaly.LogEvent(type, action, label, valueNum);

	}

}
