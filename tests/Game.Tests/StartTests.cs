using System.Collections;
using UnityEngine;
using Xunit;

public class StartTests : GameTest {
	[Fact]
	public void FirstLaunchOfTheDayShowsTheMenuAndGivesSignInGemsOnce() {
		Start();
		string menu = GameScene.Show();
		Assert.Contains("PlayButton", menu);
		Assert.Contains("\"START\"", menu);
		Assert.Equal(GameConfig.SIGNINGEMNUM, GameConfig.GEMNUM);
		Assert.True(Logged("android: onEvent \"ShowWindows\" \"Sign In|"));
		Assert.Equal(GameConfig.GEMNUM, PlayerPrefs.GetInt("GemNum"));

		int gems = GameConfig.GEMNUM;
		PlayerPrefs.SetString("HintString", "1|2");
		Lines.Clear();
		Start();
		Assert.Equal(gems, GameConfig.GEMNUM);
		Assert.False(Logged("ShowWindows"));
		Assert.Equal(new ArrayList { 1, 2 }, GameData.HintArr);
		Assert.Contains("PlayButton", GameScene.Show());
	}

	[Fact]
	public void FifthLaunchWithTheUnconfirmedPackageShowsTheLockWindow() {
		for (int i = 0; i < 4; i++) Start();
		Assert.Contains("MenuPage", GameScene.Show());
		Lines.Clear();
		Start();
		Assert.True(Logged("android: onEvent \"VerifyPackageId\""));
		string lockView = GameScene.Show();
		Assert.Contains("LockGameView(Clone) (240,400) window", lockView);
		Assert.Contains("GOOPLE PLAY", lockView);
		Assert.DoesNotContain("MenuPage", lockView);
		GameScene.Wait(0.5f);
		Assert.True(GameScene.Tap("GooglePlayButton"));
		Assert.True(Logged("android: onEvent \"OpenGooglePlay\" \"" + GameData.packId + "\""));
		Start();
		Assert.Contains("LockGameView", GameScene.Show());
		Assert.False(PlayerPrefs.HasKey("VerifyGame"));
	}

	[Fact]
	public void PageChangesRequestAdsHideThemOnAShortScreenGameAndInterstitialOnLeavingIt() {
		EngineHost.PrefsFile = PrefsPath;
		Screen.SetResolution(480, 720, false);
		GameScene.Build();
		Assert.Equal(1, Count("android: onEvent \"ShowAds\""));
		GameScene.Tap("HelpButton");
		GameScene.Tap("Menu");
		GameScene.Tap("PlayButton");
		Assert.Equal(4, Count("android: onEvent \"ShowAds\""));
		Assert.False(Logged("Interstitial"));
		GameScene.Tap("Level1");
		Assert.Equal(1, Count("android: onEvent \"HideAds\""));
		GameScene.Tap("PausedButtom");
		GameScene.Wait(1);
		GameScene.Tap("MenuButton");
		Assert.Equal(1, Count("android: onEvent \"Interstitial\""));
		Assert.Equal(5, Count("android: onEvent \"ShowAds\""));
	}

	[Fact]
	public void SignInComesOnceADay() {
		int now = publicMethods.GetTimes();
		PlayerPrefs.SetInt("LastTimes", now - GameData.DayTimes + 600);
		GameData.CheckSignIn();
		Assert.True(GameData.LogSign);
		PlayerPrefs.SetInt("LastTimes", now - GameData.DayTimes);
		GameData.CheckSignIn();
		Assert.False(GameData.LogSign);
		Assert.True(PlayerPrefs.GetInt("LastTimes") >= now);
	}
}
