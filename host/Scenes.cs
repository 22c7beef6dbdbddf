// The two scenes, built from the project's own components as a designer wires them in Unity: scene 0
// (the menu) and scene 1 ("GamePlay"). Only what the scripts read or index is made; art is left
// blank. Objects whose Awake others need come first.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Start
{
	/// <summary>
	/// Builds both scenes in code: it creates GameObjects, adds the project's components and fills
	/// the fields and button listeners those components read. Menu and Game each call Sound first
	/// and then build from top to bottom. Small helpers do the repeated work: making and parenting
	/// objects, attaching components, trigger boxes, and prefabs made through Engine.Prefab. Inside
	/// each method an object is made before any field or call that takes it. For that reason the
	/// gas and rocket effects come ahead of the enemies that hold them, and the boss health bar
	/// comes ahead of the bosses.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Comma-separated entries of the form TYPE amount, which MissionPanel turns into Mission
		/// objects in this order. Each TYPE must match an EMission name with the same case, or
		/// Enum.Parse throws, and each amount must be a whole number, or int.Parse throws. A space
		/// after a comma would make the first split piece empty and also throw. There are
		/// thirty-four entries, and types recur with larger amounts: RUN appears as 500, 1500, 5000
		/// and 8000.
		/// </summary>
		const string Missions = "COLLECT_COIN 50,KILL_GANGSTER 10,UPGRADE_HEALTH 2,PLAY 3,RUN 500,USING_COMBO 1,KILL_MOTOR 3,USING_M1910 10,COLLECT_COIN 150,USING_SUPERPOWER 2,UPGRADE_SUPERPOWER 2,KILL_GANGSTER 30,USING_SHOTGUN 10,USING_BOOST 2,RUN 1500,USING_HANDROCKET 5,USING_MOTOR 2,UPGRADE_MOTOR 2,CHALLENGES 1,USING_REVIVE 1,COLLECT_COIN 300,USING_TANK 2,UPGRADE_TANK 2,KILL_MOTOR 10,USING_COPTER 2,UPGRADE_COPTER 2,PLAY 10,KILL_GANGSTER 100,RUN 5000,UPGRADE_HEALTH 4,COLLECT_COIN 500,KILL_GANGSTER 150,RUN 8000,PLAY 5";

		/// <summary>
		/// Parenting passes false for worldPositionStays, so the child keeps its zero local
		/// position and sits on the parent's origin. The active flag is set last, after parenting.
		/// </summary>
		static GameObject Obj(string name, GameObject parent = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			go.SetActive(active);
			return go;
		}
		/// <summary>
		/// Returns the added component rather than the object, and adds it only after the object's
		/// active state is set.
		/// </summary>
		static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
		{
			return Obj(name, parent, active).AddComponent<T>();
		}
		/// <summary>
		/// Builds the object only so that it carries a T, and returns the object, because the
		/// fields filled with it take a GameObject.
		/// </summary>
		static GameObject Panel<T>(string name, GameObject parent, bool active = true) where T : Component, new()
		{
			return Add<T>(name, parent, active).gameObject;
		}
		static Text Label(string name, GameObject parent, bool active = true) { return Add<Text>(name, parent, active); }
		/// <summary>
		/// Every box made here is a trigger, and up only moves it vertically; callers that need a
		/// sideways offset overwrite it afterwards, as Melee does. Example: Box(go, 1, 2, 1) is one
		/// unit wide and covers from the origin to two units up.
		/// </summary>
		static BoxCollider2D Box(GameObject go, float width, float height, float up = 0)
		{
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.offset = new Vector2(0, up);
			box.isTrigger = true;
			return box;
		}
		/// <summary>
		/// A size of 0, the default, leaves the object with no collider; a positive size adds a
		/// square trigger box of that side. Callers keep what Engine.Prefab returns.
		/// </summary>
		static GameObject Prefab(string name, string tag = "Untagged", float size = 0)
		{
			GameObject go = Obj(name);
			go.tag = tag;
			if (size > 0) Box(go, size, size);
			return Engine.Prefab(go);
		}
		/// <summary>
		/// An object with one child Text label, passed to Engine.Prefab.
		/// </summary>
		static GameObject TextEffect(string name)
		{
			GameObject go = Obj(name);
			Label("Text", go);
			return Engine.Prefab(go);
		}
		/// <summary>
		/// Calls make once per slot, so every element is a separate object; Many(6, () =&gt;
		/// Prefab("EffEnemy1")) gives six prefabs that share one name. An n of 0 gives an empty
		/// array and never calls make.
		/// </summary>
		static T[] Many<T>(int n, Func<T> make)
		{
			T[] array = new T[n];
			for (int i = 0; i < n; i++) array[i] = make();
			return array;
		}

		/// <summary>Each scene has one; the copy in a later scene picks its track, then goes.</summary>
		static void Sound()
		{
			// GameMusic is made as a child but stored in no field here; the other child,
			// MenuMusic, becomes bg.
			SoundManager sound = Add<SoundManager>("SoundManager");
			Add<AudioSource>("GameMusic", sound.gameObject);
			sound.bg = Add<AudioSource>("MenuMusic", sound.gameObject);
			// Gives every public AudioSource field except bg its own new source on the manager's
			// object, so a new field of that type is filled with no change here. The array fields
			// are not of that type and are filled on the next two lines.
			foreach (var f in typeof(SoundManager).GetFields())
				if (f.FieldType == typeof(AudioSource) && f.Name != "bg") f.SetValue(sound, sound.gameObject.AddComponent<AudioSource>());
			// Three distinct sources for enemy1Die and seven for combo.
			sound.enemy1Die = Many(3, () => sound.gameObject.AddComponent<AudioSource>());
			sound.combo = Many(7, () => sound.gameObject.AddComponent<AudioSource>());
		}

		static MissionCTL MissionPanel(GameObject parent, bool active)
		{
			// Adds an Animation, then under Frame and List builds three rows, Mission1 to
			// Mission3, each with Fill, Text, Skip and Claim.
			MissionCTL mission = Add<MissionCTL>("Mission", parent, active);
			mission.gameObject.AddComponent<UnityEngine.Animation>();
			GameObject list = Obj("List", Obj("Frame", mission.gameObject));
			for (int i = 1; i <= 3; i++)
			{
				GameObject row = Obj("Mission" + i, list);
				Add<Image>("Fill", row);
				Label("Text", row);
				Add<Button>("Skip", row);
				Add<Button>("Claim", row);
			}
			// The list is parsed afresh on every call, so each mission panel owns its own array.
			// Example: "RUN 500" splits into RUN and 500, giving type EMission.RUN and amount 500.
			mission.mission = Array.ConvertAll(Missions.Split(','), m => new Mission { type = (EMission)Enum.Parse(typeof(EMission), m.Split(' ')[0]), amount = int.Parse(m.Split(' ')[1]) });
			return mission;
		}

		static Challenge ChallengePanel(GameObject parent, bool active)
		{
			// Running is visible with the word and time-left labels; Closed, which holds the
			// NextChallenge label, starts inactive.
			Challenge challenge = Add<Challenge>("Challenges", parent, active);
			challenge.gameObject.AddComponent<UnityEngine.Animation>();
			challenge.txtChallenge = Label("Info", challenge.gameObject);
			GameObject running = Obj("Running", challenge.gameObject);
			challenge.characters = Label("Word", running);
			challenge.timeLeft = Label("TimeLeft", running);
			Label("NextChallenge", Obj("Closed", challenge.gameObject, false));
			return challenge;
		}

		/// <summary>
		/// Returns the same button, so one expression can both wire and store it. Wiring a button
		/// twice would add two listeners.
		/// </summary>
		static Button Wired(Button button, UnityAction call)
		{
			button.onClick.AddListener(call);
			return button;
		}

		/// <summary>
		/// One upgrade row with Amount, Price and Level, an Upgrade button wired to upgrade, and a
		/// Max button with a Text child. price may be null, as it is for the weapon rows.
		/// </summary>
		static Item UpgradeItem(string name, GameObject parent, int[] price, UnityAction upgrade)
		{
			GameObject row = Obj(name, parent);
			Item item = new Item { txtAmount = Label("Amount", row), txtPrice = Label("Price", row), img = Add<Image>("Level", row), price = price };
			item.btnUpgrade = Wired(Add<Button>("Upgrade", row), upgrade).gameObject;
			item.btnMaxLevel = Add<Button>("Max", row).gameObject;
			Label("Text", item.btnMaxLevel);
			return item;
		}

		/// <summary>
		/// Fills an existing WeaPon, which this file never creates, so w must be non-null or the
		/// first assignment throws. Each array holds one value per level, four here.
		/// </summary>
		static void Weapon(WeaPon w, string description, int price, float[] range, float[] flipSize, float[] reload)
		{
			w.description = description;
			w.priceUnlock = price;
			w.rangeS = range;
			w.flipSizeS = flipSize;
			w.reloadS = reload;
			w.sprite = new Sprite { name = w.name };
		}

		/// <summary>
		/// Starts inactive and holds a Dialog child with a Text label.
		/// </summary>
		static GameObject Tutorial(string name, GameObject parent)
		{
			GameObject panel = Obj(name, parent, false);
			Label("Text", Obj("Dialog", panel));
			return panel;
		}

		public static void Menu()
		{
			Sound();
			Add<Camera>("Main Camera").tag = "MainCamera";
			Add<googleAds>("googleAds");
			Add<PluginController>("PluginController");
			Add<VideoAds>("VideoAds");
			Add<AppFlyer>("AppsFlyerTrackerCallbacks");
			Add<PushNoti>("PushNoti");
			Add<GameCenter>("GameCenter");
			GoogleAnalyticsV4 analytics = Add<GoogleAnalyticsV4>("GAv4");

			GameObject canvas = Obj("MainMenu");
			MainMenu menu = canvas.AddComponent<MainMenu>();
			canvas.AddComponent<UnityEngine.Animation>();
			menu.googleAnaly = analytics;
			// The menu's coin label and the shop's coin label share one array.
			menu.txtcoin = new[] { Label("Coin", canvas), Label("ShopCoin", canvas) };
			menu.eff_coin = TextEffect("CoinEff");
			menu.panelShop = Obj("Shop", canvas);
			menu.panelMoreCoin = Panel<MoreCoinControl>("MoreCoin", canvas, false);

			// Setting, Upgrade and Exit carry an Animation and stay active; each setting has an On
			// object and an Off object.
			menu.panelSetting = Panel<UnityEngine.Animation>("Setting", canvas);
			menu.turnOnSound = Obj("SoundOn", menu.panelSetting);
			menu.turnOffSound = Obj("SoundOff", menu.panelSetting);
			menu.turnOnMusic = Obj("MusicOn", menu.panelSetting);
			menu.turnOffMusic = Obj("MusicOff", menu.panelSetting);
			menu.turnOnNoti = Obj("NotiOn", menu.panelSetting);
			menu.turnOffNoti = Obj("NotiOff", menu.panelSetting);

			menu.panelUpgrade = Panel<UnityEngine.Animation>("Upgrade", canvas);
			menu.btnHero = Wired(Add<Button>("HeroTab", menu.panelUpgrade), menu.HeroPanel);
			menu.btnWeapon = Wired(Add<Button>("WeaponTab", menu.panelUpgrade), menu.WeaPonPanel);
			CharacterUpgrade hero = Add<CharacterUpgrade>("Hero", menu.panelUpgrade);
			menu.panelHero = hero.gameObject;
			// A back-reference to the menu; weapon and boost get the same below.
			hero.menu = menu;
			// Six prices per upgrade, rising in equal steps: Health by 1000 up to 6000, Combo by
			// 500 up to 3000, and Copter by 2000 up to 12000.
			hero.health = UpgradeItem("Health", menu.panelHero, new[] { 1000, 2000, 3000, 4000, 5000, 6000 }, hero.UpgradeHealth);
			hero.combo = UpgradeItem("Combo", menu.panelHero, new[] { 500, 1000, 1500, 2000, 2500, 3000 }, hero.UpgradeCombo);
			hero.superpower = UpgradeItem("Superpower", menu.panelHero, new[] { 800, 1600, 2400, 3200, 4000, 4800 }, hero.UpgradePower);
			hero.motor = UpgradeItem("Motor", menu.panelHero, new[] { 1000, 2000, 3000, 4000, 5000, 6000 }, hero.UpgradeMotor);
			hero.tank = UpgradeItem("Tank", menu.panelHero, new[] { 1500, 3000, 4500, 6000, 7500, 9000 }, hero.UpgradeTank);
			hero.copter = UpgradeItem("Copter", menu.panelHero, new[] { 2000, 4000, 6000, 8000, 10000, 12000 }, hero.UpgradeCopter);
			hero.txtLevel = Label("Level", menu.panelHero);
			hero.txtScore = Label("ScoreBonus", menu.panelHero);
			hero.txtCoin = Label("CoinBonus", menu.panelHero);

			// The weapon panel starts inactive while the hero panel is active, so the hero page
			// shows first.
			WeaponUpgrade weapon = Add<WeaponUpgrade>("Weapon", menu.panelUpgrade, false);
			menu.panelWeapon = weapon.gameObject;
			weapon.menu = menu;
			weapon.unlock = Obj("Unlock", menu.panelWeapon);
			weapon.txtrange = Label("Range", weapon.unlock);
			weapon.txtflipsize = Label("FlipSize", weapon.unlock);
			weapon.txtreload = Label("Reload", weapon.unlock);
			weapon.txtinfo = Label("Info", weapon.unlock);
			weapon.txtprice = Label("Price", weapon.unlock);
			weapon.upgrade = Obj("Upgrades", menu.panelWeapon);
			weapon.range = UpgradeItem("Range", weapon.upgrade, null, weapon.UpgradeRange);
			weapon.flipsize = UpgradeItem("FlipSize", weapon.upgrade, null, weapon.UpgradeFlipSize);
			weapon.reload = UpgradeItem("Reload", weapon.upgrade, null, weapon.UpgradeReload);
			weapon.img = Add<Image>("Image", menu.panelWeapon);
			weapon.name = Label("Name", menu.panelWeapon);
			weapon.btnUp = Wired(Add<Button>("Up", menu.panelWeapon), weapon.Up);
			// Four tab buttons with no listeners. Because they are made between Up and Down, the
			// panel's children run Unlock, Upgrades, Image, Name, Up, the four tabs, then Down.
			foreach (string tab in new[] { "SwordTab", "HandGunTab", "ShotGunTab", "HandRocketTab" }) Add<Button>(tab, menu.panelWeapon);
			weapon.btnDown = Wired(Add<Button>("Down", menu.panelWeapon), weapon.Down);
			// For each weapon: a description, an unlock price, then range, flip size and reload
			// over four levels. The sword costs 0; the hand gun's range goes 6, 7, 8, 10 while its
			// reload falls from 0.4 to 0.25.
			Weapon(weapon.sword, "A sharp sword.", 0, new[] { 1.5f, 2, 2.5f, 3 }, new[] { 1f, 2, 3, 4 }, new[] { 0.5f, 0.4f, 0.35f, 0.3f });
			Weapon(weapon.gun1, "Hand gun: hits the nearest enemy ahead.", 2000, new[] { 6f, 7, 8, 10 }, new[] { 10f, 15, 20, 25 }, new[] { 0.4f, 0.35f, 0.3f, 0.25f });
			Weapon(weapon.gun2, "Shot gun: hits the nearest enemy ahead.", 4000, new[] { 5f, 6, 7, 8 }, new[] { 8f, 12, 16, 20 }, new[] { 0.6f, 0.5f, 0.4f, 0.3f });
			Weapon(weapon.gun3, "Hand rocket: blows up what it meets.", 6000, new[] { 8f, 9, 10, 12 }, new[] { 3f, 4, 5, 6 }, new[] { 1f, 0.9f, 0.8f, 0.7f });
			menu.weaponUpgrade = weapon;
			menu.characterUpgrade = hero;

			// Both panels are active here, whereas in Game the same panels sit under the inactive
			// Pause object.
			menu.mission = MissionPanel(canvas, true);
			menu.panelMission = menu.mission.gameObject;
			menu.challenge = ChallengePanel(canvas, true);
			menu.panelChallenges = menu.challenge.gameObject;
			menu.panelOpenGif = Obj("OpenGif", canvas, false);
			menu.panelExit = Panel<UnityEngine.Animation>("Exit", canvas);
			menu.earCoin_btn = Wired(Add<Button>("EarnCoin", canvas, false), menu.CallEarCoin).gameObject;
			menu.confirmVideo = Obj("ConfirmVideo", canvas, false);
			// Rating starts hidden; inside it, Question shows and Thanks is hidden.
			Rating rating = Add<Rating>("Rating", canvas, false);
			Obj("Question", rating.gameObject);
			Obj("Thanks", rating.gameObject, false);
			menu.ratingGame = rating.gameObject;

			DailyBonus bonus = Add<DailyBonus>("DailyBonus", canvas, false);
			// Seven amounts, rising from 100 to 1000.
			bonus.coins = new[] { 100, 200, 300, 400, 500, 700, 1000 };
			bonus.menu = menu;
			menu.dailyBonus_obj = bonus.gameObject;

			// The tutorial, fog and focus overlays all start inactive.
			menu.paneltutorial = Tutorial("Tutorial", canvas);
			menu.panelfog = Obj("Fog", canvas, false);
			menu.forcusUpgrade = Obj("FocusUpgrade", canvas, false);
			menu.panelfog2 = Obj("Fog2", canvas, false);
			menu.forcusUpgradeHealth = Obj("FocusUpgradeHealth", canvas, false);
			menu.forcusUpgradeWeapon = Obj("FocusUpgradeWeapon", canvas, false);
			menu.forcusUpgradeReload = Obj("FocusUpgradeReload", canvas, false);

			Boost boost = Add<Boost>("Boost", canvas, false);
			menu.panelBoost = boost.gameObject;
			boost.menu = menu;
			boost.txtCoin = Label("Coin", menu.panelBoost);
			boost.txtCost = Label("Cost", menu.panelBoost);
			boost.txtProgress = Label("Progress", menu.panelBoost);
			boost.go = Add<Button>("Play", menu.panelBoost);
			boost.items = Obj("Items", menu.panelBoost).transform;
			// Five slots, each with an Off object shown and an On object hidden.
			foreach (string item in new[] { "DoubleCoin", "Superpower", "Shotgun", "Motor", "MoreHealth" })
			{
				GameObject slot = Obj(item, boost.items.gameObject);
				Obj("Off", slot);
				Obj("On", slot, false);
			}
			boost.paneltutorial = Tutorial("Tutorial", menu.panelBoost);
			boost.panelfog = Obj("Fog", menu.panelBoost, false);
			boost.forcusBoost = Obj("FocusBoost", menu.panelBoost, false);
			boost.forcusPlay = Obj("FocusPlay", menu.panelBoost, false);
			// Two separate inactive LoadLevel objects are both named Loading, one under the boost
			// panel and one under the canvas.
			boost.loading = Panel<LoadLevel>("Loading", menu.panelBoost, false);
			// An empty array rather than null, so a loop over it runs zero times.
			boost.skeletonDataAssets = new SkeletonDataAsset[0];
			menu.panelLoading = Panel<LoadLevel>("Loading", canvas, false);
		}

		/// <summary>
		/// Tagged Enemy, with a box one unit wide whose offset is half its height, so it rises from
		/// the origin; Enemy6, at height 4, covers 0 to 4. The Spine component is added before T
		/// is.
		/// </summary>
		static T Enemy<T>(string name, float height = 2) where T : MonoBehaviour, new()
		{
			GameObject go = Obj(name);
			go.tag = "Enemy";
			Box(go, 1, height, height / 2);
			go.AddComponent<SkeletonAnimation>();
			return go.AddComponent<T>();
		}

		static Enemy1 Melee(string name)
		{
			Enemy1 enemy = Enemy<Enemy1>(name);
			// An inactive child tagged EnemyAttack. Box first centres it one unit up, then its
			// offset is replaced by (-1, 1), which moves it one unit to the enemy's left.
			enemy.collAttack = Add<ColliderAttack>("Attack", enemy.gameObject, false);
			enemy.collAttack.tag = "EnemyAttack";
			Box(enemy.collAttack.gameObject, 1.5f, 2, 1).offset = new Vector2(-1, 1);
			enemy.idleAM = new SpineAM { name = "idle" };
			enemy.attackAM = new SpineAM { name = "attack" };
			enemy.dieAM = new SpineAM { name = "die" };
			// The value Engine.Prefab returns is dropped, and the enemy itself is returned.
			Engine.Prefab(enemy.gameObject);
			return enemy;
		}

		static GameObject Thrown(string name, GameObject parent, GameObject effect)
		{
			// A Bullet tagged Enemy, with a half-unit trigger box and the effect it carries. A
			// null parent leaves it at the top level, as with the helicopter's rocket.
			Bullet bullet = Add<Bullet>(name, parent);
			bullet.tag = "Enemy";
			bullet.effGas = effect;
			Box(bullet.gameObject, 0.5f, 0.5f);
			return bullet.gameObject;
		}

		public static void Game()
		{
			Sound();
			// Layer 8 is the hero, 9 its attacks: they pass through each other.
			Physics2D.IgnoreLayerCollision(8, 9);
			// Because layer 9 ignores itself, the player's hitboxes and the rocket never meet one
			// another. In the Physics2D shown, layers 8 and 9 key as 8 × 64 + 9 = 521, and 9 with
			// 9 keys as 585.
			Physics2D.IgnoreLayerCollision(9, 9);
			GameController game = Add<GameController>("GameController");
			game.speed = 6;

			Player player = Add<Player>("Player");
			player.tag = "Player";
			player.gameObject.layer = 8;
			// The box sits with its offset one unit up, so from this position it covers y from
			// -2.5 to -0.5.
			player.transform.position = new Vector3(0, -2.5f, 0);
			Box(player.gameObject, 1, 2, 1);
			// Five inactive 3 by 3 hitboxes on layer 9, centred 1.5 up. Each is stored in the
			// Player field with its name, except sword, which goes to swordAttack. A name with no
			// such public field makes GetField return null and SetValue throw.
			foreach (string hitbox in new[] { "sword", "firerange", "motor", "tank", "plane" })
			{
				GameObject go = Obj(hitbox, player.gameObject, false);
				go.AddComponent<ColliderAttack>();
				go.tag = "PlayerAttack";
				go.layer = 9;
				Box(go, 3, 3, 1.5f);
				typeof(Player).GetField(hitbox == "sword" ? "swordAttack" : hitbox).SetValue(player, go);
			}
			ShotGun3 rocket = Add<ShotGun3>("rocket");
			rocket.gameObject.layer = 9;
			// Rises from 0 at time 0 to 1 at 0.5. The AnimationCurve shown is linear and holds 1
			// after its last key, so Evaluate(0.25) gives 0.5.
			rocket.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1));
			Box(rocket.gameObject, 0.6f, 0.4f);
			rocket.gameObject.AddComponent<SpriteRenderer>();
			Obj("Sprite", rocket.gameObject);
			Obj("Smoke", rocket.gameObject);
			GameObject blast = Add<ColliderAttack>("blast", rocket.gameObject, false).gameObject;
			blast.tag = "PlayerAttack";
			blast.layer = 9;
			Box(blast, 3, 3);
			player.rocket = Engine.Prefab(rocket.gameObject);

			Camera camera = Add<Camera>("Main Camera");
			camera.tag = "MainCamera";
			camera.gameObject.AddComponent<MainCamera>();
			Add<VideoAds>("VideoAds");
			GoogleAnalyticsV4 analytics = Add<GoogleAnalyticsV4>("GAv4");
			game.lightColor = Add<LightColor>("Light");
			// Two backgrounds, the second inactive; each has a Far child whose Platform gets claim
			// (-20, 20) and speed 0.5.
			game.bg = new[] { Obj("Background1"), Obj("Background2", null, false) };
			foreach (GameObject bg in game.bg)
			{
				Platform scroll = Add<Platform>("Far", bg);
				scroll.claim = new Vector2(-20, 20);
				scroll.speed = 0.5f;
			}

			GameObject canvas = Obj("UI");
			// The UI and the game controller point at each other through ui.controler and game.ui.
			UIControler ui = canvas.AddComponent<UIControler>();
			ui.player = player;
			ui.controler = game;
			ui.googleAnaly = analytics;
			game.ui = ui;
			ui.healbar = Add<Image>("Health", canvas);
			ui.fillPower = Add<Image>("Power", canvas);
			ui.coin = Label("Coin", canvas);
			ui.score = Label("Score", canvas);
			ui.txtHighScore = Label("HighScore", canvas);
			ui.txtTutorial = Label("Tutorial", canvas);
			ui.txtfps = Label("Fps", canvas);
			ui.resume = Label("Resume", canvas, false);
			ui.lockGun = new Sprite { name = "lock" };
			ui.defaultWeapon = new Sprite { name = "default" };
			ui.activeWeapon = new Sprite { name = "active" };
			// weapons and switches are parallel, so entry i of each must be the same weapon. Each
			// button is stored by reflection in the UIControler field with the weapon's name, so
			// sword, gun1, gun2 and gun3 must exist there as public fields.
			string[] weapons = { "sword", "gun1", "gun2", "gun3" };
			UnityAction[] switches = { ui.SwitchWeaponSword, ui.SwitchWeaponGun1, ui.SwitchWeaponGun2, ui.SwitchWeaponGun3 };
			for (int i = 0; i < weapons.Length; i++)
			{
				string w = weapons[i];
				Button b = Wired(Add<Button>(w, canvas), switches[i]);
				b.gameObject.AddComponent<Image>();
				Add<Image>("Icon", b.gameObject);
				typeof(UIControler).GetField(w).SetValue(ui, b);
			}
			// The bullet labels go under the gun buttons, which exist only once the loop has run.
			ui.bullets1 = Label("Bullets", ui.gun1.gameObject);
			ui.bullets2 = Label("Bullets", ui.gun2.gameObject);
			ui.bullets3 = Label("Bullets", ui.gun3.gameObject);
			// One object carries both the Image and a Button wired to PlayerAttack. game.attackbtn
			// is that same object, given Icon, Reload and an inactive Hint.
			ui.attack = Add<Image>("Attack", canvas);
			Wired(ui.attack.gameObject.AddComponent<Button>(), ui.PlayerAttack);
			game.attackbtn = ui.attack.gameObject;
			Obj("Icon", game.attackbtn);
			Obj("Reload", game.attackbtn);
			Obj("Hint", game.attackbtn, false);
			game.jumpbtn = Obj("JumpHint", canvas, false);
			Obj("Hint", game.jumpbtn, false);
			game.switchWeaponbtn = Obj("SwitchWeapon", canvas);
			Obj("Icon", game.switchWeaponbtn);
			Obj("Reload", game.switchWeaponbtn);
			Obj("Hint", game.switchWeaponbtn, false);
			game.hand = Obj("Hand", canvas);
			ui.combo = Add<Combo>("KillCombo", canvas, false).gameObject;
			Label("Text", ui.combo);
			game.combo = Obj("ScoreCombo", canvas, false);
			Label("Text", game.combo);
			Obj("Icon", game.combo);
			Add<Image>("Time", game.combo);
			MessageBox message = Add<MessageBox>("Message", canvas);
			message.text = Label("Text", message.gameObject, false);
			game.message = message.gameObject;
			// Made inactive, and made before the bosses, which all share this one object as their
			// health bar.
			game.healthBar = Add<Image>("BossHealth", canvas, false).gameObject;
			ui.eff_coin = TextEffect("CoinEff");
			ui.priceRevive = 200;

			// Revive carries an Animation; NextStage and BossFight carry Animators, and BossFight
			// starts inactive.
			ui.panelRevive = Panel<UnityEngine.Animation>("Revive", canvas);
			ui.coinRevive = Label("Coin", ui.panelRevive);
			ui.costRevive = Label("Cost", ui.panelRevive);
			ui.btnRevive = Wired(Add<Button>("Revive", ui.panelRevive), ui.Revive);
			ui.panelNextStage = Panel<Animator>("NextStage", canvas);
			ui.panelbossfight = Panel<Animator>("BossFight", canvas, false);
			ui.panelMoreCoin = Panel<MoreCoinControl>("MoreCoin", canvas, false);
			ui.panelShop = Obj("Shop", canvas, false);

			// Pause starts inactive, so the mission and challenge panels built inside it are not
			// active in the hierarchy until Pause is shown, even though they are active
			// themselves.
			ui.panelPauseGame = Obj("Pause", canvas, false);
			ui.turnOnSound = Obj("SoundOn", ui.panelPauseGame);
			ui.turnOffSound = Obj("SoundOff", ui.panelPauseGame);
			ui.turnOnMusic = Obj("MusicOn", ui.panelPauseGame);
			ui.turnOffMusic = Obj("MusicOff", ui.panelPauseGame);
			game.mission = MissionPanel(ui.panelPauseGame, true);
			game.challenge = ChallengePanel(ui.panelPauseGame, true);

			// GameOver starts inactive and carries ShareFB on the same object; Share calls
			// share.ButtonShare, while Menu gets no listener here.
			GameOver over = Add<GameOver>("GameOver", canvas, false);
			ui.panelGameover = over.gameObject;
			game.gameover = over;
			over.txtScore = Label("Score", ui.panelGameover);
			over.txtCoin = Label("Coin", ui.panelGameover);
			over.txtHighScore = Label("HighScore", ui.panelGameover);
			Add<Button>("Menu", ui.panelGameover);
			ShareFB share = ui.panelGameover.AddComponent<ShareFB>();
			share.sharebtn = Wired(Add<Button>("Share", ui.panelGameover), share.ButtonShare);

			// Prefabs: what the stage spawns, matched by name in GameController.DestroyObject.
			game.onewayPlatform = Prefab("Platform1", "Platform");
			game.onewayPlatform2 = Prefab("Platform2", "Platform");
			// The colliders go on the returned objects and are not triggers: 3 by 0.3 and 5 by
			// 0.3. In the Physics2D shown, a pair counts only when one side is a trigger, so two
			// platforms never report a contact.
			game.onewayPlatform.AddComponent<BoxCollider2D>().size = new Vector2(3, 0.3f);
			game.onewayPlatform2.AddComponent<BoxCollider2D>().size = new Vector2(5, 0.3f);
			game.coinObj = Prefab("coin", "Item", 0.6f);
			game.coins = new GameObject[2];
			// Two groups of three coins, at (x·2/(i+1), i·(1−|x|)) for x of -1, 0 and 1. Group 1
			// puts them at -2, 0 and 2 on one line; group 2 puts them at -1, 0 and 1, with the
			// middle coin raised to 1.
			for (int i = 0; i < 2; i++)
			{
				GameObject group = Obj("Coins" + (i + 1));
				for (int x = -1; x <= 1; x++)
				{
					GameObject coin = Obj("coin", group);
					coin.tag = "Item";
					coin.transform.localPosition = new Vector3(x * 2 / (i + 1f), i * (1 - Math.Abs(x)), 0);
					Box(coin, 0.6f, 0.6f, 0.3f);
				}
				game.coins[i] = Engine.Prefab(group);
			}
			// Pickups tagged Item, each with a 1 by 1 trigger box.
			game.gun1 = Prefab("Gun1", "Item", 1);
			game.gun2 = Prefab("Gun2", "Item", 1);
			game.gun3 = Prefab("Gun3", "Item", 1);
			game.itemHealth = Prefab("health", "Item", 1);
			game.itemMotor = Prefab("motor", "Item", 1);
			game.itemTank = Prefab("tank", "Item", 1);
			game.itemCoper = Prefab("coper", "Item", 1);
			game.itemCharacters = Prefab("characters", "Item", 1);
			game.itemCombo = Prefab("combo", "Item", 1);
			game.itemPower = Prefab("power", "Item", 1);
			game.itemCoin = Prefab("Coin", "Item", 1);
			game.effEnemy1 = Many(6, () => Prefab("EffEnemy1"));
			game.effEnemy2 = Many(6, () => Prefab("EffEnemy2"));
			game.effEnemy3 = Many(6, () => Prefab("EffEnemy3"));
			game.effEnemy4 = Many(6, () => Prefab("EffEnemy4"));
			game.effEnemyMoto = Many(6, () => Prefab("EffEnemyMoto"));
			game.effEnemy6 = Many(6, () => Prefab("EffEnemy6"));
			game.effRocket = Prefab("EffRocket");
			game.effGas = Prefab("EffGas");
			game.effChain = Prefab("EffChain");
			game.effHeli = Prefab("EffHeli");
			game.effHealth = Prefab("EffHealth");
			game.effMotor = TextEffect("EffText");
			game.effScore = TextEffect("EffScore");
			game.effGun = Engine.Prefab(Add<EffGun>("EffGun").gameObject);

			// game.effGas must already exist. Gas sits on the thrower with its Bullet and collider
			// disabled, so the Physics2D shown skips its box.
			Enemy2 thrower = Enemy<Enemy2>("Enemy2");
			GameObject gas = Thrown("Gas", thrower.gameObject, game.effGas);
			gas.AddComponent<BoneFollower>();
			gas.GetComponent<Bullet>().enabled = false;
			gas.GetComponent<BoxCollider2D>().enabled = false;
			// idleAM and idleAM2 are one shared SpineAM object, so a change made through either
			// shows in both.
			thrower.idleAM = thrower.idleAM2 = new SpineAM { name = "idle" };
			thrower.attackAM = new SpineAM { name = "attack" };
			thrower.dieAM = new SpineAM { name = "die" };
			Engine.Prefab(thrower.gameObject);
			// Named Enemy5. Its Aim child is hidden, and its rocket is a separate top-level prefab
			// that carries game.effRocket.
			Enemy3 heli = Enemy<Enemy3>("Enemy5");
			Obj("Aim", heli.gameObject, false);
			heli.rocket = Engine.Prefab(Thrown("Rocket", null, game.effRocket));
			Engine.Prefab(heli.gameObject);
			EnemyMoto moto = Enemy<EnemyMoto>("EnemyMoto");
			Engine.Prefab(moto.gameObject);
			// Height 4 gives a box from 0 to 4. The CH1 hazard has a CircleCollider2D that is not
			// a trigger, and both of its effect fields hold the same effChain prefab.
			Enemy6 chain = Enemy<Enemy6>("enemy6", 4);
			chain.idleAM = new SpineAM { name = "idle" };
			chain.attackAM = new SpineAM { name = "attack" };
			chain.dieAM = new SpineAM { name = "die" };
			Enemy6Collider hazard = Add<Enemy6Collider>("CH1", Obj("Chain", chain.gameObject));
			hazard.gameObject.AddComponent<CircleCollider2D>();
			hazard.ene6class = chain;
			hazard.effChain = game.effChain;
			hazard.effCH = game.effChain;
			Engine.Prefab(chain.gameObject);
			Enemy1 enemy1 = Melee("Enemy1"), enemy3 = Melee("Enemy3"), enemy4 = Melee("Enemy4");
			// Nine entries with repeats: moto at indices 3 and 6, and heli at 4 and 8, are the
			// same objects twice.
			game.enemy = new[] { enemy1.gameObject, thrower.gameObject, enemy3.gameObject, moto.gameObject, heli.gameObject, enemy4.gameObject, moto.gameObject, chain.gameObject, heli.gameObject };

			// Four inactive bosses tagged Enemy, with 2 by 3 boxes resting on their origin, all
			// sharing game.healthBar.
			game.boss = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				Boss boss = Add<Boss>("boss" + (i + 1), null, false);
				boss.tag = "Enemy";
				boss.healthbar = game.healthBar;
				Box(boss.gameObject, 2, 3, 1.5f);
				game.boss[i] = boss.gameObject;
			}
		}
	}
}
