using System;
using System.IO;
using Start;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh, as the README does, with its own save folder, and plays it
/// through the host: taps, waits and what the screen shows. No game code may throw meanwhile.
/// </summary>
public abstract class Play : IDisposable
{
	protected readonly StringWriter log = new StringWriter();

	protected Play()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA", dir);
		Engine.log = log;
		Host.Boot();
		UnityEngine.Random.InitState(7);
	}

	public void Dispose()
	{
		Assert.True(Engine.errors == 0, log.ToString());
	}

	protected static void Tap(string target, object number = null) { Host.Tap(target, number == null ? null : number.ToString()); }
	protected static void Wait(float seconds) { Engine.Run(seconds); }
	protected static string Show() { return Host.Show(); }
	protected static int Coins { get { return Data.GetValue("coin"); } }
	protected static bool Active(string type) { return Host.Find(type) != null; }
	protected static Player Hero { get { return Player.instance; } }
	protected static UIControler UI { get { return (UIControler)Host.Find("UIControler"); } }

	protected static void Restart()
	{
		Host.Boot();
		UnityEngine.Random.InitState(7);
	}

	protected static void Set(string key, int value) { PlayerPrefs.SetInt(key, value); }

	/// <summary>Menu tutorials and daily gift seen, so Play opens the boost panel or the run.</summary>
	protected static void Veteran(params string[] keys)
	{
		foreach (string key in keys) Set(key, 1);
	}

	protected static void WaitUntil(Func<bool> condition, float seconds)
	{
		for (int n = (int)(seconds / Engine.step); n > 0 && !condition(); n--) Engine.Frame();
		Assert.True(condition(), "waited " + seconds + " s\n" + Show());
	}

	protected static bool Open(string name) { return Engine.Scene().Exists(g => g.name == name && g.activeInHierarchy); }

	/// <summary>Starts a run from the menu: a player who has seen every tutorial goes through the
	/// boost panel, one who has not straight into the game.</summary>
	protected static void StartRun(bool veteran = true)
	{
		if (veteran)
		{
			Veteran("tutorial", "tutorial2", "tutorial3", "tutorial4", "tutorial5");
			Tap("MainMenu.Play");
			Tap("Boost.Play");
		}
		else Tap("MainMenu.Play");
		Wait(0.1f);
		Assert.Equal(1, Application.loadedLevel);
	}

	/// <summary>Puts a copy of a prefab ahead of the hero, as the stage spawner does.</summary>
	protected static GameObject Spawn(GameObject prefab, float ahead, float y = -2.5f)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(Hero.transform.position.x + ahead, y, 0), Quaternion.identity);
		GameController.instance.poolObjects.Add(go);
		go.SetActive(true);
		return go;
	}

	/// <summary>Plays as a person would: swings at what comes within reach, jumping for what is high.</summary>
	protected static void Fight(float seconds, Func<bool> until = null)
	{
		for (int n = (int)(seconds / Engine.step); n > 0 && (until == null || !until()); n--)
		{
			if (Hero.health > 0 && Time.timeScale > 0)
			{
				Vector3 hero = Hero.transform.position;
				foreach (GameObject go in Engine.Scene())
				{
					float dx = go.transform.position.x - hero.x;
					if (!go.activeInHierarchy || dx < -0.5f || dx > 2.8f || !(go.tag == "Enemy" || go.tag == "Item" && !go.name.Contains("coin"))) continue;
					if (go.transform.position.y > hero.y + 1.5f && Hero.countJump == 0) Tap("UIControler.PlayerJump");
					if (UI.attack.GetComponent<Button>().enabled) Tap("UIControler.PlayerAttack");
				}
			}
			Engine.Frame();
		}
	}
}
