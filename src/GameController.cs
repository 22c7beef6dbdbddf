/*
 * Runs one play session of a side-scrolling runner: on start it picks a tutorial or the stage
 * loop, then spawns waves of enemies, platforms, items and coin rows ahead of the camera, keeps
 * score and distance, and handles death, revive and boss fights. Spawned objects and effects sit
 * in two lists and are reused by matching an inactive entry's name to the prefab's name, which is
 * why every new instance is renamed to its prefab name. The Level coroutine drives play: it spawns
 * a wave, waits a delay scaled by speed, and repeats until the stage timer runs out, then runs a
 * boss fight before moving to the next level. Hits arrive through DestroyObject and Combo, which
 * award score and set the flags the tutorial coroutines wait on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.SocialPlatforms;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the controller that woke last; other code reaches the controller through it.
	/// </summary>
	public static GameController instance = null;
	public GameObject[] listEff;
	public GameObject[] bg;
	public MissionCTL mission;
	public UIControler ui;
	public Challenge challenge;
	public GameOver gameover;
	public GameObject message;
	public GameObject combo;

	public GameObject[] enemy;
	public GameObject onewayPlatform;
	public GameObject onewayPlatform2;
	public GameObject coinObj;
	public GameObject[] coins;

	public GameObject[] effEnemy1;
	public GameObject[] effEnemy2;
	public GameObject[] effEnemy3;
	public GameObject[] effEnemy4;
	public GameObject[] effEnemyMoto;
	public GameObject[] effEnemy6;
	public GameObject effRocket;
	public GameObject effGas;
	public GameObject effChain;
	public GameObject effHeli;

	/// <summary>
	/// Scroll speed. Score, distance and wave delays all scale by speed / 6, so 6 is the baseline
	/// pace. Die brings it down to 0 and ReSume restores it.
	/// </summary>
	public float speed = 0;
	/// <summary>
	/// Current stage, starting at 1. It adds 10% per level to the score multiplier, selects the
	/// background and boss, and raises the number of enemy types allowed.
	/// </summary>
	int level = 1;

	public int coin = 0;
	public int gem = 0;
	public float score = 0;
	public float distance = 0;
	/// <summary>
	/// Combo multiplier from a collected combo item (2 to 5). Update resets it to 1 when timeCombo
	/// runs out.
	/// </summary>
	float multiscore = 1;
	public GameObject gun1;
	public GameObject gun2;
	public GameObject gun3;
	public GameObject prefabCharacter;
	public GameObject itemHealth;
	public GameObject itemMotor;
	public GameObject itemTank;
	public GameObject itemCoper;
	public GameObject itemCharacters;
	public GameObject itemCombo;
	public GameObject itemPower;
	public GameObject itemCoin;
	public GameObject effHealth;
	public GameObject effMotor;
	public GameObject effGun;
	public GameObject effScore;

	/// <summary>
	/// Level sets this false only once, when it starts. It becomes true when a stage timer passes
	/// its halfway point and is not cleared for later stages.
	/// </summary>
	public static bool hardLV = false;

	//tutorial
	public GameObject hand;
	public GameObject jumpbtn;
	public GameObject attackbtn;
	public GameObject switchWeaponbtn;
	/// <summary>
	/// While true, Update neither scores nor runs the combo timer.
	/// </summary>
	public bool istutorial { get; set; }

	public bool tutorialJump { get; set; }

	public bool tutorialDoubleJump { get; set; }

	public bool tutorialAttackEnemy { get; set; }

	public bool tutorialAttackItem { get; set; }

	public bool tutorialAttackEnemy2 { get; set; }

	/// <summary>
	/// Tutorial2 polls this every frame. Nothing in this class sets it.
	/// </summary>
	public bool tutorialSwitchWeapon = false;
	/// <summary>
	/// speed / 6, recomputed before each wave wait; the wave delay is divided by it.
	/// </summary>
	float timescaleLevel = 0;
	/// <summary>
	/// Speed at the moment of death, saved by Die and restored by ReSume.
	/// </summary>
	float lastSpeed;
	/// <summary>
	/// Deaths so far. Only the first one opens the revive panel.
	/// </summary>
	int revive = 0;

	/// <summary>
	/// Incremented on every DestroyObject call, including items and bosses.
	/// </summary>
	int countEnemyKill = 0;

	public LightColor lightColor;
	/// <summary>
	/// Called by InvokeRepeating from Awake, so mission progress is saved every 5 seconds.
	/// </summary>
	void SaveMission() {
		MissionCTL.Current.SaveMission ();
	}
	/// <summary>
	/// Missions are loaded before the repeating save begins; the first save runs 5 seconds in.
	/// </summary>
	void Awake() {
		instance = this;
		mission.Load ();
		InvokeRepeating("SaveMission",5,5);
	}

	void Start() {

		// Pool entries already placed in the scene start hidden, so GetPoolObject and GetPoolEff
		// treat them as free.
		foreach(GameObject go in poolObjects) {
			go.SetActive(false);
		}
		foreach(GameObject go in poolEffs) {
			go.SetActive(false);
		}
		// A missing "tutorial" key runs the full tutorial. "tutorial4" present without "tutorial5"
		// runs only the weapon-switch step. Any other state goes straight to the stage loop.
		if(!PlayerPrefs.HasKey("tutorial"))
		StartCoroutine(Tutorial());
		else if(PlayerPrefs.HasKey("tutorial4") && !PlayerPrefs.HasKey("tutorial5"))
			StartCoroutine(Tutorial2());
		else
			StartCoroutine(Level());
	}

	/// <summary>
	/// Shows the switch-weapon hint and waits until the switch is done. It then stores "tutorial5",
	/// so the step is not shown again, and starts Level.
	/// </summary>
	IEnumerator Tutorial2() {
		istutorial = true;

		ui.txtTutorial.text = "Tap to switch weapon";
		switchWeaponbtn.transform.GetChild(2).gameObject.SetActive(true);

		while(!tutorialSwitchWeapon)
			yield return null;

		switchWeaponbtn.transform.GetChild(2).gameObject.SetActive(false);

		istutorial = false;
		PlayerPrefs.SetInt("tutorial5", 1);
		ui.txtTutorial.text = string.Empty;

		StartCoroutine(Level());
	}

	/// <summary>
	/// Walks through jump, double jump, attacking an enemy, and jumping to hit an item. Each step
	/// waits on a flag. The last three steps spawn a practice object every 3 seconds until their
	/// flag is set; DestroyObject sets the enemy and item flags.
	/// </summary>
	IEnumerator Tutorial() {
		jumpbtn.SetActive(true);
		istutorial = true;

		yield return new WaitForSeconds(2);

		ui.txtTutorial.text = "Tap to jump";
		hand.transform.localPosition = new Vector3(0, -1, 0);
		yield return new WaitForSeconds(1);
		jumpbtn.transform.GetChild(0).gameObject.SetActive(true);

		while(!tutorialJump) {
			yield return null;
		}

		jumpbtn.transform.GetChild(0).gameObject.SetActive(false);

		ui.txtTutorial.text = string.Empty;

		yield return new WaitForSeconds(1);

		ui.txtTutorial.text = "Tap tap to double jump";
		jumpbtn.transform.GetChild(0).gameObject.SetActive(true);
		hand.transform.localPosition = new Vector3(0, -1, 0);

		yield return new WaitForSeconds(1);

		while(!tutorialDoubleJump ) {
			// A raised platform 10 units ahead of the camera, at a random height between 1 and 2,
			// gives the double jump a target.
			CreateObject(onewayPlatform2, MainCamera.position + new Vector3(10, UnityEngine.Random.Range(1f, 2f)));

			yield return new WaitForSeconds(3);

			if(tutorialDoubleJump)
				break;
		}

		jumpbtn.transform.GetChild(0).gameObject.SetActive(false);

		ui.txtTutorial.text = string.Empty;

		yield return new WaitForSeconds(1);

		ui.txtTutorial.text = "Tap \"attack button\" to attack enemy";
		attackbtn.transform.GetChild(2).gameObject.SetActive(true);
		hand.transform.localPosition = new Vector3(7.5f , -4, 0);

		yield return new WaitForSeconds(1);

		while(!tutorialAttackEnemy) {
			// The first enemy prefab is placed at ground height (-2.5), 10 units ahead.
			CreateObject(enemy[0], MainCamera.position + new Vector3(10, -2.5f));
			yield return new WaitForSeconds(3);

			if(tutorialAttackEnemy)
				break;
		}

		attackbtn.transform.GetChild(2).gameObject.SetActive(false);

		ui.txtTutorial.text = string.Empty;
		yield return new WaitForSeconds(1);
		ui.txtTutorial.text = "Jump & attack";

		yield return new WaitForSeconds(1);

		while(!tutorialAttackItem) {
			// Hitting this health item in the "health" branch of DestroyObject sets
			// tutorialAttackItem.
			CreateObject(itemHealth,MainCamera.position + Vector3.right * 10);
			yield return new WaitForSeconds(3);

			if(tutorialAttackItem)
				break;
		}

		yield return new WaitForSeconds(1);
		ui.txtTutorial.text = "Complete tutorial";
		yield return new WaitForSeconds(1);
		ui.txtTutorial.text = "Start game";
		yield return new WaitForSeconds(1);
		ui.txtTutorial.text = string.Empty;

		istutorial = false;
		// Saving the key makes Start skip this tutorial on later runs.
		PlayerPrefs.SetInt("tutorial", 1);

		StartCoroutine(Level());
		jumpbtn.SetActive(false);
	}

	/// <summary>
	/// Scores only while the player is alive and no tutorial runs. Otherwise the combo timer is
	/// frozen as well.
	/// </summary>
	void Update() {
		if(Player.instance.health>0 && !istutorial) {
			if(timeCombo>0) {
				timeCombo -= Time.deltaTime;
				combo.transform.GetChild(0).GetComponent<Text>().text = "X" + multiscore.ToString();
				// The bar shows the fraction of the combo time left; GetValueCombo is the full
				// duration that timeCombo started from.
				combo.transform.GetChild(2).GetComponent<Image>().fillAmount = timeCombo / Player.hero.GetValueCombo();
			}else {
				multiscore = 1;
				combo.SetActive(false);
			}
			// Per second at speed 6 with MultiScore 1 this adds 100 score and 10 distance. At
			// speed 12 both double.
			score += Time.deltaTime * 100 * MultiScore() * speed / 6f;
			distance += Time.deltaTime * 10 * speed / 6f;
			// Mission totals are pushed every 100th frame rather than every frame.
			if(Time.frameCount % 100==0)
			{
				MissionCTL.Current.AddValue(EMission.SCORE, (int)score );
				MissionCTL.Current.AddValue(EMission.RUN, (int)distance );
			}
		}
	}

	float MultiScore() {
		// Example: score bonus 0, level 3, combo 2 gives 1 × 1.2 × 2 = 2.4.
		return (1 + Player.hero.GetBonusScore()) * (1 + (level - 1) * 0.1f) * multiscore;
	}

	public void Die() {
		// Saving only a nonzero speed keeps a call made after speed has reached 0 from overwriting
		// the stored value with 0.
		if(speed != 0)
			lastSpeed = speed;
		StartCoroutine(DieAM());

	}

	IEnumerator DieAM() {
		// Speed drops 3 units per second, so from 6 the slowdown takes about 2 seconds.
		while(speed > 0) {
			speed -= Time.deltaTime * 3;
			yield return null;
		}
		speed = 0;

		// revive was 0 only before the first death, so later deaths go straight to game over.
		if(revive == 0) {
			ui.panelRevive.GetComponent<Animation>().Play("ReiveOpen");
		} else {
			ui.panelGameover.SetActive(true);
		}

		revive++;
		// A living boss is hidden during the revive or game-over screen. ReSume shows it again if
		// a fight is under way.
		if(boss[(level - 1) % 4].GetComponent<Boss>().health > 0) {
			boss[(level - 1) % 4].SetActive(false);
		}
	}

	public void ReSume() {
		// Iterates a copy, so changes to poolObjects during the loop cannot break the enumeration.
		// Clearing active enemies gives the revived player an empty screen.
		foreach(GameObject go in poolObjects.ToArray()) {
			if(go.activeSelf && go.tag == "Enemy")
				go.SetActive(false);
		}
		if(isboss)
			boss[(level - 1) % 4].SetActive(true);
		speed = lastSpeed;
	}

	/// <summary>
	/// Endless stage loop. Each stage spawns waves until its timer runs out, then holds a boss
	/// fight until the boss's health reaches 0, and then raises the level. Every loop that waits
	/// for the player pauses while health is 0 or below.
	/// </summary>
	IEnumerator Level() {
		// Local and never reset, so the boost removal below happens only once per run, in the
		// first stage that passes its halfway point.
		int checkboost = 0;
		hardLV = false;
		// Stage length in wave-seconds: 60 for the first stage, then 10 more after each boss.
		float startime = 60;
		while(true) {
			float timeStage = startime;
			foreach(GameObject obj in bg) {
				obj.SetActive(false);
			}
			// Backgrounds cycle: with 3 backgrounds, level 4 uses the first again.
			bg[(level - 1) % bg.Length].SetActive(true);
			yield return new WaitForSeconds(2);
			ui.panelNextStage.SetActive(false);
			isboss = false;
			while(timeStage >= 0) {
				if(timeStage <= startime / 2) {
					hardLV = true;
				}
				if(checkboost == 0 && timeStage < startime / 2) {
					if(Player.instance.boostPower) {
						Player.instance.boostPower = false;
					}else if(Player.instance.boostMotor) {
						Player.instance.boostMotor = false;
					}
					checkboost++;
				}
				while(Player.instance.health <= 0) {
					yield return null;
				}
				// Integer division makes the middle term 0 while timeStage stays between 0 and
				// startime. So count is level or level − 1, picked at random: level 3 gives 2 or
				// 3.
				int count = level + ((int)startime - (int)timeStage) / (int)startime / 2 + UnityEngine.Random.Range(0, 2) - 1;
				// A vehicle or power-up adds two enemies, before the clamp to 1..8.
				if(Player.instance.isPower || Player.instance.isTank || Player.instance.isCopter || Player.instance.isMotor) {
					count += 2;
				}
				count = Mathf.Clamp(count, 1, 8);
				CreateEnemy(level, count);
				// Wave time grows with the wave width. count 2 gives 10 / 6 + 1.5 ≈ 3.17
				// wave-seconds, subtracted from the stage timer unscaled.
				float time = (4 + count * 3) / 6f + 1.5f;
				timeStage -= time;
				timescaleLevel = speed / 6;
				// At speed 12 the real wait is halved. Faster scrolling brings the next wave
				// sooner.
				time /= timescaleLevel;
				yield return new WaitForSeconds(time);

				// Item cooldowns count down by the real seconds waited, not by wave-seconds.
				UpdateCountDown(time);


			}
			yield return new WaitForSeconds(2);
			if(Player.instance.boostMotor) {
				Player.instance.boostMotor = false;
			}
			while(Player.instance.health <= 0) {
				yield return null;
			}
			yield return new WaitForSeconds(2);
			ui.panelbossfight.SetActive(true);
			ui.panelbossfight.GetComponent<Animator>().SetTrigger("fightboss");
			yield return new WaitForSeconds(3);
			ui.panelbossfight.SetActive(false);
			// The boss is reset to 50 health and given the shared health bar at every fight, since
			// the boss object is reused.
			boss[(level - 1) % 4].GetComponent<Boss>().health = 50;
			boss[(level - 1) % 4].GetComponent<Boss>().healthbar = healthBar;
			boss[(level - 1) % 4].SetActive(true);
			isboss = true;
			// timeStage keeps falling below zero here. Once it is a full startime below zero (−60
			// in the first stage), the middle term of count becomes 1 and waves get one more
			// enemy.
			while(boss[(level - 1) % 4].GetComponent<Boss>().health > 0) {
				while(Player.instance.health <= 0) {
					yield return null;
				}
				int count = level + ((int)startime - (int)timeStage) / (int)startime / 2 + UnityEngine.Random.Range(0, 2) - 1;
				count = Mathf.Clamp(count, 1, 8);
				CreateEnemy(level, count);
				float time = (4 + count * 3) / 6f + 1.5f;
				timeStage -= time;
				timescaleLevel = speed / 6;
				time /= timescaleLevel;
				yield return new WaitForSeconds(time);
				UpdateCountDown(time);

			}

			yield return new WaitForSeconds(4);
			while(Player.instance.health <= 0) {
				yield return null;
			}
			ui.panelNextStage.SetActive(true);
			ui.panelNextStage.GetComponent<Animator>().SetTrigger("nextstage");
			yield return new WaitForSeconds(2);
			// Raising level also changes the boss index (level − 1) % 4 and the number of enemy
			// types allowed.
			level++;
			startime += 10;
		}
	}

	/// <summary>
	/// Returns a hidden pooled object with the prefab's name, or makes a new one. Callers must
	/// activate it.
	/// </summary>
	GameObject GetPoolObject(GameObject _obj) {
		foreach(GameObject go in poolObjects) {
			if(go.activeSelf == false && go.name == _obj.name) {
				return go;
			}
		}
		return CreateNewEnemy(_obj);
	}

	void CreateObject(GameObject _obj, Vector3 _pos) {
		GameObject go = GetPoolObject(_obj);
		go.transform.position = _pos;
		go.SetActive(true);
	}

	public void RemovePoolObject(GameObject obj) {
		poolObjects.Remove(obj);
	}

	/// <summary>
	/// The new instance takes the prefab's exact name so later name lookups match it. Instances of
	/// enemy[7] are left active here. Parenting with worldPositionStays false keeps the prefab's
	/// local transform under this object.
	/// </summary>
	GameObject CreateNewEnemy(GameObject obj) {
		GameObject go = Instantiate(obj);
		go.name = obj.name;
		if(obj!=enemy[7])
		go.SetActive(false);
		poolObjects.Add(go);
		go.transform.SetParent(transform, false);
		return go;
	}

	/// <summary>
	/// Finds the active enemy nearest ahead of origin on x. Range is checked only when choosing the
	/// first candidate, but any later replacement is nearer, so the result always lies within
	/// range. Returns null if none qualifies.
	/// </summary>
	public GameObject GetObjectPool(Vector3 origin, float range) {
		GameObject target = null;
		foreach(GameObject go in poolObjects) {
			if(go.activeSelf == true && go.tag == "Enemy") {
				if(go.transform.position.x - origin.x >= 0) {
					if(target == null) {
						if(go.transform.position.x - origin.x <= range)
							target = go;
					} else if((go.transform.position.x - origin.x) < (target.transform.position.x - origin.x)) {
						target = go;
					}
				}
			}
		}
		return target;
	}

	/// <summary>
	/// Same lookup as GetPoolObject, but over the effect pool.
	/// </summary>
	GameObject GetPoolEff(GameObject _eff) {
		foreach(GameObject go in poolEffs) {
			if(go.activeSelf == false && go.name == _eff.name) {
				return go;
			}
		}
		return CreateNewEff(_eff);
	}

	/// <summary>
	/// Takes a pooled effect, places it and shows it; the caller may reparent it or change its
	/// text.
	/// </summary>
	GameObject CreateEff(GameObject _obj, Vector3 _pos) {
		GameObject go = GetPoolEff(_obj);
		go.transform.position = _pos;
		go.SetActive(true);
		return go;
	}

	GameObject CreateNewEff(GameObject eff) {
		GameObject go = Instantiate(eff);
		go.name = eff.name;
		go.SetActive(false);
		poolEffs.Add(go);
		go.transform.SetParent(transform, false);
		return go;
	}
	/// <summary>
	/// Pools of reused objects and effects. A hidden entry counts as free, and RemovePoolObject
	/// drops an entry entirely.
	/// </summary>
	public List<GameObject> poolObjects = new List<GameObject>();
	public List<GameObject> poolEffs = new List<GameObject>();

	/// <summary>
	/// Builds one wave starting 10 units ahead of the camera. It lays ground slots, may add one or
	/// two platforms with slots on top, fills slots with enemies, maybe drops an item at the wave's
	/// start, and fills leftover runs of three slots with coin groups.
	/// </summary>
	void CreateEnemy(int level, int count) {
		Vector3 origin = MainCamera.position + Vector3.right * 10;
		count = Mathf.Clamp(count, 1, 8);

		// Wave width in units: count 2 gives 10, with ground slots at x = 0, 2, …, 10 (6 slots).
		int width = 4 + count * 3;
		//tao mat dat va hang rao
		List<Vector3> listTemp = new List<Vector3>();
		for(int i = 0; i <= width; i += 2) {
			listTemp.Add(new Vector3(i, -2.5f, 0));

		}

		// Random.Range on ints excludes the top. For count 2 the draw is 1..4, and dividing by 3
		// gives 0, 0, 1 or 1. Two platforms need count 4 or more.
		int countSidePlatform = Mathf.Min(UnityEngine.Random.Range(count - 1, count + 3) / 3, 2);

		if(countSidePlatform == 1) {
			if(UnityEngine.Random.Range(0, 2) == 0) {
				float height = UnityEngine.Random.Range(0.0f, 2f);

				// For width 10, pos is 2, 4, 6 or 8. A short platform adds slots at pos ± 1, a
				// long one at pos − 2, pos and pos + 2.
				float pos = UnityEngine.Random.Range(1, width / 2) * 2;
				CreateObject(onewayPlatform, origin + Vector3.up * height + Vector3.right * pos);
				listTemp.Add(new Vector3(pos - 1f, height, 0));
				listTemp.Add(new Vector3(pos + 1f, height, 0));
			} else {
				float height = UnityEngine.Random.Range(0.0f, 2f);
				float pos = UnityEngine.Random.Range(1, width / 2) * 2;
				CreateObject(onewayPlatform2, origin + Vector3.up * height + Vector3.right * pos);
				listTemp.Add(new Vector3(pos - 2f, height, 0));
				listTemp.Add(new Vector3(pos, height, 0));
				listTemp.Add(new Vector3(pos + 2f, height, 0));
			}
		} else if(countSidePlatform == 2) {
			if(UnityEngine.Random.Range(0, 2) == 0) {
				float height = UnityEngine.Random.Range(0.0f, 2f);
				// Two platforms are split into halves. For width 16 the left one sits at x 2 or 4
				// and the right one (below) at x 10 to 14.
				float pos = UnityEngine.Random.Range(1, width / 2 / 2 - 1) * 2;
				CreateObject(onewayPlatform, origin + Vector3.up * height + Vector3.right * pos);
				listTemp.Add(new Vector3(pos - 1f, height, 0));
				listTemp.Add(new Vector3(pos + 1f, height, 0));
			} else {
				float height = UnityEngine.Random.Range(0.0f, 2f);
				float pos = UnityEngine.Random.Range(1, width / 2 / 2 - 1) * 2;
				CreateObject(onewayPlatform2, origin + Vector3.up * height + Vector3.right * pos);
				listTemp.Add(new Vector3(pos - 2f, height, 0));
				listTemp.Add(new Vector3(pos, height, 0));
				listTemp.Add(new Vector3(pos + 2f, height, 0));
			}
			if(UnityEngine.Random.Range(0, 2) == 0) {
				float height = UnityEngine.Random.Range(0.0f, 2f);
				float pos = UnityEngine.Random.Range(width / 2 / 2 + 1, width / 2) * 2;
				CreateObject(onewayPlatform, origin + Vector3.up * height + Vector3.right * pos);
				listTemp.Add(new Vector3(pos - 1f, height, 0));
				listTemp.Add(new Vector3(pos + 1f, height, 0));
			} else {
				float height = UnityEngine.Random.Range(0.0f, 2f);
				float pos = UnityEngine.Random.Range(width / 2 / 2 + 1, width / 2) * 2;
				CreateObject(onewayPlatform2, origin + Vector3.up * height + Vector3.right * pos);
				listTemp.Add(new Vector3(pos - 2f, height, 0));
				listTemp.Add(new Vector3(pos, height, 0));
				listTemp.Add(new Vector3(pos + 2f, height, 0));
			}
		}

		// Level 1 allows the first 5 enemy prefabs, and each level adds one, up to the whole
		// array.
		int maxTypeEnemy = Mathf.Min(level + 4, enemy.Length);
		List<int> enemyIndex = new List<int>();
		for(int i = 0; i < maxTypeEnemy; i++) {
			enemyIndex.Add(i);
		}

		for(; count > 0; count--) {
			int pos = UnityEngine.Random.Range(0, listTemp.Count);
			int enemyIndexPos = enemyIndex[UnityEngine.Random.Range(0, enemyIndex.Count)];
			// Removing each drawn type makes every enemy in a wave a different type.
			enemyIndex.Remove(enemyIndexPos);
			// Type 8 floats at height 2.5 anywhere along the wave and takes up no slot.
			if(enemyIndexPos == 8) {
				CreateObject(enemy[enemyIndexPos], origin + Vector3.up * 2.5f+ Vector3.right * UnityEngine.Random.Range(0, width));
			} else if(enemyIndexPos == 7 || enemyIndexPos == 6) {
				// Types 6 and 7 are re-rolled until they land on a ground slot (y = -2.5).
				while(listTemp[pos].y != -2.5f) {
					pos = UnityEngine.Random.Range(0, listTemp.Count);
				}
				CreateObject(enemy[enemyIndexPos], origin + listTemp[pos]);
				listTemp.RemoveAt(pos);
			} else {
				CreateObject(enemy[enemyIndexPos], origin + listTemp[pos]);
				listTemp.RemoveAt(pos);
			}
		}
		//Unlock gun
		if(UnityEngine.Random.Range(0, 3) == 0) {
			// Reached one wave in three. Value 2 has no case and drops a coin like the default.
			int random = UnityEngine.Random.Range(0, 12);
			switch(random) {
				case 0:
					// A gun appears only if the player has unlocked it and its cooldown has run
					// out.
					if(Player.gun1.unlock && countDownGun1 <= 0)
						CreateObject(gun1, origin);
					break;
				case 1:
					if(Player.gun2.unlock && countDownGun2 <= 0)
						CreateObject(gun2, origin);
					break;
				case 3:
					if(Player.gun3.unlock && countDownGun3 <= 0)
						CreateObject(gun3, origin);
					break;
				case 4:
					CreateObject(itemHealth, origin);
					break;
				case 5:
					// Vehicle and power items need hero level 5, 10 or 15. They need no other
					// boost active (the copter only needs no boss fight) and never appear during a
					// boss fight.
					if(Player.hero.lv >= 5 && checkBoost()&& !isboss)
						CreateObject(itemMotor, origin);
					break;
				case 6:
					if(Player.hero.lv >= 10 && checkBoost()&& !isboss)
						CreateObject(itemTank, origin);
					break;
				case 7:
					if(Player.hero.lv >= 15 && !isboss)
						CreateObject(itemCoper, origin);
					else
						CreateObject(itemCoin, origin);
					break;
				case 8:
					// No new combo while one runs; a coin drops instead.
					if(timeCombo<=0)
					CreateObject(itemCombo, origin);
					else
						CreateObject(itemCoin, origin);
					break;
				case 9:
					if(checkBoost()&& !isboss)
						CreateObject(itemPower, origin);
					break;
				case 10:
				case 11:
					// Character items drop only until the challenge is complete.
					if(!challenge.CheckComplete())
						CreateObject(itemCharacters, origin);
					else
						CreateObject(itemCoin, origin);
					break;
				default:
					CreateObject(itemCoin, origin);
					break;
			}
		}

		// Scans right to left for three leftover slots at one height spaced 2 apart, such as x 4,
		// 6 and 8. The count check stops the scan when fewer than three slots remain.
		for(int i = listTemp.Count - 2; i >= 1 && listTemp.Count >= 3; i--) {

			if(listTemp[i].y == listTemp[i + 1].y) {
				if(listTemp[i].y == listTemp[i - 1].y) {
					if(listTemp[i].x == listTemp[i - 1].x + 2) {
						if(listTemp[i].x == listTemp[i + 1].x - 2) {
							// Values 3 to 9 of 0..9, so a coin group appears 70% of the time.
							if(UnityEngine.Random.Range(0, 10) > 2) {

								GameObject coin = GetPoolObject(coins[UnityEngine.Random.Range(0, coins.Length)]);
								coin.transform.position = (listTemp[i] + origin);
								coin.SetActive(true);
								// Every child is switched back on, so a reused coin group shows in
								// full.
								for(int j = 0; j < coin.transform.childCount; j++) {
									coin.transform.GetChild(j).gameObject.SetActive(true);
								}
								// Removing from the highest index first keeps the lower indices
								// valid. i -= 2, plus the loop's own decrement, continues the scan
								// below the removed run.
								listTemp.RemoveAt(i + 1);
								listTemp.RemoveAt(i);
								listTemp.RemoveAt(i - 1);
								i-=2;
							}
						}
					}
				}
			}
		}

	}

	/// <summary>
	/// True when no power, tank or motor boost is active; the copter is not checked.
	/// </summary>
	bool checkBoost() {
		if(!Player.instance.isPower && !Player.instance.isTank && !Player.instance.isMotor)
			return true;
		return false;
	}

	/// <summary>
	/// Lowers every item cooldown by the real time just waited between waves.
	/// </summary>
	void UpdateCountDown(float deltaTime) {
		countDownGun1 -= deltaTime;
		countDownGun2 -= deltaTime;
		countDownGun3 -= deltaTime;
		countDownMotor -= deltaTime;
		countDownTank -= deltaTime;
		countDownCopter -= deltaTime;
		countDownPower -= deltaTime;
		countDownCombo -= deltaTime;
	}

	public static int attack = 0;
	float countDownGun1 = 0;
	float countDownGun2 = 0;
	float countDownGun3 = 0;
	float countDownMotor = 0;
	float countDownTank = 0;
	float countDownCopter = 0;
	float countDownPower = 0;
	float countDownCombo = 0;
	/// <summary>
	/// Seconds of combo left. Update counts it down, and a combo item sets it from the hero's combo
	/// duration.
	/// </summary>
	float timeCombo = 0;

	/// <summary>
	/// Example: base 80, MultiScore 2.4 (combo 2) and c = 3 gives 576, shown as "2x288". Each call
	/// also raises the revive price by 5.
	/// </summary>
	void AddScore(int baseScore, int c, Vector3 position) {
		ui.priceRevive+=5;
		float bonus = baseScore * MultiScore();
		if(c > 1) {
			bonus *= c;
		}

		GameObject textObj = CreateEff(effScore, position + Vector3.up);
		if(multiscore == 1)
			textObj.transform.GetChild(0).GetComponent<Text>().text = bonus.ToString("N0");
		else
			textObj.transform.GetChild(0).GetComponent<Text>().text = multiscore + "x" + (bonus / multiscore).ToString("N0");
		// Reparenting with worldPositionStays false keeps local values, so the world position is
		// set again afterwards.
		textObj.transform.SetParent(ui.transform, false);
		textObj.transform.position = position + Vector3.up;

		score += bonus;
	}

	/// <summary>
	/// Any combo during a tutorial sets tutorialAttackEnemy2 before the UI shows it.
	/// </summary>
	public void Combo(int n, Vector3 pos) {
		if(istutorial)
			tutorialAttackEnemy2 = true;
		ui.Combo(n, pos);
	}

	/// <summary>
	/// Routes a hit object by its name. Enemies get a death effect (variant p), a sound, mission
	/// credit and score multiplied by c. Items go to the player's CollectItem. Boss parts take
	/// damage.
	/// </summary>
	public void DestroyObject(GameObject obj, int p = 1, int c = 1) {
		countEnemyKill++;
		if(obj.name == "Enemy1") {
			CreateEff(effEnemy1[p], obj.transform.position + Vector3.up * 1);
			obj.SetActive(false);
			SoundManager.instance.PlayEnemyDie();

			MissionCTL.Current.AddValue(EMission.KILL_GANGSTER, 1 );
			AddScore(80, c, obj.transform.position);
			if(istutorial)
				tutorialAttackEnemy = true;
		} else if(obj.name == "Enemy3") {
			CreateEff(effEnemy3[p], obj.transform.position + Vector3.up * 1);
			obj.SetActive(false);
			SoundManager.instance.PlayEnemyDie();
			MissionCTL.Current.AddValue(EMission.KILL_GANGSTER, 1 );
			AddScore(120, c, obj.transform.position);
		} else if(obj.name == "Enemy2") {
			CreateEff(effEnemy2[p], obj.transform.position + Vector3.up * 1);
			obj.SetActive(false);
			SoundManager.instance.PlayEnemyDie();
			MissionCTL.Current.AddValue(EMission.KILL_GANGSTER, 1 );
			AddScore(80, c, obj.transform.position);
		} else if(obj.name == "Enemy4") {
			CreateEff(effEnemy4[p], obj.transform.position + Vector3.up * 1);
			obj.SetActive(false);
			SoundManager.instance.PlayEnemyDie();
			MissionCTL.Current.AddValue(EMission.KILL_GANGSTER, 1 );
			AddScore(100, c, obj.transform.position);
		} else if(obj.name == "EnemyMoto") {
			CreateEff(effEnemyMoto[p], obj.transform.position + Vector3.up * 1);
			obj.SetActive(false);
			SoundManager.instance.enemymotoDie.PlayClip();
			MissionCTL.Current.AddValue(EMission.KILL_MOTOR, 1);
			AddScore(120, c, obj.transform.position);
		} else if(obj.name.Contains("Rocket")) {
			CreateEff(effRocket, obj.transform.position + Vector3.up * 1);
			obj.SetActive(false);
			SoundManager.instance.rocket.PlayClip();
			AddScore(150, c, obj.transform.position);
		} else if(obj.name == "Gas") {
			CreateEff(effGas, obj.transform.position + Vector3.up * 1);
			obj.SetActive(false);
			SoundManager.instance.gas.PlayClip();
			AddScore(80, c, obj.transform.position);
		} else if(obj.name == "enemy6") {
			CreateEff(effEnemy6[p], obj.transform.position + Vector3.up * 1);
			obj.SetActive(false);
			SoundManager.instance.enemy6Die.PlayClip();
			MissionCTL.Current.AddValue(EMission.KILL_GANGSTER, 1 );
			AddScore(150, c, obj.transform.position);
		} else if(obj.name == "CH1") {
			CreateEff(effChain, obj.transform.position + Vector3.up * 1);
			obj.SetActive(false);
			SoundManager.instance.ch.PlayClip();
			AddScore(150, c, obj.transform.position);
		} else if(obj.name == "Enemy5") {
			CreateEff(effHeli, obj.transform.position + Vector3.up * 1);
			obj.SetActive(false);
			SoundManager.instance.gas.PlayClip();
			AddScore(200, c, obj.transform.position);
		} else if(obj.name == "Coin") {
			// A collected coin item bursts into 10 pooled coin objects just above it.
			for(int i = 0; i < 10; i++) {
				GameObject coin = GetPoolObject(coinObj);
				coin.transform.position = obj.transform.position + Vector3.up;
				coin.SetActive(true);
			}
			Player.instance.CollectItem(obj);
		} else if(obj.name == "health") {
			for(int i = 0; i < 10; i++) {
				CreateEff(effHealth, obj.transform.position + UnityEngine.Random.Range(-1f, 1f) * Vector3.right + UnityEngine.Random.Range(-2f, 2f) * Vector3.up);
			}
			if(istutorial)
				tutorialAttackItem = true;
			Player.instance.CollectItem(obj);
		} else if(obj.name == "tank") {
			Player.instance.CollectItem(obj);
		} else if(obj.name == "motor") {
			Player.instance.CollectItem(obj);
		} else if(obj.name == "coper") {
			Player.instance.CollectItem(obj);
		} else if(obj.name == "Gun1") {
			// Ten gun effects scatter around the pickup, each given the matching UI gun icon as
			// its target.
			for(int i = 0; i < 10; i++) {
				GameObject gun = CreateEff(effGun, obj.transform.position + UnityEngine.Random.Range(-1f, 1f) * Vector3.right + UnityEngine.Random.Range(-2f, 2f) * Vector3.up);
				gun.GetComponent<EffGun>().target = ui.gun1.transform;
			}
			Player.instance.CollectItem(obj);
		} else if(obj.name == "Gun2") {
			for(int i = 0; i < 10; i++) {
				GameObject gun = CreateEff(effGun, obj.transform.position + UnityEngine.Random.Range(-1f, 1f) * Vector3.right + UnityEngine.Random.Range(-2f, 2f) * Vector3.up);
				gun.GetComponent<EffGun>().target = ui.gun2.transform;
			}
			Player.instance.CollectItem(obj);
		} else if(obj.name == "Gun3") {
			for(int i = 0; i < 10; i++) {
				GameObject gun = CreateEff(effGun, obj.transform.position + UnityEngine.Random.Range(-1f, 1f) * Vector3.right + UnityEngine.Random.Range(-2f, 2f) * Vector3.up);
				gun.GetComponent<EffGun>().target = ui.gun3.transform;
			}
			Player.instance.CollectItem(obj);
		} else if(obj.name == "characters") {
			CreateText(challenge.GetCharacters().ToString(), obj.transform.position);
			Player.instance.CollectItem(obj);
		} else if(obj.name == "combo") {
			// Random.Range on ints excludes 6, so the multiplier is 2 to 5.
			int random = UnityEngine.Random.Range(2, 6);
			multiscore = random;
			timeCombo = Player.hero.GetValueCombo();
			combo.SetActive(true);
			MissionCTL.Current.AddValue(EMission.USING_COMBO, 1 );
			CreateText("COMBO X" + random, obj.transform.position);
			Player.instance.CollectItem(obj);
		} else if(obj.name == "power") {
			CreateText("POWER", obj.transform.position);
			Player.instance.CollectItem(obj);
		} else if(obj.name.Contains("effboss4")) {

		} else if(obj.name.Contains("boss")) {
			obj.GetComponent<Boss>().TakeDame();
		} else if(obj.name.Contains("BulletBoss3-1")) {

			obj.GetComponent<BulletBoss3>().TakeDame();
		} else if(obj.name.Contains("BulletBoss3-2")) {

			obj.GetComponent<BulletBoss3>().TakeDame();
		} else if(obj.name.Contains("Bom4")) {

			// Bom4 objects are destroyed instead of being hidden for reuse.
			Destroy(obj.gameObject);
		}

	}

	/// <summary>
	/// Reuses the effMotor effect as floating text over the UI, set after reparenting for the same
	/// reason as in AddScore.
	/// </summary>
	public void CreateText(string s, Vector3 position) {
		GameObject eff = CreateEff(effMotor, position);
		eff.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = s;
		eff.transform.SetParent(ui.transform, false);
		eff.transform.position = position;
	}

	/// <summary>
	/// Picks new characters, posts the challenge text to the message object, and on completion
	/// marks the game-over screen and credits the mission.
	/// </summary>
	public void ColectCharacters() {
		challenge.NewCharacters();
		message.SendMessage("AddMessage", challenge.ChallengesToString());
		if(challenge.CheckComplete()) {
			gameover.completeChallenges = true;
			MissionCTL.Current.AddValue(EMission.CHALLENGES, 1 );
		}
	}

	//spawn boss
	public GameObject[] boss;
	/// <summary>
	/// Handed to the current boss at the start of each fight.
	/// </summary>
	public GameObject healthBar;
	/// <summary>
	/// True from the boss spawn until the next stage begins. It blocks vehicle and power drops and
	/// tells ReSume to show the boss again.
	/// </summary>
	bool isboss = false;
}
