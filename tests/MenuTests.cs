/*
 * Drives the main menu through taps and timed waits, then checks the screen text, saved
 * preferences, log and coin balance after each step. Each test seeds values with Set or Veteran
 * and calls Restart so the menu loads them, and reads Show output as lines of path, colon and
 * quoted text or a button marker. The order of taps matters, because dialogs such as DailyBonus,
 * MoreCoinControl or OpenGif appear only after an earlier step. Expected balances are written as
 * the start amount minus each price, which traces every charge.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void StartUpLoadsProgressAndShowsTheBalance()
	{
		// The seeded 1200 comes back from Show formatted with a thousands separator as "1,200", so
		// the restart has read it from storage.
		Set("coin", 1200);
		Restart();
		Wait(0.1f);
		string screen = Show();
		Assert.Contains("MainMenu/Coin: \"1,200\"", screen);
		Assert.Contains("Hero/Level: \"Level 1\"", screen);
		Assert.Contains("Mission1/Text: \"<color=#ffaa00ff>0/50</color> Coins collected\"", screen);
		Assert.Contains("Challenges/Running/Word:", screen);
		Assert.Equal(4, Player.sword.range);
	}

	[Fact]
	public void DailyBonusOpensOnTheNextLoadAndAgainAfter24Hours()
	{
		Wait(0.1f);
		// On the very first load the daily bonus stays closed, and bonusStatus is expected to be 1
		// at that point.
		Assert.False(Open("DailyBonus"));
		Assert.Equal(1, MainMenu.bonusStatus);
		// Leaving a run counts as the next load of the menu, which is where the bonus first shows.
		StartRun();
		Tap("UIControler.Exit");
		Wait(0.1f);
		Assert.True(Active("DailyBonus"));
		// Claimed in another culture than the next start's: the menu still loads the progress.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		Tap("DailyBonus.Claim");
		// Resetting the culture keeps the later DateTime.ToString calls and the following tests on
		// the invariant format.
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		// The first claim pays 100 and stores day 1.
		Assert.Equal(100, Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("dailyday"));
		Assert.False(Active("DailyBonus"));

		// A restart on the same day opens no second bonus.
		Restart();
		Assert.Contains("Hero/Level: \"Level 1\"", Show());
		Assert.False(Active("DailyBonus"));
		// Moving getDay back 25 hours puts the last claim past the 24-hour wait, so the next
		// restart opens the bonus; the second day pays 200, so 100 + 200 = 300.
		PlayerPrefs.SetString("getDay", DateTime.Now.AddHours(-25).ToString());
		Restart();
		Tap("DailyBonus.Claim");
		Assert.Equal(300, Coins);
		Assert.Equal(2, PlayerPrefs.GetInt("dailyday"));
	}

	[Fact]
	public void HeroUpgradesChargeTheLevelsPriceAndRaiseIt()
	{
		Set("coin", 20000);
		// Level 15 is the level at which the copter unlocks, so all six upgrades can be bought.
		Set("dealpoollv", 15);
		Restart();
		foreach (string upgrade in new[] { "Health", "Combo", "Power", "Motor", "Tank", "Copter" })
			Tap("CharacterUpgrade.Upgrade" + upgrade);
		// Traced prices in tap order: 1000 + 500 + 800 + 1000 + 1500 + 2000 = 6800, leaving 13200.
		Assert.Equal(20000 - 1000 - 500 - 800 - 1000 - 1500 - 2000, Coins);
		string screen = Show();
		Assert.Contains("Health/Amount: \"Current survival times:<color=#f8fe00ff>2</color> lives\"", screen);
		// After one purchase the health price has risen from 1000 to 2000.
		Assert.Contains("Health/Price: \"2000\"", screen);
		Assert.Contains("Copter/Amount: \"Current helicopter time:<color=#ffaa00ff>6</color>s\"", screen);
		Assert.Contains("Hero/Level: \"Level 15\"", screen);
		Assert.Contains("CoinBonus: \"Coin: +15 %\"", screen);
		Assert.Equal(2, PlayerPrefs.GetInt("dealpoolcopter"));
		// One health upgrade moves mission 3 to 1/2 and stores count3 as 1.
		Assert.Contains("Mission3/Text: \"Upgrade health <color=#ffaa00ff>1/2</color> times\"", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("count3"));

		Set("coin", 100);
		Wait(0.1f);
		// 100 coins is below the 2000 price, so the balance stays put and MoreCoinControl opens
		// instead.
		Tap("CharacterUpgrade.UpgradeHealth");
		Assert.Equal(100, Coins);
		Assert.True(Active("MoreCoinControl"));
	}

	[Fact]
	public void VehicleUpgradesUnlockAtHeroLevels()
	{
		Set("dealpoollv", 10);
		Restart();
		string screen = Show();
		// At level 10 the motor and tank rows have no Max marker, while the copter row still shows
		// its lock text for level 15.
		Assert.DoesNotContain("Motor/Max", screen);
		Assert.DoesNotContain("Tank/Max", screen);
		Assert.Contains("Copter/Max/Text: \"Unlock\\nAt level 15\"", screen);
		Assert.Contains("Copter/Amount: \"Not unlock\"", screen);
	}

	[Fact]
	public void WeaponShopBrowsesUnlocksAndUpgradesToLevelFour()
	{
		Set("coin", 12000);
		Restart();
		Tap("MainMenu.WeaPonPanel");
		// Down steps from the starting weapon to the hand gun, whose 2000 unlock takes 12000 to
		// 10000.
		Tap("WeaponUpgrade.Down");
		string screen = Show();
		Assert.Contains("Weapon/Name: \"Hand gun\"", screen);
		Assert.Contains("Unlock/Price: \"2000\"", screen);
		Tap("WeaponUpgrade.Unlock");
		Assert.Equal(10000, Coins);
		Assert.True(Player.gun1.unlock);
		// Range prices climb 1000, 2000, 3000, leaving 4000; after the third, Max replaces the
		// Upgrade button.
		for (int i = 0; i < 3; i++) Tap("WeaponUpgrade.UpgradeRange");
		Assert.Equal(10000 - 1000 - 2000 - 3000, Coins);
		screen = Show();
		Assert.Contains("Upgrades/Range/Amount: \"Effective weapon distance:<color=#ffaa00ff>10m</color>\"", screen);
		Assert.Contains("Upgrades/Range/Max: button", screen);
		Assert.DoesNotContain("Upgrades/Range/Upgrade: button", screen);

		// The hand rocket's unlock costs more than the 4000 left, so the balance stays,
		// MoreCoinControl opens and gun3 stays locked.
		Tap("WeaponUpgrade.SwitchWeapon", 4);
		Assert.Contains("Weapon/Name: \"Hand rocket\"", Show());
		Tap("WeaponUpgrade.Unlock");
		Assert.Equal(4000, Coins);
		Assert.True(Active("MoreCoinControl"));
		Assert.False(Player.gun3.unlock);
		Tap("WeaponUpgrade.Up");
		Assert.Contains("Weapon/Name: \"Shot gun\"", Show());
	}

	[Fact]
	public void BoostsAreBoughtWithPlay()
	{
		// With the tutorials marked done, Play opens the Boost screen instead of going straight to
		// the game.
		Veteran("tutorial", "tutorial2", "tutorial3", "tutorial4", "tutorial5");
		Set("coin", 1000);
		Restart();
		Tap("MainMenu.Play");
		Assert.True(Active("Boost"));
		Tap("Boost.Equip", 1);
		Tap("Boost.Equip", 5);
		Wait(0.1f);
		// Boosts 1 and 5 together show a cost of 600, and equipping one turns the MoreHealth item
		// on.
		Assert.Contains("Boost/Cost: \"600\"", Show());
		Assert.Contains("Items/MoreHealth/On", string.Join(" ", Engine.Scene().FindAll(g => g.activeInHierarchy).ConvertAll(Start.Host.Path)));
		Tap("Boost.Equip", 2);
		Tap("Boost.Equip", 4);
		// Adding boosts 2 and 4 pushes the cost past 1000, so Play opens MoreCoinControl;
		// declining clears all four boost flags.
		Tap("Boost.Play");
		Assert.True(Active("MoreCoinControl"));
		Tap("MoreCoinControl.No_btn");
		Wait(0.1f);
		Assert.False(Boost.doublecoin || Boost.superpower || Boost.motor || Boost.moreHealth);
		Tap("Boost.Equip", 3);
		Tap("Boost.Play");
		Wait(0.1f);
		// Boost 3 alone costs 300, so 1000 becomes 700 and level 1 loads.
		Assert.Equal(700, Coins);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void PlayGoesStraightToTheGameBeforeTheBoostTutorial()
	{
		// With fresh preferences Play loads level 1 directly, without the Boost screen.
		Tap("MainMenu.Play");
		Wait(0.1f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MissionsAreSkippedClaimedAndRenewed()
	{
		Set("coin", 1000);
		Restart();
		// A skip costs 300 (1000 to 700) and fills the mission to 50/50; the claim then pays 1000
		// and the slot moves on to index 3.
		Tap("MissionCTL.Skip", 1);
		Assert.Equal(700, Coins);
		Assert.Contains("Mission1/Text: \"<color=#ffaa00ff>50/50</color> Coins collected\"", Show());
		Assert.Contains("Mission1/Claim: button", Show());
		Tap("MissionCTL.Claim");
		Assert.Equal(1700, Coins);
		Assert.Contains("Mission1/Text: \"<color=#ffaa00ff>0/3</color> Game completed\"", Show());
		Assert.Equal(3, PlayerPrefs.GetInt("index1"));

		Tap("MissionCTL.Skip", 1);
		Tap("MissionCTL.Skip", 2);
		Tap("MissionCTL.Skip", 3);
		// Three more skips at 300 each: 1700 - 900 = 800.
		Assert.Equal(800, Coins);
		// A failed video leaves no reward behind for the gift's video.
		UnityEngine.Advertisements.Advertisement.nextResult = UnityEngine.Advertisements.ShowResult.Failed;
		Tap("MainMenu.CallEarCoin");
		Tap("MainMenu.ShowVideo");
		// With all three missions done, opening the mission panel shows OpenGif after the wait.
		Tap("MainMenu.Mission");
		Wait(1.1f);
		Assert.True(Open("OpenGif"));
		Tap("MainMenu.X2Gif");
		// X2Gif pays 1000, taking 800 to 1800, and slot 1 has moved on to index 6.
		Assert.Equal(1800, Coins);
		Assert.Equal(6, PlayerPrefs.GetInt("index1"));

		Set("coin", 200);
		Wait(0.1f);
		// 200 coins is below the 300 skip price, so nothing is charged and MoreCoinControl opens.
		Tap("MissionCTL.Skip", 2);
		Assert.Equal(200, Coins);
		Assert.True(Active("MoreCoinControl"));
	}

	[Fact]
	public void AllMissionsDoneOpensTheGiftThatPays500()
	{
		Set("coin", 900);
		Restart();
		// 900 pays exactly for three skips at 300, so the gift's 500 is the whole balance
		// afterwards.
		for (int n = 1; n <= 3; n++) Tap("MissionCTL.Skip", n);
		Tap("MainMenu.Mission");
		Wait(1.1f);
		Tap("MainMenu.ClaimGif");
		Assert.Equal(500, Coins);
		Assert.Contains("Mission1/Text: \"<color=#ffaa00ff>0/3</color> Game completed\"", Show());
	}

	[Fact]
	public void SettingsSwitchAndAreKeptAcrossRestarts()
	{
		Tap("MainMenu.Setting");
		Assert.Contains("MainMenu/Setting: played OpenSetting", Show());
		Assert.True(SoundManager.instance.bg.isPlaying);
		// Each tap turns one setting off; with music off the background track stops.
		Tap("MainMenu.Sound");
		Tap("MainMenu.Music");
		Tap("MainMenu.Noti");
		Assert.False(SoundManager.instance.bg.isPlaying);
		// After the restart all three settings come back off from storage.
		Restart();
		Assert.False(SoundManager.instance.sound);
		Assert.False(SoundManager.instance.music);
		Assert.True(PushNoti.isOffNoti);
		Assert.False(SoundManager.instance.bg.isPlaying);
		Tap("MainMenu.Setting");
		string screen = Show();
		// The trailing newline makes each pattern match the whole path and not the start of a
		// longer one.
		Assert.Contains("MainMenu/Setting/SoundOff\n", screen);
		Assert.Contains("MainMenu/Setting/MusicOff\n", screen);
		Assert.Contains("MainMenu/Setting/NotiOff\n", screen);
		Assert.DoesNotContain("MainMenu/Setting/SoundOn", screen);
		Tap("MainMenu.Music");
		// Turning music back on restarts the background track with the MenuMusic clip.
		Assert.True(SoundManager.instance.bg.isPlaying);
		Assert.Equal("MenuMusic", SoundManager.instance.bg.name);
	}

	[Fact]
	public void MenuTutorialsRunInTurnAndPay()
	{
		Set("tutorial", 1);
		Restart();
		// With tutorial set to 1, the restart leaves 1200 coins before any tap.
		Assert.Equal(1200, Coins);
		Wait(0.6f);
		Assert.Contains("Tutorial/Dialog/Text: \"You should upgrade your hero frequently to level up power\"", Show());
		Tap("MainMenu.ClickDialog");
		Tap("MainMenu.Upgrade");
		Wait(0.6f);
		Tap("CharacterUpgrade.UpgradeHealth");
		Tap("MainMenu.UpgradeHealth");
		Wait(0.1f);
		Assert.True(PlayerPrefs.HasKey("tutorial2"));
		// The tutorial health upgrade costs 1000, taking 1200 to 200, and stores tutorial2.
		Assert.Equal(200, Coins);

		StartRun(false);
		Tap("UIControler.Exit");
		Wait(0.1f);
		Tap("DailyBonus.Claim");
		// The balance is 800 after the daily bonus claim that follows the run.
		Assert.Equal(800, Coins);
		Wait(0.6f);
		Tap("MainMenu.ClickDialog");
		Tap("MainMenu.Upgrade");
		Wait(0.6f);
		Tap("MainMenu.UpgradeWeapon");
		Wait(0.1f);
		Tap("MainMenu.UpgradeHealth");
		Wait(0.1f);
		Assert.True(PlayerPrefs.HasKey("tutorial3"));

		Restart();
		Tap("MainMenu.Play");
		// The balance reads 1100 after Play; boost 3 at 300 then leaves 800 and stores tutorial4.
		Assert.Equal(1100, Coins);
		Wait(0.6f);
		Tap("Boost.ClickDialog");
		Wait(0.6f);
		Tap("Boost.Equip", 3);
		Tap("Boost.Play");
		Wait(0.1f);
		Assert.True(PlayerPrefs.HasKey("tutorial4"));
		Assert.Equal(800, Coins);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void AWatchedVideoPays200AndASkippedOneNothing()
	{
		Tap("MainMenu.CallEarCoin");
		Assert.True(Open("ConfirmVideo"));
		Tap("MainMenu.ShowVideo");
		// A watched video pays 200; the Skipped result set next leaves the balance at 200.
		Assert.Equal(200, Coins);
		UnityEngine.Advertisements.Advertisement.nextResult = UnityEngine.Advertisements.ShowResult.Skipped;
		Tap("MainMenu.CallEarCoin");
		Tap("MainMenu.ShowVideo");
		Assert.Equal(200, Coins);
	}

	[Fact]
	public void RatingPromptOpensOnceOnALaterReturn()
	{
		Veteran("tutorial", "tutorial2", "tutorial3", "tutorial4", "tutorial5");
		Set("dailyday", 3);
		// Day 3 with a claim made just now opens no bonus, so only the return from a run brings up
		// the rating prompt.
		PlayerPrefs.SetString("getDay", DateTime.Now.ToString());
		Restart();
		Assert.False(Active("Rating"));
		Tap("MainMenu.Play");
		Tap("Boost.Play");
		Wait(0.1f);
		Tap("UIControler.Exit");
		Wait(0.1f);
		Assert.True(Active("Rating"));
		Tap("Rating.ClickYes");
		Tap("Rating.Ratingt");
		// Rating stores the rating key and closes the panel; the menu's Rating and Fanpage buttons
		// log their OpenURL calls.
		Assert.True(PlayerPrefs.HasKey("rating"));
		Assert.False(Active("Rating"));
		Tap("MainMenu.Rating");
		Tap("MainMenu.Fanpage");
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.obrano.runandgun", log.ToString());
		Assert.Contains("OpenURL https://www.facebook.com/", log.ToString());
	}

	[Fact]
	public void LeaderboardShowsTheSavedHighScore()
	{
		Set("highscore", 12345);
		Tap("MainMenu.TopPlayer");
		// The saved high score is logged with a thousands separator.
		Assert.Contains("Leaderboard highscore: 12,345", log.ToString());
	}

	[Fact]
	public void ExitAsksThenEndsTheProgram()
	{
		Tap("MainMenu.Exit");
		// Exit reuses the OpenSetting animation, and ExitNo closes the panel without ending the
		// program.
		Assert.Contains("MainMenu/Exit: played OpenSetting", Show());
		Tap("MainMenu.ExitNo");
		Assert.Contains("MainMenu/Exit: played Close_Setting", Show());
		Assert.False(Engine.quit);
		Tap("MainMenu.ExitYes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ShopMoreCoinAndTabs()
	{
		Tap("MainMenu.Shop");
		Assert.Contains("MainMenu: played (default)", Show());
		Tap("MainMenu.MoreCoin");
		Tap("MoreCoinControl.Yes_btn");
		Assert.False(Active("MoreCoinControl"));
		Tap("MainMenu.ShopClose");
		Assert.Contains("MainMenu: played shopClose", Show());
		Tap("MainMenu.WeaPonPanel");
		Assert.True(Active("WeaponUpgrade"));
		Assert.False(Active("CharacterUpgrade"));
		Tap("MainMenu.HeroPanel");
		Assert.True(Active("CharacterUpgrade"));
		Assert.Contains("Upgrade/HeroTab: button (off)", Show());
		Tap("MainMenu.AddCoin");
		Wait(0.1f);
		// After AddCoin the balance shows as 100,000.
		Assert.Contains("MainMenu/Coin: \"100,000\"", Show());
	}

	[Fact]
	public void TrackingAndAnalyticsReceiveTheirEvents()
	{
		Wait(0.1f);
		// The conversion data is logged within the first 0.1 seconds of loading.
		Assert.Contains("got conversion data = {\"af_status\":\"Organic\",\"app_id\":\"YOUR_APP_ID\"}", log.ToString());
		Tap("MainMenu.Setting");
		Assert.Contains("Analytics event PressButton / Press Setting BTN / Press Setting BTN / 0", log.ToString());
	}
}
