using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game over panel. Opening it settles the run once: coins, high score, hero experience and the PLAY
/// mission. Its button back to the menu calls UIControler.Exit.
/// </summary>
public class GameOver : MonoBehaviour {
	public bool completeChallenges = false;
	public Text txtScore;
	public Text txtCoin;
	public Text txtHighScore;
	bool settled = false;

	void OnEnable() {
		if(settled)
			return;
		settled = true;
		GameController controler = GameController.instance;
		// Example: 50 coins at hero level 10 give 50 x 1.1 = 55, plus 1000 for a finished word.
		int coin = (int)(controler.coin * (1 + Player.hero.GetBonusCoin())) + (completeChallenges ? 1000 : 0);
		Data.AddValue("coin", coin);
		int score = (int)controler.score;
		if(score > Data.GetValue("highscore")) {
			Data.SetValue("highscore", score);
			SoundManager.instance.hightScore.PlayClip();
		}
		Player.hero.AddScore(score);
		MissionCTL.Current.AddValue(EMission.PLAY, 1);
		MissionCTL.Current.SaveMission();
		txtScore.text = score.ToString("N0");
		txtCoin.text = "+" + coin.ToString("N0");
		txtHighScore.text = Data.GetValue("highscore").ToString("N0");
	}
}
