/*
 * Signs the local user in on Start. On success it loads that user's scores from one leaderboard
 * per id in GameData.leaderboardID, tagging each board with its list index. SubmitScore reports to
 * the id at the given index of that same list.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenter : MonoBehaviour {
	void Start() {
		Social.localUser.Authenticate(AuthenticateHandle);
	}
	
	void AuthenticateHandle(bool success) {
		if (success) {
			for (int i = 0; i < GameData.leaderboardID.Count; i++) {
				FISHILeaderboard board = new FISHILeaderboard(Social.CreateLeaderboard());
				board.Index = i;
				board.SetId((string)GameData.leaderboardID[i]);
				board.SetUserFilter(new string[] { Social.localUser.id });
				board.LoadScores();
			}
		}
	}
	
	public void SubmitScore(int score, int index) {
		Social.ReportScore(score, (string)GameData.leaderboardID[index], ReportScoreHandle);
	}
	
	void ReportScoreHandle(bool success) {
		print("ReportScore " + success);
	}
	
	public void ShowLeaderboard() {
		Social.ShowLeaderboardUI();
	}
}
