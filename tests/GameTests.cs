using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
	[Fact]
	public void FirstRunPlaysTheTutorialThenTheStages()
	{
		StartRun(false);
		WaitUntil(() => UI.txtTutorial.text == "Tap to jump", 5);
		Tap("UIControler.PlayerJump");
		WaitUntil(() => UI.txtTutorial.text == "Tap tap to double jump", 3);
		Tap("UIControler.PlayerJump");
		Wait(0.1f);
		Tap("UIControler.PlayerJump");
		WaitUntil(() => UI.txtTutorial.text == "Tap \"attack button\" to attack enemy", 5);
		Fight(10, () => UI.txtTutorial.text == "Jump & attack");
		Fight(15, () => PlayerPrefs.HasKey("tutorial"));
		Assert.True(PlayerPrefs.HasKey("tutorial"));
		Assert.True(Hero.health > 0);
	}
}
