using UnityEngine;
using System.Collections;

/// <summary>
/// The hero: runs right at the game speed, jumps, attacks with the chosen weapon, takes damage,
/// collects items and coins, and runs the timed power and vehicle modes. Health counts 10 a life.
/// </summary>
public class Player : MonoBehaviour {
	public static Player instance = null;
	public static Character hero;
	public static WeaPon sword;
	public static WeaPon gun1;
	public static WeaPon gun2;
	public static WeaPon gun3;

	public int health;
	public int healthMaximun;
	public float countdown;
	public int countPower = 0;
	public int fillPower = 1;
	public int bullets1 = 0;
	public int bullets2 = 0;
	public int bullets3 = 0;
	public WeaponName weapon = WeaponName.sword;
	public int countJump = 0;
	public bool boostPower = false;
	public bool boostMotor = false;
	public bool isPower = false;
	public bool isTank = false;
	public bool isCopter = false;
	public bool isMotor = false;

	// Child hitboxes: the sword's swing and the modes'.
	public GameObject swordAttack;
	public GameObject firerange;
	public GameObject motor;
	public GameObject tank;
	public GameObject plane;
	public GameObject rocket;

	public float jumpSpeed = 12;
	public float gravity = 30;
	public float ground = -2.5f;
	float velocity = 0;
	float timePower = 0;
	bool boosted = false;
	GameObject mode;

	void Awake() {
		instance = this;
	}

	void Start() {
		healthMaximun = hero.GetValueHealth() * 10;
		health = healthMaximun;
		weapon = WeaponName.sword;
		countdown = sword.GetValueReload();
		// The swing reaches as far as the sword's range.
		BoxCollider2D box = swordAttack.GetComponent<BoxCollider2D>();
		box.size = new Vector2(sword.GetValueRange(), box.size.y);
		box.offset = new Vector2(sword.GetValueRange() / 2, box.offset.y);

		// Boosts bought in the menu's Boost panel.
		if(Boost.doublecoin)
			MissionCTL.Current.AddValue(EMission.USING_BOOST, 1);
		if(Boost.superpower) {
			boostPower = true;
			StartMode(firerange, hero.GetvaluePower(), true);
			MissionCTL.Current.AddValue(EMission.USING_BOOST, 1);
		}
		if(Boost.motor) {
			boostMotor = true;
			StartMode(motor, hero.GetValueMotor(), true);
			MissionCTL.Current.AddValue(EMission.USING_BOOST, 1);
		}
		if(Boost.shortgun) {
			bullets2 += (int)gun2.GetValueFlipSize();
			MissionCTL.Current.AddValue(EMission.USING_BOOST, 1);
		}
		if(Boost.moreHealth) {
			healthMaximun += 10;
			health += 10;
			GameController.instance.ui.SetMoreHealth();
			StartCoroutine(FillMorehealth());
			MissionCTL.Current.AddValue(EMission.USING_BOOST, 1);
		}
	}

	IEnumerator FillMorehealth() {
		for(int i = 0; i < 10; i++) {
			yield return new WaitForSeconds(0.1f);
			GameController.instance.ui.FillMorehealth();
		}
	}

	void Update() {
		transform.position += Vector3.right * GameController.instance.speed * Time.deltaTime;

		// Gravity brings the hero down to the ground line or onto a platform top below it.
		float y = transform.position.y;
		float floor = Floor(y);
		if(velocity > 0 || y > floor) {
			velocity -= gravity * Time.deltaTime;
			y += velocity * Time.deltaTime;
			if(velocity <= 0 && y <= floor) {
				y = floor;
				velocity = 0;
				countJump = 0;
			}
			transform.position = new Vector3(transform.position.x, y, transform.position.z);
		}

		if(mode != null) {
			if(!boosted)
				timePower -= Time.deltaTime;
			countPower = Mathf.CeilToInt(timePower);
			// A boost's mode runs until GameController clears its flag, an item's for its seconds.
			if(boosted) {
				if(isPower && !boostPower) {
					firerange.SetActive(false);
					isPower = false;
				}
				if(isMotor && !boostMotor) {
					motor.SetActive(false);
					isMotor = false;
				}
				if(!isPower && !isMotor)
					EndMode();
			}
			else if(timePower <= 0)
				EndMode();
		}
	}

	float Floor(float y) {
		float floor = ground;
		foreach(GameObject go in GameController.instance.poolObjects) {
			if(go.activeSelf && go.tag == "Platform") {
				float half = go.GetComponent<BoxCollider2D>().size.x / 2;
				float top = go.transform.position.y;
				if(top > floor && top <= y + 0.01f && Mathf.Abs(go.transform.position.x - transform.position.x) <= half)
					floor = top;
			}
		}
		return floor;
	}

	public void Jump() {
		if(GameController.instance.istutorial) {
			if(countJump == 0)
				GameController.instance.tutorialJump = true;
			else
				GameController.instance.tutorialDoubleJump = true;
		}
		velocity = jumpSpeed;
		countJump++;
		SoundManager.instance.jump.PlayClip();
	}

	public void Attack() {
		switch(weapon) {
			case WeaponName.sword:
				swordAttack.SetActive(true);
				CancelInvoke("EndAttack");
				// The swing stays out long enough for ColliderAttack to report a combo.
				Invoke("EndAttack", 0.35f);
				SoundManager.instance.slash.PlayClip();
				break;
			case WeaponName.shotgun1:
				Shoot(gun1);
				bullets1--;
				SoundManager.instance.gun1.PlayClip();
				MissionCTL.Current.AddValue(EMission.USING_M1910, 1);
				break;
			case WeaponName.shotgun2:
				Shoot(gun2);
				bullets2--;
				SoundManager.instance.gun2.PlayClip();
				MissionCTL.Current.AddValue(EMission.USING_SHOTGUN, 1);
				break;
			case WeaponName.shotgun3:
				Instantiate(rocket, transform.position + Vector3.up, Quaternion.identity);
				bullets3--;
				SoundManager.instance.gun3.PlayClip();
				MissionCTL.Current.AddValue(EMission.USING_HANDROCKET, 1);
				break;
		}
		// Out of bullets, the hero goes back to the sword.
		if(weapon != WeaponName.sword && Bullets(weapon) <= 0)
			SwitchWeapon(WeaponName.sword);
	}

	void Shoot(WeaPon gun) {
		GameObject target = GameController.instance.GetObjectPool(transform.position, gun.GetValueRange());
		if(target != null)
			GameController.instance.DestroyObject(target);
	}

	void EndAttack() {
		swordAttack.SetActive(false);
	}

	int Bullets(WeaponName name) {
		if(name == WeaponName.shotgun1)
			return bullets1;
		if(name == WeaponName.shotgun2)
			return bullets2;
		if(name == WeaponName.shotgun3)
			return bullets3;
		return 0;
	}

	WeaPon GetWeapon(WeaponName name) {
		if(name == WeaponName.shotgun1)
			return gun1;
		if(name == WeaponName.shotgun2)
			return gun2;
		if(name == WeaponName.shotgun3)
			return gun3;
		return sword;
	}

	/// <summary>
	/// The sword can always be taken, a gun only while it has bullets.
	/// </summary>
	public void SwitchWeapon(WeaponName name) {
		if(name != WeaponName.sword && Bullets(name) <= 0)
			return;
		weapon = name;
		countdown = GetWeapon(name).GetValueReload();
		GameController.instance.tutorialSwitchWeapon = true;
	}

	/// <summary>
	/// No harm while dead or in a power or vehicle mode. At 0 the revive panel opens.
	/// </summary>
	public void TakeDame(int dame) {
		if(health <= 0 || mode != null)
			return;
		health -= dame;
		SoundManager.instance.takeDame.PlayClip();
		if(health <= 0) {
			health = 0;
			SoundManager.instance.die.PlayClip();
			GameController.instance.ui.PanelRevive();
		}
	}

	public void Revive() {
		velocity = 0;
		MissionCTL.Current.AddValue(EMission.USING_REVIVE, 1);
	}

	public void CollectItem(GameObject item) {
		switch(item.name) {
			case "health":
				health = Mathf.Min(health + 10, healthMaximun);
				break;
			case "Gun1":
				bullets1 += (int)gun1.GetValueFlipSize();
				break;
			case "Gun2":
				bullets2 += (int)gun2.GetValueFlipSize();
				break;
			case "Gun3":
				bullets3 += (int)gun3.GetValueFlipSize();
				break;
			case "motor":
				StartMode(motor, hero.GetValueMotor(), false);
				MissionCTL.Current.AddValue(EMission.USING_MOTOR, 1);
				SoundManager.instance.motorActive.PlayClip();
				break;
			case "tank":
				StartMode(tank, hero.GetValueTank(), false);
				MissionCTL.Current.AddValue(EMission.USING_TANK, 1);
				SoundManager.instance.tankActive.PlayClip();
				break;
			case "coper":
				StartMode(plane, hero.GetValueCopter(), false);
				MissionCTL.Current.AddValue(EMission.USING_COPTER, 1);
				SoundManager.instance.copterActive.PlayClip();
				break;
			case "power":
				StartMode(firerange, hero.GetvaluePower(), false);
				MissionCTL.Current.AddValue(EMission.USING_SUPERPOWER, 1);
				SoundManager.instance.powerActive.PlayClip();
				break;
			case "characters":
				GameController.instance.ColectCharacters();
				break;
		}
		item.SetActive(false);
		SoundManager.instance.item.PlayClip();
	}

	/// <summary>
	/// A mode switches on its hitbox, named as ColliderAttack expects, so what it meets is crushed.
	/// Boosts bought together run side by side; any other mode takes over from what runs.
	/// </summary>
	void StartMode(GameObject hitbox, int seconds, bool boost) {
		bool both = boost && boosted;
		if(!both)
			foreach(GameObject go in new[] { firerange, motor, tank, plane })
				go.SetActive(false);
		mode = hitbox;
		boosted = boost;
		isPower = hitbox == firerange || both && isPower;
		isMotor = hitbox == motor || both && isMotor;
		isTank = hitbox == tank;
		isCopter = hitbox == plane;
		fillPower = seconds;
		timePower = seconds;
		countPower = seconds;
		hitbox.SetActive(true);
	}

	void EndMode() {
		mode.SetActive(false);
		mode = null;
		boosted = false;
		isPower = isMotor = isTank = isCopter = false;
		countPower = 0;
	}

	public void CollectCoin(GameObject coin) {
		GameController.instance.coin += Boost.doublecoin ? 2 : 1;
		MissionCTL.Current.AddValue(EMission.COLLECT_COIN, 1);
		SoundManager.instance.coin.PlayClip();
		coin.SetActive(false);
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if(coll.tag == "Item" && coll.name.Contains("coin"))
			CollectCoin(coll.gameObject);
	}
}
