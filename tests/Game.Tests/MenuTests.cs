/*
 * Launches the game and taps through the menu and help pages. It checks the sound and music marks,
 * the mute states and the click sound in the log, the Android events the platform buttons send,
 * and the page each button leads to.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void SoundAndMusicSwitchesMarkAndMuteOnMenuAndHelp() {
		GameControl game = Start();
		// Tap returns false when the named button cannot be tapped; the click on SoundBtn is still
		// logged as ButtonClip.
		Assert.True(GameScene.Tap("SoundBtn"));
		Assert.True(Logged("sound: ButtonClip"));
		GameScene.Tap("MusicBtn");
		string menu = GameScene.Show("MenuPage");
		Assert.Contains("SoundX", menu);
		Assert.Contains("MusicX", menu);
		Assert.True(game.Sound.audio.mute);
		Assert.True(game.Music.audio.mute);
		Lines.Clear();
		GameScene.Tap("HelpButton");
		// With sound muted, the Help tap logs no sound.
		Assert.False(Logged("sound:"));
		Assert.Contains("MusicX", GameScene.Show("HelpPage"));
		GameScene.Tap("SoundBtn");
		GameScene.Tap("MusicBtn");
		Assert.False(game.Sound.audio.mute);
		Assert.False(game.Music.audio.mute);
		// Both switches were turned back on in Help, so the menu shows no marks and the click
		// sound returns.
		GameScene.Tap("Menu");
		menu = GameScene.Show("MenuPage");
		Assert.DoesNotContain("SoundX", menu);
		Assert.DoesNotContain("MusicX", menu);
		Assert.True(Logged("sound: ButtonClip"));
	}

	[Fact]
	public void PlatformButtonsSendTheirEventsFeedbackAndFacebookOnlyWithInAdShow() {
		Start();
		GameScene.Tap("MoreButton");
		GameScene.Tap("RankButton");
		Assert.True(Logged("android: onEvent \"MoreGame\" \"\""));
		Assert.True(Logged("android: onEvent \"ShowLeaderBoard\" \"\""));
		// Without the InAdShow preference these two buttons cannot be tapped.
		Assert.False(GameScene.Tap("FeedBackBtn"));
		Assert.False(GameScene.Tap("FaceBookBtn"));
		// The flag is set before relaunching so that the rebuilt menu sees it.
		PlayerPrefs.SetInt("InAdShow", 1);
		Start();
		GameScene.Tap("FeedBackBtn");
		GameScene.Tap("FaceBookBtn");
		Assert.Equal(1, Count("android: onEvent \"FeedBack\" \"\""));
		Assert.Equal(1, Count("android: onEvent \"FaceBook\" \"\""));
		GameScene.Tap("HelpButton");
		GameScene.Tap("More");
		GameScene.Tap("FeedBackBtn");
		GameScene.Tap("FaceBookBtn");
		// Help's More, FeedBack and FaceBook buttons send the same events as the menu's, which
		// makes two of each.
		Assert.Equal(2, Count("android: onEvent \"MoreGame\""));
		Assert.Equal(2, Count("android: onEvent \"FeedBack\""));
		Assert.Equal(2, Count("android: onEvent \"FaceBook\""));
	}

	[Fact]
	public void HelpShowsTheRuleAndLeadsToTheLevelMapOrBack() {
		Start();
		GameScene.Tap("HelpButton");
		string help = GameScene.Show();
		Assert.Contains("HelpPage(Clone) (240,400) page", help);
		Assert.Contains("\"HELP\"", help);
		Assert.Contains("GETTING RID OF TWO", help);
		Assert.Contains("3 LINES.", help);
		Assert.DoesNotContain("MenuPage", help);
		GameScene.Tap("Play");
		Assert.Contains("LevelPage(Clone) (240,400) page", GameScene.Show());
		GameScene.Tap("MenuButton");
		GameScene.Tap("HelpButton");
		GameScene.Tap("Menu");
		string menu = GameScene.Show();
		Assert.Contains("MenuPage(Clone) (240,400) page", menu);
		Assert.DoesNotContain("HelpPage", menu);
	}
}
