/*
 * Plays whole runs of the game through the Play base class and checks what the player sees and
 * what the save data holds. Each test can seed save keys with Set or Veteran, calling Restart when
 * set values must be in place as the host boots again. It then enters a run with StartRun and
 * drives it only with Tap, Wait, WaitUntil, Fight and Spawn before asserting on the hero, the
 * GameController singleton, mission counters or the text Show returns. The fixed random seed from
 * Play keeps spawned variants repeatable, and Dispose fails any test in which the engine counted
 * an error.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
	/// <summary>
	/// A getter rather than a stored field, so it reads the singleton again after each Restart.
	/// </summary>
	static GameController Game { get { return GameController.instance; } }

	[Fact]
	public void FirstRunPlaysTheTutorialThenTheStages()
	{
		// No tutorial keys are set, so Play leads straight into the game with its tutorial instead
		// of the boost panel.
		StartRun(false);
		// WaitUntil steps frames for at most 5 s and then asserts, printing the screen if the text
		// never appeared.
		WaitUntil(() => UI.txtTutorial.text == "Tap to jump", 5);
		Tap("UIControler.PlayerJump");
		WaitUntil(() => UI.txtTutorial.text == "Tap tap to double jump", 3);
		Tap("UIControler.PlayerJump");
		Tap("UIControler.PlayerJump");
		WaitUntil(() => UI.txtTutorial.text == "Tap \"attack button\" to attack enemy", 5);
		// Fight swings at enemies and items from 0.5 behind to 2.8 ahead and stops early once the
		// condition holds, but asserts nothing itself, hence the checks that follow.
		Fight(10, () => UI.txtTutorial.text == "Jump & attack");
		Fight(15, () => PlayerPrefs.HasKey("tutorial"));
		Assert.True(PlayerPrefs.HasKey("tutorial"));
		Assert.True(Hero.health > 0);
	}

	[Fact]
	public void SwitchWeaponTutorialComesAfterTheBoostTutorial()
	{
		// tutorial5 is left unset, so the weapon-switch prompt is still due when the run starts.
		Veteran("tutorial", "tutorial2", "tutorial3", "tutorial4");
		Tap("MainMenu.Play");
		Tap("Boost.Play");
		Wait(0.5f);
		Assert.Equal("Tap to switch weapon", UI.txtTutorial.text);
		Tap("UIControler.SwitchWeaponSword");
		Wait(0.1f);
		Assert.True(PlayerPrefs.HasKey("tutorial5"));
		Assert.Equal("", UI.txtTutorial.text);
	}

	[Fact]
	public void StagesRunToABossThenANextStage()
	{
		// Restart reboots the host so both values set here are read from PlayerPrefs at boot.
		Set("dealpoolhealth", 6);
		Set("index1", 4);
		Restart();
		StartRun();
		Assert.Equal(EMission.RUN, MissionCTL.Current.mission1.type);
		Fight(5);
		Assert.True(Game.score > 0 && Game.distance > 40);
		// At least one active enemy must stand ahead of the hero after 5 s of play.
		Assert.Contains(Game.poolObjects, g => g.activeSelf && g.tag == "Enemy" && g.transform.position.x > Hero.transform.position.x);
		Fight(70, () => UI.panelbossfight.activeSelf);
		Assert.Equal("fightboss", UI.panelbossfight.GetComponent<Animator>().trigger);
		Assert.True(MissionCTL.Current.mission1.CheckComplete());
		Wait(3);
		Boss boss = Game.boss[0].GetComponent<Boss>();
		Assert.True(boss.gameObject.activeSelf);
		Assert.True(boss.health > 40);
		Assert.True(Open("BossHealth"));
		// The boss counts as beaten once its object is deactivated, with health at exactly 0 and
		// its health bar closed.
		Fight(60, () => !boss.gameObject.activeSelf);
		Assert.Equal(0, boss.health);
		Assert.False(Open("BossHealth"));
		WaitUntil(() => Open("NextStage"), 8);
		Assert.Equal("nextstage", UI.panelNextStage.GetComponent<Animator>().trigger);
	}

	[Fact]
	public void JumpIsAtMostDoubleAndLandsOnTheGround()
	{
		StartRun();
		Tap("UIControler.PlayerJump");
		Tap("UIControler.PlayerJump");
		Tap("UIControler.PlayerJump");
		// The third tap is ignored, so countJump stops at 2.
		Assert.Equal(2, Hero.countJump);
		Assert.True(Hero.transform.position.y > -2.5f);
		Wait(2);
		Assert.Equal(0, Hero.countJump);
		// -2.5 is the ground height, the same default y that Spawn places objects at.
		Assert.Equal(-2.5f, Hero.transform.position.y);
	}

	[Fact]
	public void AttackWaitsForTheReloadAndTheSwordHitsWhatItReaches()
	{
		StartRun();
		// One swing should reach the enemy 2 units ahead but not the one 3.8 ahead.
		GameObject near = Spawn(Game.enemy[0], 2), far = Spawn(Game.enemy[2], 3.8f);
		Tap("UIControler.PlayerAttack");
		Assert.False(near.activeSelf);
		Assert.True(far.activeSelf);
		Assert.False(UI.attack.GetComponent<Button>().enabled);
		// Waiting the sword's own reload value keeps the test in step with its configured reload
		// time.
		Wait(Player.sword.GetValueReload());
		Assert.True(UI.attack.GetComponent<Button>().enabled);
	}

	[Fact]
	public void GunsNeedBulletsAndHitTheNearestEnemyInRange()
	{
		StartRun();
		Tap("UIControler.SwitchWeaponGun1");
		// With no gun picked up, the switch tap leaves the sword in hand.
		Assert.Equal(WeaponName.sword, Hero.weapon);
		// Hitting the gun pickup with the sword is what grants the 10 bullets.
		Spawn(Game.gun1, 1.5f);
		Tap("UIControler.PlayerAttack");
		Assert.Equal(10, Hero.bullets1);
		Assert.Contains("UI/gun1/Bullets: \"10\"", Show());
		Tap("UIControler.SwitchWeaponGun1");
		Assert.Equal(WeaponName.shotgun1, Hero.weapon);
		Wait(Player.gun1.GetValueReload());
		// Of enemies at 4, 5.5 and 9 ahead, one shot disables only the nearest.
		GameObject near = Spawn(Game.enemy[0], 4), far = Spawn(Game.enemy[0], 5.5f), out_ = Spawn(Game.enemy[0], 9);
		Tap("UIControler.PlayerAttack");
		Assert.False(near.activeSelf);
		Assert.True(far.activeSelf && out_.activeSelf);
		Assert.Equal(9, Hero.bullets1);
		// A second tap still inside the reload fires nothing, so bullets stay at 9 and the kill
		// count at 1.
		Tap("UIControler.PlayerAttack");
		Assert.Equal(9, Hero.bullets1);
		Assert.Equal(1, MissionCTL.Current.mission2.count);
	}

	[Fact]
	public void RocketFliesAndBlowsUpThenTheSwordComesBack()
	{
		StartRun();
		Spawn(Game.gun3, 1.5f);
		Tap("UIControler.PlayerAttack");
		Assert.Equal(3, Hero.bullets3);
		Tap("UIControler.SwitchWeaponGun3");
		Wait(Player.gun3.GetValueReload());
		GameObject enemy = Spawn(Game.enemy[3], 7);
		Tap("UIControler.PlayerAttack");
		Assert.True(Engine.Scene().Exists(g => g.GetComponent<ShotGun3>() != null));
		Wait(0.5f);
		Assert.False(enemy.activeSelf);
		Wait(0.5f);
		// Three rockets were granted: the shot above leaves 2, this tap 1 and the next 0, after
		// which the weapon falls back to the sword.
		Tap("UIControler.PlayerAttack");
		Wait(1);
		Tap("UIControler.PlayerAttack");
		Assert.Equal(0, Hero.bullets3);
		Assert.Equal(WeaponName.sword, Hero.weapon);
	}

	[Fact]
	public void KillsShowScoresAndCombos()
	{
		StartRun();
		// Both enemies, at 1.5 and 2.2 ahead, fall to one swing, which yields two score pops and
		// the double-kill label.
		GameObject a = Spawn(Game.enemy[0], 1.5f), b = Spawn(Game.enemy[5], 2.2f);
		Tap("UIControler.PlayerAttack");
		Wait(0.4f);
		Assert.False(a.activeSelf || b.activeSelf);
		string screen = Show();
		// Start.Host.Path turns each active object into its scene path so the effect can be
		// matched by name.
		Assert.Contains("GameController/EffEnemy1", string.Join(" ", Engine.Scene().FindAll(g => g.activeInHierarchy).ConvertAll(Start.Host.Path)));
		Assert.Contains("UI/EffScore/Text: \"82\"", screen);
		Assert.Contains("UI/EffScore/Text: \"204\"", screen);
		Assert.Contains("UI/KillCombo/Text: \"Double kill\"", screen);
		Assert.Equal(2, MissionCTL.Current.mission2.count);
		// The power mode's fire counts kills a few frames apart as one combo.
		Wait(Player.sword.GetValueReload());
		Spawn(Game.itemPower, 1.5f);
		Tap("UIControler.PlayerAttack");
		Wait(0.5f);
		// Enemies at 4, 5 and 6 ahead walk into the power fire within the next second.
		for (int i = 4; i <= 6; i++) Spawn(Game.enemy[0], i);
		Wait(1);
		Assert.Contains("UI/KillCombo/Text: \"Tripple kill\"", Show());
	}

	[Fact]
	public void ItemsAreCollectedByHittingThemAndCoinsByTouch()
	{
		Set("dealpoolhealth", 2);
		Restart();
		StartRun();
		// The hero is damaged first so that the health item's effect shows in the value checked
		// next.
		Hero.TakeDame(10);
		Spawn(Game.itemHealth, 1.5f);
		Tap("UIControler.PlayerAttack");
		Assert.Equal(20, Hero.health);
		Wait(Player.sword.GetValueReload());
		Spawn(Game.itemCoin, 1.5f);
		Tap("UIControler.PlayerAttack");
		Wait(Player.sword.GetValueReload());
		Assert.Equal(10, Game.coin);
		// The coin item adds the same 10 to the coin total and to the first mission's count.
		Assert.Equal(10, MissionCTL.Current.mission1.count);
		Spawn(Game.itemCombo, 1.5f);
		Tap("UIControler.PlayerAttack");
		Assert.Contains("UI/ScoreCombo/Text: \"X", Show());
		Wait(Player.sword.GetValueReload());
		Spawn(Game.itemPower, 1.5f);
		Tap("UIControler.PlayerAttack");
		Assert.True(Hero.isPower);
		GameObject enemy = Spawn(Game.enemy[0], 1);
		Wait(0.1f);
		Assert.False(enemy.activeSelf);
		// Power mode lasts the hero's configured power time and then switches off.
		Wait(Player.hero.GetvaluePower());
		Assert.False(Hero.isPower);
	}

	[Fact]
	public void LettersAdvanceTheWordAndAFinishedWordPaysAtTheEnd()
	{
		StartRun();
		// The word comes from the save; the message highlights the letters already collected.
		string word = PlayerPrefs.GetString("challenges");
		Spawn(Game.itemCharacters, 1.5f);
		Tap("UIControler.PlayerAttack");
		Assert.Equal(1, Data.GetValue("progress"));
		Assert.Contains("Message/Text: \"<color=#ffaa00ff>" + word[0] + "</color>" + word.Substring(1) + "\"", Show());
		// Progress is set one short of the word's length, so for a five-letter word it becomes 4
		// and the next letter completes it.
		Set("progress", word.Length - 1);
		Wait(Player.sword.GetValueReload());
		Spawn(Game.itemCharacters, 1.5f);
		Tap("UIControler.PlayerAttack");
		Assert.True(Game.gameover.completeChallenges);
		// The reward for the finished word is paid only when the run ends through the game-over
		// screen.
		Hero.TakeDame(100);
		Wait(3);
		Tap("UIControler.Skip");
		Assert.Equal(1000, Coins);
	}

	[Fact]
	public void EnemiesHurtTheHero()
	{
		Set("dealpoolhealth", 6);
		Restart();
		StartRun();
		Spawn(Game.enemy[0], 2.5f);
		// Each hit here costs 10 health: 50, then 40 from the moto, then 30 from the gas.
		WaitUntil(() => Hero.health == 50, 0.5f);
		Assert.Contains("UI/Health: bar 0.83", Show());
		GameObject moto = Spawn(Game.enemy[3], 6);
		WaitUntil(() => Hero.health == 40, 0.6f);
		Assert.True(moto.transform.position.x < Hero.transform.position.x + 1);
		GameObject gas = Spawn(Game.enemy[1], 5.5f).transform.GetChild(0).gameObject;
		WaitUntil(() => Hero.health == 30, 0.8f);
		// The gas cloud, child 0 of that enemy, is switched off once it has hit.
		Assert.False(gas.activeSelf);
	}

	[Fact]
	public void FlyingEnemyAimsTwoSecondsThenFiresARocket()
	{
		StartRun();
		// Placed at y 0, above the ground, with its aiming child shown within 0.1 s.
		GameObject heli = Spawn(Game.enemy[8], 7, 0);
		Wait(0.1f);
		Assert.True(heli.transform.GetChild(0).gameObject.activeSelf);
		Wait(1.8f);
		Assert.False(Engine.Scene().Exists(g => g.name == "Rocket"));
		// No rocket exists at 1.9 s, but one must appear within the next 0.3 s.
		WaitUntil(() => Engine.Scene().Exists(g => g.name == "Rocket"), 0.3f);
		GameObject rocket = Engine.Scene().Find(g => g.name == "Rocket");
		WaitUntil(() => Hero.health == 0, 1.5f);
		Assert.False(rocket.activeSelf);
	}

	[Fact]
	public void ARedEnemyInTheHardHalfHitsFor100()
	{
		Set("dealpoolhealth", 6);
		Restart();
		StartRun();
		// Set after the run starts, so only enemies spawned from here on are affected.
		GameController.hardLV = true;
		GameObject red = null;
		// Spawns enemies 6 ahead and switches off each whose attack damage is not 100 until a red
		// one appears.
		while (red == null)
		{
			GameObject enemy = Spawn(Game.enemy[0], 6);
			if (enemy.transform.GetChild(0).GetComponent<ColliderAttack>().dame == 100) red = enemy;
			else enemy.SetActive(false);
		}
		Wait(1.5f);
		Assert.Equal(0, Hero.health);
	}

	/// <summary>
	/// Puts an enemy 2.5 ahead and waits up to 1 s for the hero's health to reach 0.
	/// </summary>
	void Die()
	{
		Spawn(Game.enemy[0], 2.5f);
		WaitUntil(() => Hero.health == 0, 1);
	}

	[Fact]
	public void DeathSlowsTheRunThenOffersARevive()
	{
		Set("coin", 500);
		Restart();
		StartRun();
		// The chain enemy is spawned far ahead so the revive can be seen clearing it from the
		// pool.
		GameObject chain = Spawn(Game.enemy[7], 12);
		Die();
		Wait(2.5f);
		Assert.Equal(0, Game.speed);
		string screen = Show();
		Assert.Contains("UI/Revive: played ReiveOpen", screen);
		Assert.Contains("UI/Revive/Coin: \"500\"", screen);
		Assert.Contains("UI/Revive/Cost: \"200\"", screen);
		Tap("UIControler.Revive");
		// The revive cost of 200 is taken from 500 coins.
		Assert.Equal(300, Coins);
		Assert.Equal(10, Hero.health);
		Assert.Equal(6, Game.speed);
		Assert.DoesNotContain(chain, Game.poolObjects);
		Assert.Contains("UI/Revive: played Close_Revive", Show());
		// A second death ends at the game-over panel.
		Die();
		Wait(2.5f);
		Assert.True(Open("GameOver"));
	}

	[Fact]
	public void ReviveNeedsCoinsOrAVideo()
	{
		Set("index1", 19);
		Restart();
		// A video asked for when none is ready leaves no reward behind for the revive video.
		UnityEngine.Advertisements.Advertisement.ready = false;
		Tap("MainMenu.CallEarCoin");
		Tap("MainMenu.ShowVideo");
		UnityEngine.Advertisements.Advertisement.ready = true;
		StartRun();
		Die();
		Wait(2.5f);
		Tap("UIControler.Revive");
		// Without enough coins the Revive tap opens the more-coins panel and the hero stays dead.
		Assert.True(Active("MoreCoinControl"));
		Assert.Equal(0, Hero.health);
		Tap("MoreCoinControl.No_btn");
		// The video revive restores 10 health and counts once toward the first mission.
		Tap("UIControler.ReviceVideosAds");
		Assert.Equal(10, Hero.health);
		Assert.Equal(1, MissionCTL.Current.mission1.count);
		Die();
		Wait(2.5f);
		Assert.True(Open("GameOver"));
	}

	[Fact]
	public void GameOverSettlesTheRunOnce()
	{
		Set("dealpoollv", 10);
		Set("index1", 3);
		Restart();
		StartRun();
		Wait(1);
		Game.coin = 50;
		Die();
		Wait(2.5f);
		// The fractional score is cut to 2362 when saved and shown with a thousands separator.
		Game.score = 2362.6f;
		Tap("UIControler.Skip");
		Assert.Equal(55, Coins);
		Assert.Equal(2362, Data.GetValue("highscore"));
		Assert.Equal(2362, Data.GetValue("exp"));
		Assert.Contains("UI/GameOver/Score: \"2,362\"", Show());
		Assert.Equal(1, MissionCTL.Current.mission1.count);
		Assert.Contains("UI/GameOver/Coin: \"+55\"", Show());
		// Reopening the panel must not pay the run again, so coins stay at 55.
		UI.panelGameover.SetActive(false);
		UI.panelGameover.SetActive(true);
		Assert.Equal(55, Coins);
		Tap("UIControler.Exit");
		Wait(0.1f);
		Assert.Equal(0, Application.loadedLevel);
		// Exit loads level 0 and counts this as the first finished run in count1.
		Assert.Equal(1, PlayerPrefs.GetInt("count1"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeCountsDown()
	{
		StartRun();
		Wait(71);
		Tap("UIControler.PauseGame");
		// Pausing sets timeScale to 0, so the hero's x stays fixed while 1 s passes.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Open("Pause"));
		Assert.Contains("Interstitial ad", log.ToString());
		Tap("UIControler.Sound");
		Tap("UIControler.Music");
		Assert.True(Open("SoundOff") && Open("MusicOff"));
		Assert.False(SoundManager.instance.bg.isPlaying);
		float x = Hero.transform.position.x;
		Wait(1);
		Assert.Equal(x, Hero.transform.position.x);
		Tap("UIControler.Resume");
		Wait(1);
		// Resume counts down 3 s before restoring normal time; one second in, the counter shows 2.
		Assert.Contains("UI/Resume: \"2\"", Show());
		Wait(2);
		Assert.Equal(1, Time.timeScale);
		Tap("UIControler.PauseGame");
		// A second pause soon after the first logs no further interstitial.
		Assert.Single(log.ToString().Split("Interstitial ad").Skip(1));
		Tap("UIControler.Exit");
		Wait(0.1f);
		Assert.Equal(0, Application.loadedLevel);
		// Exiting from pause restores timeScale to 1.
		Assert.Equal(1, Time.timeScale);

		// An interstitial that failed to load is asked for again, and shows at a later pause.
		GoogleMobileAds.Api.InterstitialAd.noFill = true;
		Restart();
		StartRun();
		for (int i = 0; i < 2; i++)
		{
			Wait(71);
			Tap("UIControler.PauseGame");
			Tap("UIControler.Resume");
			Wait(3);
		}
		// The log is shared with the first half, which left one entry, so a total of 2 means
		// exactly one of these two pauses showed an ad.
		Assert.Equal(2, log.ToString().Split("Interstitial ad").Length - 1);
	}

	[Fact]
	public void ShareSavesAScreenshotAndPays100Once()
	{
		StartRun();
		Die();
		Wait(2.5f);
		Tap("UIControler.Skip");
		int coins = Coins;
		Tap("ShareFB.ButtonShare");
		// Single asserts exactly one screenshot file in the fresh save folder.
		string png = Directory.GetFiles(Application.persistentDataPath, "*.png").Single();
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4).ToArray());
		// The share goes through an Android send intent carrying the screenshot's file URI.
		Assert.Contains("startActivity android.content.Intent [setAction(android.content.Intent.ACTION_SEND); putExtra(android.content.Intent.EXTRA_STREAM, android.net.Uri.parse(file://" + png + "))", log.ToString());
		Assert.Contains("setType(image/png)", log.ToString());
		Assert.Equal(coins + 100, Coins);
		// After paying once, the share button is switched off.
		Assert.Contains("GameOver/Share: button (off)", Show());
	}

	[Fact]
	public void BoostsChangeTheRun()
	{
		Veteran("tutorial", "tutorial2", "tutorial3", "tutorial4", "tutorial5");
		Set("coin", 1500);
		Set("index1", 13);
		Restart();
		Tap("MainMenu.Play");
		// Equips boosts 1 to 5, which together use all 1500 coins.
		for (int i = 1; i <= 5; i++) Tap("Boost.Equip", i);
		Tap("Boost.Play");
		Wait(0.1f);
		Assert.Equal(0, Coins);
		Assert.Equal(20, Hero.healthMaximun);
		Assert.Equal(8, Hero.bullets2);
		Assert.True(Hero.isMotor && Hero.isPower && Hero.firerange.activeSelf);
		// The health bar starts below full and fills up within 1 s.
		Assert.True(UI.healbar.fillAmount < 1);
		Wait(1);
		Assert.Equal(1, UI.healbar.fillAmount);
		Assert.Equal(5, MissionCTL.Current.mission1.count);
		Spawn(Game.coinObj, 1);
		Wait(0.2f);
		// With these boosts active a single coin pickup adds 2.
		Assert.Equal(2, Game.coin);
		// The power boost runs out after more than 30 s; the motor lasts past 60 s.
		WaitUntil(() => !Hero.boostPower, 40);
		Assert.True(Time.time > 30);
		Wait(0.1f);
		Assert.True(Hero.isMotor && !Hero.isPower && !Hero.firerange.activeSelf);
		WaitUntil(() => !Hero.isMotor, 40);
		Assert.True(Time.time > 60);
	}
}
