using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class WindowTests : PlayTest {
	[Fact]
	public void PauseHidesTheBoardAndStopsTheTimer() {
		Start();
		Play(1);
		Match first = Shown()[0];
		string fruit = Cell(int.Parse(first.Groups[1].Value), int.Parse(first.Groups[2].Value));
		GameScene.Tap("PausedButtom");
		Assert.Contains("\"LEVEL 1 PAUSED\"", GameScene.Show("PausedWin"));
		Assert.Empty(Shown());
		int time = Number("TimeNum");
		GameScene.Wait(5);
		Assert.Equal(time, Number("TimeNum"));
		Assert.False(GameScene.Tap(fruit));
		GameScene.Tap("ResumeButton");
		Assert.DoesNotContain("PausedWin", GameScene.Show());
		Assert.Equal(20, Board().GetLeftsTile());
		GameScene.Wait(1);
		Assert.Equal(time - 1, Number("TimeNum"));
		Assert.True(GameScene.Tap(fruit));
		GameScene.Tap("PausedButtom");
		GameScene.Tap("MenuButton");
		GameScene.Wait(1);
		Assert.Contains("\"START\"", GameScene.Show("MenuPage"));
	}

	[Fact]
	public void AReplayThatBeatsTheBestShowsTheNewRecordOnce() {
		Start();
		Play(1);
		while (TapPair()) GameScene.Wait(1.1f);
		int best = Number("BestNum");
		GameScene.Wait(2);
		GameScene.Tap("OkButton");
		GameScene.Wait(1);
		Level(1);
		while (!GameScene.Show().Contains("newRecordWin")) Assert.True(TapPair());
		Assert.True(Number("MainPage/ScoreNum") <= best);
		Assert.Contains("\"NEW  RECORD\"", GameScene.Show("newRecordWin"));
		GameScene.Wait(2.5f);
		Assert.DoesNotContain("newRecordWin", GameScene.Show());
		while (TapPair()) { }
		Assert.True(Number("BestNum") > best);
		Assert.Equal(1, Count("sound: newhighsClip"));
	}

	[Fact]
	public void TheShopGivesGemsForAnAppTriedFifteenSeconds() {
		Start();
		GameScene.Send("AndroidManager", "BackUmengData", "1");
		Play(1);
		while (GameConfig.GEMNUM > 0) {
			GameScene.Tap("SearchButtom");
			GameScene.Tap(Selected()[0]);
			GameScene.Tap(Selected()[0]);
		}
		GameScene.Tap("SearchButtom");
		Assert.Contains("\"FREE GEMS\"", GameScene.Show("Shop"));
		Assert.Empty(Shown());
		int time = Number("TimeNum");
		GameScene.Wait(2);
		Assert.Equal(time, Number("TimeNum"));
		GameScene.Tap("CloseButton");
		Assert.DoesNotContain("Shop(Clone)", GameScene.Show());
		Assert.NotEmpty(Shown());
		Assert.False(Logged("MoreGame"));
		GameScene.Tap("ShopButtom");
		GameScene.Tap("AppButton");
		Assert.True(Logged("android: onEvent \"MoreGame\" \"\""));
		GameScene.Pause();
		GameConfig.opentime -= 16;
		GameScene.Resume();
		Assert.Equal(GameConfig.earnGems, GameConfig.GEMNUM);
		Assert.Equal(GameConfig.earnGems, PlayerPrefs.GetInt("GemNum"));
		GameScene.Wait(1);
		Assert.Equal(GameConfig.earnGems, Number("Gem_num"));
		Assert.DoesNotContain("ShopButtom", GameScene.Show());
	}

	// "No need to Reorder" with 8 fruits left
	static void Tip() {
		for (int i = 0; i < 6; i++) TapPair();
		GameScene.Tap("FrushButtom");
	}

	[Fact]
	public void TipsCloseByThemselvesAndOneShowsAtATime() {
		Start();
		Play(1);
		Tip();
		for (int i = 0; i < 2; i++) {
			GameScene.Tap("FrushButtom");
			Assert.Single(Regex.Matches(GameScene.Show(), "TextTip"));
			Assert.True(WindowsBase.Contain(WindowsBase.TipWindowId));
			GameScene.Wait(2);
			Assert.DoesNotContain("TextTip", GameScene.Show());
			Assert.False(WindowsBase.Contain(WindowsBase.TipWindowId));
			GameScene.Tap("FrushButtom");
		}
		GameScene.Tap("PausedButtom");
		GameScene.Tap("MenuButton");
		GameScene.Wait(1);
		Play(1);
		Tip();
		Assert.Contains("TextTip", GameScene.Show());
	}
}
