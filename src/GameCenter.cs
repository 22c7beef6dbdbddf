using UnityEngine;

public class GameCenter : MonoBehaviour {
	public string leaderBoardID = "highscore";

	/// <summary>
	/// Reports the saved high score, then opens the leaderboard.
	/// </summary>
	public void ShowLeaderBoard() {
		Social.ReportScore(Data.GetValue("highscore"), leaderBoardID, success => { });
		Social.ShowLeaderboardUI();
	}
}
