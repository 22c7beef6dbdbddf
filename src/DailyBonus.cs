using UnityEngine;

/// <summary>
/// Daily gift panel that MainMenu opens. Claiming pays the coins of the day counted by "dailyday"
/// (the last entry after that) and saves the time in "getDay" for the next 24 hour check.
/// </summary>
public class DailyBonus : MonoBehaviour {
	public int[] coins;
	public MainMenu menu;

	public void Claim() {
		int value = coins[Mathf.Min(PlayerPrefs.GetInt("dailyday"), coins.Length - 1)];
		Data.AddValue("coin", value);
		menu.CoinEff(value, new Vector3(0, 0, 0));
		PlayerPrefs.SetString("getDay", System.DateTime.Now.ToString("o"));
		Data.AddValue("dailyday", 1);
		SoundManager.instance.button.PlayClip();
		gameObject.SetActive(false);
	}
}
