/*
 * Checks the game's rules on Mission objects and on saved preference values: how mission counts
 * build up, how new mission slots are drawn past the fixed list, damage while in a mode or dead,
 * end-of-run settlement, the twelve-hour challenge window and the daily gift's timing. Values are
 * seeded with Set before Restart reloads them, as in the menu tests.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules the game rests on, with the branches the play tests do not take.</summary>
public class RuleTests : Play
{
	[Fact]
	public void MissionsKeepTheHighestTotalOrAddByType()
	{
		Mission run = new Mission { type = EMission.RUN, amount = 500 };
		run.AddValue(EMission.RUN, 300);
		run.AddValue(EMission.RUN, 200);
		run.AddValue(EMission.KILL_MOTOR, 900);
		// RUN keeps the highest value given, so 300 then 200 leaves 300, and values of another
		// type are ignored.
		Assert.Equal(300, run.count);
		Mission upgrade = new Mission { type = EMission.UPGRADE_TANK, amount = 2 };
		upgrade.AddValue(EMission.UPGRADE_TANK, 2);
		upgrade.AddValue(EMission.UPGRADE_TANK, 1);
		// Upgrades behave the same way: 2 then 1 keeps 2, which meets the amount of 2.
		Assert.True(upgrade.CheckComplete());
		Mission kills = new Mission { type = EMission.KILL_GANGSTER, amount = 10 };
		kills.AddValue(EMission.KILL_GANGSTER, 6);
		kills.AddValue(EMission.KILL_GANGSTER, 6);
		Assert.Equal(12, kills.count);
		// Kills add up, 6 + 6 = 12, and GetFill stays at 1 even though 12 exceeds 10.
		Assert.Equal(1, kills.GetFill());
	}

	[Fact]
	public void AfterTheFixedSlotsMissionsAreDrawnWithDistinctTypes()
	{
		Set("index1", 27);
		Set("index2", 28);
		Set("index3", 29);
		Set("coin", 5000);
		Restart();
		// Indices 27 to 29 sit at the end of the fixed list, where slot 1 holds KILL_GANGSTER.
		Assert.Equal(EMission.KILL_GANGSTER, MissionCTL.Current.mission1.type);
		for (int claim = 0; claim < 5; claim++)
		{
			Tap("MissionCTL.Claim");
			MissionCTL m = MissionCTL.Current;
			// Each claim draws all three slots at index 30 or beyond, with three distinct types
			// and counts reset to zero.
			Assert.True(PlayerPrefs.GetInt("index1") >= 30 && PlayerPrefs.GetInt("index2") >= 30 && PlayerPrefs.GetInt("index3") >= 30);
			Assert.True(m.mission1.type != m.mission2.type && m.mission2.type != m.mission3.type && m.mission1.type != m.mission3.type);
			Assert.Equal(0, m.mission1.count + m.mission2.count + m.mission3.count);
		}
		Restart();
		// After a restart, slot 2 is rebuilt from the saved index2.
		Assert.Equal(MissionCTL.Current.mission[PlayerPrefs.GetInt("index2")], MissionCTL.Current.mission2);
	}

	[Fact]
	public void NoHarmInAModeOrWhileDead()
	{
		StartRun();
		Wait(0.4f);
		Spawn(GameController.instance.itemTank, 1.5f);
		Tap("UIControler.PlayerAttack");
		Assert.True(Player.instance.isTank);
		Player.instance.TakeDame(100);
		// In tank mode 100 damage leaves health at 10, and a coin spawned nearby is taken.
		Assert.Equal(10, Player.instance.health);
		GameObject coin = Spawn(GameController.instance.coinObj, 1.5f);
		Wait(0.3f);
		Assert.False(coin.activeSelf);
		Wait(Player.hero.GetValueTank());
		Assert.False(Player.instance.isTank);
		Player.instance.TakeDame(10);
		Player.instance.TakeDame(10);
		// Once GetValueTank seconds pass the mode ends; two hits of 10 reach 0, and the second hit
		// on a dead player logs no exception.
		Assert.Equal(0, Player.instance.health);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void SettlementLevelsTheHeroAndKeepsAHigherHighScore()
	{
		Set("highscore", 1000000);
		Set("exp", 9900);
		Restart();
		StartRun();
		Wait(1.5f);
		Player.instance.TakeDame(10);
		Wait(2.5f);
		float score = GameController.instance.score;
		Tap("UIControler.Skip");
		Assert.Equal(1000000, Data.GetValue("highscore"));
		Assert.Equal(2, Player.hero.lv);
		// A score added to 9900 exp crosses 10000, so the hero reaches level 2 and keeps the
		// remainder; the higher saved high score stays.
		Assert.Equal((int)score + 9900 - 10000, Data.GetValue("exp"));
		Assert.Equal(2, PlayerPrefs.GetInt("dealpoollv"));
	}

	[Fact]
	public void AWordLastsTwelveHoursAndClosesWhenFinished()
	{
		string word = PlayerPrefs.GetString("challenges");
		Assert.Matches("End in <color=#ffaa00ff>\\d\\d:\\d\\d:\\d\\d</color>", ((Challenge)Start.Host.Find("Challenge")).timeLeft.text);
		Set("progress", word.Length);
		Wait(0.1f);
		// Progress equal to the word's length closes the challenge.
		Assert.Contains("Challenges/Info: \"Current challenge was closed!!\"", Show());
		// Twelve hours ago, and the last afternoon of a (leap) year before this one.
		foreach (int start in new[] { ExtensionMethods.TimeCurrent() - 13 * 3600, 366 * 86400 + 43200 })
		{
			Set("progress", 1);
			Set("starchallenges", start);
			Restart();
			Assert.Equal(0, Data.GetValue("progress"));
			// Both starts are older than twelve hours, so the restart resets progress to 0 and the
			// start to TimeStarmission.
			Assert.Equal(ExtensionMethods.TimeStarmission(), Data.GetValue("starchallenges"));
		}
		// 3725 seconds is 1 hour, 2 minutes and 5 seconds.
		Assert.Equal("01:02:05", 3725.Tostring());
	}

	[Fact]
	public void DailyGiftWaits24HoursAndPaysByDay()
	{
		Set("dailyday", 10);
		PlayerPrefs.SetString("getDay", DateTime.Now.AddHours(-23).ToString());
		Restart();
		// 23 hours is short of the wait, so the gift stays closed; at 24.5 hours day 10 pays 1000,
		// getDay moves to now and the day becomes 11.
		Assert.False(Open("DailyBonus"));
		PlayerPrefs.SetString("getDay", DateTime.Now.AddHours(-24.5).ToString());
		Restart();
		Tap("DailyBonus.Claim");
		Assert.Equal(1000, Coins);
		Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("getDay"))).TotalMinutes < 1);
		Assert.Equal(11, PlayerPrefs.GetInt("dailyday"));
	}
}
