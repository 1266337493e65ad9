using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest {
	void Send(string method, string arg) {
		GameScene.Send("AndroidManager", method, arg);
	}

	void ToLevelMap() {
		GameScene.Tap("PlayButton");
		GameScene.Wait(0.5f);
	}

	[Fact]
	public void ABetterTotalIsSubmittedOnce() {
		Start();
		ToLevelMap();
		// Only the first, better total is sent. The Android class prints the NUL after the method
		// name as \0, which the escaped "\\0" matches.
		GameData.SaveLeveStarAndScore(1, 3, 500);
		GameData.SaveLeveStarAndScore(1, 2, 400);
		Assert.Equal(1, Count("SubmitScoreAuto"));
		Assert.True(Logged("android: onEvent \"SubmitScoreAuto\\0\" \"500\""));
	}

	[Fact]
	public void LeaderboardScoresRaiseTheSubmittedRecordAndTheBestSeparately() {
		Start();
		GameData.HIGHSCORE[0] = 900;
		GameData.SubmitHighScore[0] = 600;
		GameConfig.GEMCHANGE = false;
		// Non-numeric and negative values must change nothing.
		Send("LeaderBoardScoreCallback", "abc");
		Send("LeaderBoardScoreCallback", "-5");
		Assert.Equal(600, GameData.SubmitHighScore[0]);
		Assert.False(PlayerPrefs.HasKey("HIGHSCORES_0"));
		// 800 raises only the submitted record. 900 is still written to HIGHSCORES_0, but
		// GEMCHANGE stays false until 1000 beats the best.
		Send("LeaderBoardScoreCallback", "800");
		Assert.Equal(800, GameData.SubmitHighScore[0]);
		Assert.Equal(900, GameData.HIGHSCORE[0]);
		Assert.False(GameConfig.GEMCHANGE);
		Assert.Equal(900, PlayerPrefs.GetInt("HIGHSCORES_0"));
		Send("LeaderBoardScoreCallback", "1000");
		Assert.Equal(1000, GameData.SubmitHighScore[0]);
		Assert.Equal(1000, PlayerPrefs.GetInt("HIGHSCORES_0"));
		Assert.True(GameConfig.GEMCHANGE);
		Assert.False(Logged("SubmitScoreAuto"));
	}

	[Fact]
	public void AndroidMessagesShowInTheGame() {
		using (GameServerHost.Server s = GameServerHost.Start(0, Path.Combine(AppContext.BaseDirectory, "config.json"))) {
			Environment.SetEnvironmentVariable("UNITY_STANDIN_PROXY", "http://127.0.0.1:" + s.Port);
			Start();
			Start();
			GameScene.Wait(1);
			// Net state 0 must hide the promoted icon on help; net state 1 must bring it back on
			// the menu.
			Send("CallBackNetState", "0");
			GameScene.Tap("HelpButton");
			GameScene.Wait(0.5f);
			Assert.DoesNotContain("FlowAdsObject", GameScene.Show());
			Send("CallBackNetState", "1");
			GameScene.Tap("Menu");
			GameScene.Wait(0.5f);
			Assert.Contains("FlowAdsObject", GameScene.Show());
		}
		// Later star and score callbacks carrying less must not lower earlier data. The map keeps
		// stars 3, 2 and 1 and the total 600 (100+200+300).
		Send("BackUmengData", "1");
		Send("LoadScoreDataCallBack", "100|200|300|0|0|0");
		Send("LoadStarDataCallBack", "3|2|1|0|0|0");
		Send("LoadStarDataCallBack", "1|0|0|0|0|0");
		Send("LoadScoreDataCallBack", "50|0|0|0|0|0");
		ToLevelMap();
		string map = GameScene.Show();
		Assert.Contains("ShopButtom", map);
		Assert.Contains("level 1 open, stars 3", map);
		Assert.Contains("level 2 open, stars 2", map);
		Assert.Contains("level 3 open, stars 1", map);
		Assert.Contains("level 4 open", map);
		Assert.Contains("level 5 locked", map);
		Assert.Contains("number 600", GameScene.Show("levelHighScore"));

		// A different package name, together with logTime 9, must make the next start show the
		// lock view.
		Send("LoadVerifyInfo", "com.other.game");
		PlayerPrefs.SetInt("logTime", 9);
		Start();
		Assert.Contains("LockGameView", GameScene.Show());

		GameData.IsDebug = true;
		// The wait lets the new object's start-up run before Lines is cleared. In debug the three
		// calls must log nothing.
		AndroidInterface debug = new GameObject("DebugBuild").AddComponent<AndroidInterface>();
		GameScene.Wait(0.1f);
		Lines.Clear();
		debug.TostMessage("hi");
		debug.ShowTwitter();
		debug.ShowShare();
		Assert.Empty(Lines);
	}

	[Fact]
	public void AHostFromUmengAndTheEmailsGoWithTheNextRequest() {
		Start();
		// The host from BackUmengData and the first, non-empty email must go into the next
		// request. The server accepts any host named in the URL, so the request to other.example
		// on port 7538 still reaches it.
		Send("BackUmengData", "http://other.example/");
		Send("BackUserNameData", "a@b.c");
		Send("BackUserNameData", "");
		using (GameServerHost.Server s = GameServerHost.Start(0, Path.Combine(AppContext.BaseDirectory, "config.json"))) {
			Environment.SetEnvironmentVariable("UNITY_STANDIN_PROXY", "http://127.0.0.1:" + s.Port);
			Start();
			GameScene.Wait(1);
			string request = Assert.Single(s.Requests);
			Assert.StartsWith("POST http://other.example:7538/ updatedata", request);
			Assert.Contains("Emails=a%40b.c", request);
		}
	}

	[Fact]
	public void IphoneInterfaceAndGameCenterReportShowAndLoadScores() {
		GameControl control = Start();
		IphoneInterface ios = (IphoneInterface)UnityEngine.Object.Instantiate(control.IphoneInterface_link);
		GameData.IsDebug = true;
		// init must sign in to Game Center; it runs with IsDebug on, which is then turned off for
		// the rest of the test.
		ios.init();
		GameData.IsDebug = false;
		GameScene.Wait(0.1f);
		Assert.True(Logged("gamecenter: Authenticate"));
		ios.ShowLeaderBoard();
		Assert.True(Logged("gamecenter: ShowLeaderboardUI"));

		GameData.HIGHSCORE[0] = 900;
		ios.SubmitScoreAuto(0);
		ios.SubmitScoreAuto(0);
		// The board name is empty, so the log shows two spaces. A repeated submit of the same 900
		// must report only once.
		Assert.Equal(1, Count("gamecenter: ReportScore  900"));

		// The signed-in user's best on board "" becomes 1500. Loading the GameCenter object must
		// raise both the submitted record and the best to 1500.
		Social.ReportScore(1500, "", null);
		UnityEngine.Object.Instantiate(ios.GameCenter_link);
		GameScene.Wait(0.1f);
		Assert.Equal(1500, GameData.SubmitHighScore[0]);
		Assert.Equal(1500, GameData.HIGHSCORE[0]);
	}
}
