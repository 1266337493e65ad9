/*
 * Drives the level map through taps and waits and reads it back from GameScene.Show, whose lines
 * give each object's name, design position and state. One test pages through the map and back to
 * the menu. The other clears level 1 with TapPair and checks stars, score, the opened road and the
 * walking icon. It then relaunches on the same prefs file to see that progress was kept.
 */
using Xunit;

public class LevelMapTests : PlayTest {
	[Fact]
	public void MapShowsTheCurrentPageFlipsLocksAndGoesBack() {
		Start();
		GameScene.Tap("PlayButton");
		string map = GameScene.Show();
		Assert.Contains("levelHighScore (240,40) number 0", map);
		Assert.Contains("GemNum (360,40) number " + GameConfig.GEMNUM, map);
		Assert.Contains("LevelIcon(Clone) (102,117)", map);
		Assert.Contains("road points: 35 (0 open)", map);
		Assert.Contains("Level1 (102,157) level 1 open, stars 0", map);
		Assert.Contains("Level14 (154,625) level 14 locked, stars 0", map);
		Assert.DoesNotContain("flipPrev", map);
		Assert.DoesNotContain("LevelLock", map);
		Lines.Clear();
		GameScene.Tap("Level2");
		// Tapping a locked level does nothing, not even a sound.
		Assert.Empty(Lines);
		GameScene.Tap("flipNext");
		GameScene.Wait(0.2f);
		// 0.2 s after the first tap the road has not settled at (240,400); after another tap and a
		// second it has, showing levels 15 onward under the lock overlay.
		Assert.DoesNotContain("roadParent (240,400)", GameScene.Show());
		GameScene.Tap("flipNext");
		GameScene.Wait(1);
		map = GameScene.Show();
		Assert.Contains("roadParent (240,400)", map);
		Assert.Contains("Level15 (372,165) level 15 locked", map);
		Assert.Contains("LevelLock(Clone) (240,400)", map);
		Assert.Contains("\"LOCKED\"", map);
		Assert.Contains("flipPrev", map);
		Assert.DoesNotContain("Level1 ", map);
		Assert.DoesNotContain("Level29", map);
		Assert.DoesNotContain("LevelIcon", map);
		GameScene.Tap("flipPrev");
		GameScene.Wait(1);
		map = GameScene.Show();
		Assert.Contains("Level1 (102,157) level 1 open", map);
		Assert.DoesNotContain("LevelLock", map);
		GameScene.Tap("MenuButton");
		Assert.Contains("MenuPage(Clone) (240,400) page", GameScene.Show());
	}

	[Fact]
	public void ClearedLevelUnlocksTheNextTheIconWalksAndProgressSurvivesARelaunch() {
		Start();
		GameScene.Tap("PlayButton");
		GameScene.Tap("Level1");
		Assert.Contains("MainPage(Clone) (240,400) page", GameScene.Show());
		while (TapPair()) { }
		GameScene.Wait(2);
		GameScene.Tap("OkButton");
		int stars = GameData.getStarOfLevel(1), score = GameData.getScoreOflevel(1);
		Assert.True(stars > 0 && score > 0);
		string map = GameScene.Show();
		Assert.Contains("Level1 (102,157) level 1 open, stars " + stars, map);
		Assert.Contains("Level2 (224,134) level 2 open", map);
		Assert.Contains("road points: 35 (3 open)", map);
		// The icon sits 40 above the level it marks: (102,117) over Level1 at (102,157), and later
		// (224,94) over Level2 at (224,134).
		Assert.Contains("LevelIcon(Clone) (102,117)", map);
		GameScene.Wait(1.2f);
		// The Light child appears only once the icon has walked to the new level: it is absent 1.2
		// s after the return but present by 3.2 s.
		Assert.DoesNotContain("Light", GameScene.Show("LevelIcon"));
		GameScene.Wait(2);
		Assert.Contains("LevelIcon(Clone) (224,94)\n  Light", GameScene.Show("LevelIcon"));

		Start();
		GameScene.Tap("PlayButton");
		map = GameScene.Show();
		Assert.Contains("levelHighScore (240,40) number " + score, map);
		Assert.Contains("Level1 (102,157) level 1 open, stars " + stars, map);
		Assert.Contains("Level2 (224,134) level 2 open", map);
		Assert.Contains("Level3 (334,195) level 3 locked", map);
		Assert.Contains("LevelIcon(Clone) (224,94)", map);
	}
}
