/*
 * Holds one character's upgrade levels and experience, saving each stat in PlayerPrefs under the
 * character name followed by the stat key. LoadCharacter reads them, each Upgrade method raises
 * and saves one stat, and AddScore converts experience into levels through the levelUp threshold
 * table.
 */
using UnityEngine;
public class Character {
	private string name;
	public int health;
	public int power;
	public int motor;
	public int combo;
	public int tank;
	public int copter;
	public int lv;
	public int exp;
	public int[] levelUp;

	public Character(string _name) {
		name = _name;
		// The threshold for leaving level lv is levelUp[lv - 1] = 5000 * (lv + 1): 10000 at level
		// 1 and 15000 at level 2. The last entry is raised to 999999999.
		levelUp = new int[100];
		for (int i = 0; i < 100; i++) {
			levelUp[i] = 5000 * (i + 2);
		}
		levelUp[99] = 999999999;
	}
	//Save
	int GetDataValue(string _key) {
		string key = name + _key;
		// Missing stats start at 1 and are written back, which keeps every lv - 1 and price index
		// at zero or above.
		if (!PlayerPrefs.HasKey(key)) {
			PlayerPrefs.SetInt(key, 1);
			return 1;
		}
		return  PlayerPrefs.GetInt(key);
	}
	void SetDataValue(string _key, int value) {
		string key = name + _key;
		PlayerPrefs.SetInt(key, value);
	}

	public void LoadCharacter() {
		health = GetDataValue("health");
		power = GetDataValue("power");
		motor=GetDataValue("motor");
		combo =GetDataValue("combo");
		tank = GetDataValue("tank");
		copter = GetDataValue("copter");
		lv = GetDataValue("lv");
		// exp uses the shared Data key, without the name prefix.
		exp = Data.GetValue("exp");
	}
	public float GetBonusScore() {
		return lv * 0.02f;
	}
	public float GetBonusCoin() {
		return lv * 0.01f;
	}
	public int GetValueHealth() {
		return 0 + health;
	}
	public int GetvaluePower() {
		return 4 + power;
	}
	public int GetValueMotor() {
		return 4 + motor;
	}
	public int GetValueCopter() {
		return 4 + copter;
	}
	public int GetValueTank() {
		return 6+ tank;
	}
	public int GetValueCombo() {
		return 6+ combo;
	}
    
	public void UpgradeHealth() {
        // Missions receive the level from before the increment.
        MissionCTL.Current.AddValue(EMission.UPGRADE_HEALTH, health);
        health++;
		SetDataValue("health", health);
	}
	public void UpgradePower() {
        MissionCTL.Current.AddValue(EMission.UPGRADE_SUPERPOWER, power);
        power++;
		SetDataValue("power", power);
	}
	public void UpgradeMotor() {
        MissionCTL.Current.AddValue(EMission.UPGRADE_MOTOR, motor);
        motor++;
		SetDataValue("motor", motor);
	}
	public void UpgradeTank() {
        MissionCTL.Current.AddValue(EMission.UPGRADE_TANK, tank);
        tank++;
		SetDataValue("tank", tank);
	}
	public void UpgradeCopter() {
        MissionCTL.Current.AddValue(EMission.UPGRADE_COPTER, copter);
        copter++;
		SetDataValue("copter", copter);
	}
	public void UpgradeCombo() {
		combo++;
		SetDataValue("combo", combo);
	}
	public void AddScore(int score) {
		exp += score;
		// Leftover experience carries over. From level 1 with 0 exp, AddScore(26000) leaves 16000
		// at level 2, then 1000 at level 3, since 1000 is below 20000.
		while (exp >= levelUp[lv - 1])
        {
			exp -= levelUp[lv - 1];
			lv++;
		}
		Data.SetValue("exp", exp);
		SetDataValue("lv", lv);
	}
}
