/*
 * Exercises the game's online paths against an in-process GameServerHost. Serve starts the server
 * on a free port with the config.json copied beside the tests and points every WWW request at it
 * through UNITY_STANDIN_PROXY. Launch starts the game and then runs one second of frames. Tests
 * that never call Serve run with the proxy variable cleared by GameTest, so each of their requests
 * fails at once. Each using block stops the listener when the test ends.
 */
using System;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

public class OnlineTests : GameTest {
	GameServerHost.Server Serve() {
		// Port 0 lets the listener take any free port; s.Port is the port it actually bound, read
		// back from its endpoint.
		GameServerHost.Server s = GameServerHost.Start(0, Path.Combine(AppContext.BaseDirectory, "config.json"));
		Environment.SetEnvironmentVariable("UNITY_STANDIN_PROXY", "http://127.0.0.1:" + s.Port);
		return s;
	}

	// a launch that lets the server's answers in
	void Launch() {
		Start();
		// WWW answers arrive on a background task, and a coroutine sees them only on a later
		// frame, so the game must run frames after Start before the server's replies count.
		GameScene.Wait(1);
	}

	[Fact]
	public void OnlineConfigIsSavedAndShowsFeedbackAndFacebookOnTheNextStart() {
		using (Serve()) {
			// After two launches there is still no feedback button; it and the saved PlayerPrefs
			// must appear only after the third start.
			Launch();
			Launch();
			Assert.DoesNotContain("FeedBackBtn", GameScene.Show());
			Launch();
			string menu = GameScene.Show();
			Assert.Contains("FeedBackBtn", menu);
			Assert.Contains("FaceBookBtn", menu);
			// These expected values come from the config.json "branddata" object, which the server
			// returns unchanged.
			Assert.Equal("tui_icon", PlayerPrefs.GetString("tujian_icon"));
			Assert.Equal("com.example.recommended", PlayerPrefs.GetString("tujian_appId"));
			Assert.Equal("flow_icon", PlayerPrefs.GetString("flowtujian_icon"));
			Assert.Equal("com.example.promoted", PlayerPrefs.GetString("flowtui_appleId"));
		}
	}

	[Fact]
	public void ServerDownTheGameGoesOnThenActivationGemsAreAddedOnce() {
		// No server here, so the game's requests fail and NetAvailable must stay 0 while the menu
		// still loads.
		Launch();
		Assert.Equal(0, GameData.NetAvailable);
		Assert.Contains("PlayButton", GameScene.Show());
		int gems = GameConfig.GEMNUM;
		using (GameServerHost.Server s = Serve()) {
			Launch();
			Assert.Equal(1, GameData.NetAvailable);
			// An unknown phone gets a type 1 answer carrying the activation gems; the test expects
			// exactly 10 more.
			Assert.Equal(gems + 10, GameConfig.GEMNUM);
			// A second launch must neither add gems again nor post updatedata again, so the server
			// records one request in total.
			Launch();
			Assert.Equal(gems + 10, GameConfig.GEMNUM);
			Assert.Single(s.Requests.FindAll(r => r.Contains("updatedata")));
		}
	}

	[Fact]
	public void AKnownPhoneGetsItsProgressBackAndEveryFifthSavePostsIt() {
		using (GameServerHost.Server s = Serve()) {
			// The test seeds progress under the phone id the game is expected to send. Its stars
			// "3|2|1|0|0|0" should give levels 1 to 3 their stars, open level 4 and keep level 5
			// locked.
			s.Phones["standin-device"] = new GameServerHost.Progress { Gems = 0, score = "900",
				LevelScoreString = "300|300|300|0|0|0", LevelStarString = "3|2|1|0|0|0" };
			Launch();
			GameScene.Tap("PlayButton");
			GameScene.Wait(0.5f);
			string map = GameScene.Show();
			Assert.Contains("number 900", GameScene.Show("levelHighScore"));
			Assert.Contains("level 3 open, stars 1", map);
			Assert.Contains("level 4 open, stars 0", map);
			Assert.Contains("level 5 locked", map);

			// Four saves, for levels 4 to 7, must not post yet, so the server still holds the
			// seeded stars.
			for (int lev = 4; lev <= 7; lev++) GameData.SaveLeveStarAndScore(lev, 3, 100);
			GameScene.Wait(0.5f);
			Assert.Equal("3|2|1|0|0|0", s.Phones["standin-device"].LevelStarString);
			// The fifth save posts. Scores then read 300 three times, 100 for levels 4 to 8, then
			// 0.
			GameData.SaveLeveStarAndScore(8, 2, 100);
			GameScene.Wait(0.5f);
			Assert.StartsWith("300|300|300|100|100|100|100|100|0|", s.Phones["standin-device"].LevelScoreString);

			// Deleting the prefs empties local progress, so the relaunch must restore it from the
			// server's type 2 answer. 1400 is 900 plus five levels of 100.
			File.Delete(PrefsPath);
			Launch();
			GameScene.Tap("PlayButton");
			GameScene.Wait(0.5f);
			Assert.Contains("number 1400", GameScene.Show("levelHighScore"));
			Assert.Contains("level 9 open", GameScene.Show());
			Assert.Contains("level 8 open, stars 2", GameScene.Show());
		}
	}

	[Fact]
	public void PromotedIconPulsesOnMenuAndHelpUntilTapped() {
		using (GameServerHost.Server s = Serve()) {
			Launch();
			Launch();
			GameScene.Tap("HelpButton");
			GameScene.Wait(0.5f);
			// Show lists the promoted icon with the position (70,60) on the help page.
			Assert.Contains("FlowAdsObject (70,60)", GameScene.Show());
			// The scale read 0.1 s apart must differ, so the icon is being animated.
			Vector3 scale = GameScene.Control.FlowAdsObject.transform.localScale;
			GameScene.Wait(0.1f);
			Assert.NotEqual(scale, GameScene.Control.FlowAdsObject.transform.localScale);
			GameScene.Tap("Play");
			GameScene.Wait(0.5f);
			Assert.DoesNotContain("FlowAdsObject", GameScene.Show());
			GameScene.Tap("MenuButton");
			GameScene.Wait(0.5f);
			Assert.Contains("FlowAdsObject", GameScene.Show());

			// Tapping the image must open the promoted app's store page, hide the icon and keep it
			// hidden after a relaunch. Its picture must be downloaded only once across both
			// launches.
			GameScene.Tap("FlowAdsObject/Image");
			Assert.True(Logged("android: onEvent \"OpenGooglePlay\" \"com.example.promoted\""));
			Assert.DoesNotContain("FlowAdsObject", GameScene.Show());
			Launch();
			GameScene.Tap("HelpButton");
			GameScene.Wait(0.5f);
			Assert.DoesNotContain("FlowAdsObject", GameScene.Show());
			Assert.Single(s.Requests.FindAll(r => r.Contains("flow_icon.png")));
		}
	}

	[Fact]
	public void RecommendedAppPopsUpOnALaterMenuVisitAndViewOpensIt() {
		using (GameServerHost.Server s = Serve()) {
			Launch();
			Launch();
			string menu = GameScene.Show();
			// The recommended-app popup is not expected on the first menu visit, so the test goes
			// to help and back up to six times and stops once a popup shows.
			for (int i = 0; i < 6 && !menu.Contains("Popup"); i++) {
				GameScene.Tap("HelpButton");
				GameScene.Wait(0.5f);
				GameScene.Tap("Menu");
				GameScene.Wait(0.5f);
				menu = GameScene.Show();
			}
			Assert.Contains("AppTitle", menu);
			Assert.Single(s.Requests.FindAll(r => r.Contains("tui_icon.png")));
			// View must open the store for the recommended id, close the popup and mark
			// "<appId>_tui" as 1.
			GameScene.Tap("view/ButtonBG");
			Assert.True(Logged("android: onEvent \"OpenGooglePlay\" \"com.example.recommended\""));
			Assert.DoesNotContain("Popup", GameScene.Show());
			Assert.Equal(1, PlayerPrefs.GetInt("com.example.recommended_tui"));
		}
	}

	[Fact]
	public void PopupsKeepToTheirRateTimeNetAndPlatformGates() {
		// No server here. The test sets the popup inputs directly and lists the icon as already
		// downloaded, so no download is needed.
		Start();
		MenuPage page = GameObject.Find("MenuPage(Clone)").GetComponent<MenuPage>();
		GameData.tujian_icon = "tui_icon";
		GameData.tujian_appId = "app.one";
		GameData.NetAvailable = 1;
		PageInterface.ExistImageArr.Add("tui_icon");
		// With false nothing shows; with true it shows. After closing, a second true call shows
		// nothing.
		page.showTuijianApp(false);
		Assert.DoesNotContain("Popup", GameScene.Show());
		page.showTuijianApp(true);
		Assert.Contains("AppTitle", GameScene.Show());
		GameScene.Tap("close/ButtonBG");
		Assert.DoesNotContain("Popup", GameScene.Show());
		Assert.False(Logged("OpenGooglePlay"));
		page.showTuijianApp(true);
		Assert.DoesNotContain("Popup", GameScene.Show());
		// Clearing LastPopTuiTimes leaves NetAvailable 0 as the only blocker.
		PlayerPrefs.SetInt("LastPopTuiTimes", 0);
		GameData.NetAvailable = 0;
		page.showTuijianApp(true);
		Assert.DoesNotContain("Popup", GameScene.Show());

		GameData.NetAvailable = 1;
		GameData.RateAppId = "000000001";
		// The rate popup stays hidden until Platform is set to IPHONE. After answering "nolike" it
		// never shows again, even with LastPopRateTimes cleared, and Rated is 1.
		page.ShowPopUpRate(true);
		Assert.DoesNotContain("Popup", GameScene.Show());
		GameData.Platform = GameConfig.IPHONE;
		page.ShowPopUpRate(true);
		Assert.Contains("RateTitle", GameScene.Show());
		GameScene.Tap("nolike/ButtonBG");
		Assert.Contains("ThanksMessage", GameScene.Show());
		GameScene.Tap("close/ButtonBG");
		PlayerPrefs.SetInt("LastPopRateTimes", 0);
		page.ShowPopUpRate(true);
		Assert.DoesNotContain("Popup", GameScene.Show());
		Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
	}

	/// <summary>
	/// This feeds SaveKeyValue one key with both the raw JSON text and its LitJson parse.
	/// </summary>
	void Save(string key, string json) {
		GameData.GameInterface.SaveKeyValue(key, json, JsonMapper.ToObject(json));
	}

	[Fact]
	public void SavedValuesOnlyMoveForwardAndANewAppClearsThePopState() {
		Start();
		// A lower config version arriving after version 5 must not overwrite it.
		Save("CongfigVersion", "{\"CongfigVersion\":5}");
		Save("CongfigVersion", "{\"CongfigVersion\":3}");
		Assert.Equal(5, PlayerPrefs.GetInt("web_config_version"));

		GameData.tujian_appId = "app.old";
		PlayerPrefs.SetInt("app.old_tui", 1);
		PlayerPrefs.SetInt("LastPopTuiTimes", 123);
		// A new recommended app id clears the old app's "_tui" flag and LastPopTuiTimes.
		Save("TuiAppId", "{\"TuiAppId\":\"app.new\"}");
		Assert.Equal(0, PlayerPrefs.GetInt("app.old_tui"));
		Assert.Equal(0, PlayerPrefs.GetInt("LastPopTuiTimes"));
		Assert.Equal("app.new", PlayerPrefs.GetString("tujian_appId"));

		GameData.HIGHSCORE[0] = 500;
		// A non-numeric score and a lower score must both leave the best of 500 unchanged.
		Save("score", "{\"score\":\"abc\"}");
		Save("score", "{\"score\":\"300\"}");
		Assert.Equal(500, GameData.HIGHSCORE[0]);

		// Four levels with stars unlock level 5. A server string with fewer stars must change
		// neither the unlock level nor the saved stars.
		GameData.LoadGameData(0, "star", "3|3|3|3|0|0");
		Save("LevelStarString", "{\"LevelStarString\":\"3|3|0|0|0|0\"}");
		Assert.Equal(5, LevelConfig.unlock_level);
		Assert.Equal("3|3|3|3|0|0", PlayerPrefs.GetString("levelStarString"));
	}
}
