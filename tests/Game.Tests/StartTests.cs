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
		Lines.Clear();
		Start();
		Assert.Equal(gems, GameConfig.GEMNUM);
		Assert.False(Logged("ShowWindows"));
	}
}
