using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// what the tests that play a level through the player's scene share
public abstract class PlayTest : GameTest {
	static readonly Regex Fruits = new Regex(@"m(\d+)_(\d+) \((-?\d+),(-?\d+)\) fruit (\d+)( selected)?");

	protected static void Play(int level, int seed = 1) {
		GameScene.Tap("PlayButton");
		GameScene.Wait(1);
		Level(level, seed);
	}

	// from the level map into a level; the board is dealt after Random.seed = seed
	protected static void Level(int level, int seed = 1) {
		UnityEngine.Random.seed = seed;
		GameScene.Tap("Level" + level);
		GameScene.Wait(1);
	}

	// a player who has cleared the levels before this one
	protected void Unlock(int level) {
		Start();
		PlayerPrefs.SetString("levelStarString", string.Concat(Enumerable.Repeat("3|", level - 1)) + "0|0|0|0|0");
		Start();
	}

	protected static MatchCollection Shown() {
		return Fruits.Matches(GameScene.Show());
	}

	// the board on screen, read into the game's own Kyodai
	protected static Kyodai Board() {
		Arrays map = new Arrays(12, 12, 0);
		foreach (Match m in Shown()) map[int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value)] = int.Parse(m.Groups[5].Value);
		return new Kyodai(map);
	}

	protected static string Cell(int row, int col) {
		return "m" + row + "_" + col;
	}

	// taps a pair that can be joined; false when there is none
	protected static bool TapPair() {
		ArrayList p = Board().GetHelpArr(false);
		if ((int)p[0] < 0) return false;
		GameScene.Tap(Cell((int)p[0], (int)p[1]));
		GameScene.Tap(Cell((int)p[2], (int)p[3]));
		return true;
	}

	protected static List<string> Selected() {
		List<string> list = new List<string>();
		foreach (Match m in Shown()) if (m.Groups[6].Success) list.Add(Cell(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value)));
		return list;
	}

	protected static int Number(string name) {
		return int.Parse(Regex.Match(GameScene.Show(name), @"number (\d+)").Groups[1].Value);
	}

	// every fruit stands on the cell its name gives
	protected static bool OnTheirCells() {
		foreach (Match m in Shown()) {
			if (int.Parse(m.Groups[3].Value) != Maps.offx + int.Parse(m.Groups[2].Value) * Maps.dw) return false;
			if (int.Parse(m.Groups[4].Value) != Maps.offy + int.Parse(m.Groups[1].Value) * Maps.dh) return false;
		}
		return true;
	}

	protected static string Kinds() {
		string s = "";
		foreach (Match m in Shown()) s += m.Groups[1].Value + "_" + m.Groups[2].Value + ":" + m.Groups[5].Value + " ";
		return s;
	}
}

public class PlayTests : PlayTest {
	static List<int> Pops() {
		List<int> list = new List<int>();
		foreach (Match m in Regex.Matches(GameScene.Show("MainPage"), @"Txt \(\S+\) number (\d+)")) list.Add(int.Parse(m.Groups[1].Value));
		list.Sort();
		return list;
	}

	// two occupied cells of the board: of different kinds, or of one kind that can't be joined
	static string[] Pair(Kyodai k, bool sameKind) {
		for (int i = 0; i < 144; i++)
			for (int j = i + 1; j < 144; j++) {
				if ((int)k.map[i / 12, i % 12] == 0 || (int)k.map[j / 12, j % 12] == 0) continue;
				bool same = k.equal(i % 12, i / 12, j % 12, j / 12);
				if (same == sameKind && (!same || k.getPoints(i % 12, i / 12, j % 12, j / 12).Count == 0))
					return new[] { Cell(i / 12, i % 12), Cell(j / 12, j % 12) };
			}
		return null;
	}

	[Fact]
	public void PairsAreJoinedOrCostASecond() {
		Unlock(12);
		Play(12);
		int time = Number("TimeNum");
		Kyodai k = Board();
		foreach (bool same in new[] { false, true }) {
			string[] p = Pair(k, same);
			GameScene.Tap(p[0]);
			GameScene.Tap(p[1]);
			Assert.Equal(new List<string> { p[1] }, Selected());
			Assert.Equal(--time, Number("TimeNum"));
			GameScene.Tap(p[1]);
			Assert.Empty(Selected());
		}
		Assert.Equal(2, Count("sound: SCancelClip"));
		int left = k.GetLeftsTile();
		Assert.True(TapPair());
		Assert.Contains("Begin " + GL.QUADS, GL.Records);
		Assert.Equal(left - 2, Board().GetLeftsTile());
		Assert.Equal(new List<int> { 2, 2 }, Pops());
		Assert.Equal(++time, Number("TimeNum"));
		Assert.True(TapPair());
		Assert.Equal(new List<int> { 2, 2, 4, 4 }, Pops());
		GameScene.Wait(1);
		Assert.Equal(4 + 8, Number("MainPage/ScoreNum"));
		GameScene.Wait(1);
		Assert.True(TapPair());
		Assert.Contains(2, Pops());
		Assert.DoesNotContain(8, Pops());
	}

	[Fact]
	public void AClearedBoardCompletesTheLevel() {
		Start();
		Play(1);
		while (TapPair()) { }
		Assert.True(Logged("sound: LevelCearClip"));
		int time = Number("TimeNum");
		int score = Number("LevelCompleteWin/ScoreNum");
		Assert.Equal(time * 10, Number("TimeBonusNum"));
		Assert.Equal(score, Number("BestNum"));
		Assert.True(score > time * 10);
		GameScene.Wait(2);
		string win = GameScene.Show("LevelCompleteWin");
		Assert.Contains("\"LEVEL 1 CLEAR\"", win);
		Assert.Contains("Star3", win);
		Assert.True(Logged("sound: Star3Clip"));
		Assert.StartsWith("3|0|", PlayerPrefs.GetString("levelStarString"));
		Assert.StartsWith(score + "|0|", PlayerPrefs.GetString("levelScoreString"));
		GameScene.Tap("OkButton");
		GameScene.Wait(1);
		string map = GameScene.Show();
		Assert.Contains("level 1 open, stars 3", map);
		Assert.Contains("level 2 open", map);
		Assert.Contains("levelHighScore (240,40) number " + score, map);
	}

	[Fact]
	public void TimeUpEndsTheGame() {
		Start();
		Play(1);
		GameScene.Wait(11.5f);
		Assert.False(Logged("GameOverClip"));
		GameScene.Wait(0.6f);
		Assert.Equal(1, Count("sound: GameOverClip"));
		Assert.Contains("\"TIME UP\"", GameScene.Show("GameOverWin"));
		Assert.Empty(Shown());
		GameScene.Tap("OkButton");
		GameScene.Wait(1);
		Assert.Contains("level 2 locked", GameScene.Show());
	}

	[Fact]
	public void NoMoreLinksReshufflesAndPlayGoesOn() {
		Unlock(13);
		Play(13, 30);
		while (!GameScene.Show().Contains("NoMoreLink") && TapPair()) { }
		Assert.Contains("\"NO MORE LINK\"", GameScene.Show("NoMoreLink"));
		string kinds = Kinds();
		int time = Number("TimeNum");
		GameScene.Wait(1);
		Assert.Equal(time, Number("TimeNum"));
		GameScene.Wait(1.5f);
		Assert.DoesNotContain("NoMoreLink", GameScene.Show());
		Assert.True(OnTheirCells());
		Assert.NotEqual(kinds, Kinds());
		Assert.True(Board().check());
		Assert.InRange(Number("TimeNum"), time - 1, time);
		while (TapPair()) { }
		Assert.Contains("LevelCompleteWin", GameScene.Show());
	}

	[Fact]
	public void AHintSpendsAGemAndSelectsAPairThatCanBeJoined() {
		Start();
		Play(1);
		int gems = GameConfig.GEMNUM;
		GameScene.Tap("SearchButtom");
		Assert.True(Logged("sound: HintClip"));
		Assert.Equal(gems - 1, Number("Gem_num"));
		Assert.Equal(gems - 1, PlayerPrefs.GetInt("GemNum"));
		List<string> hint = Selected();
		Assert.Equal(2, hint.Count);
		int left = Board().GetLeftsTile();
		GameScene.Tap(hint[0]);
		GameScene.Tap(hint[1]);
		Assert.Equal(left - 2, Board().GetLeftsTile());
		while (GameConfig.GEMNUM > 0) {
			GameScene.Wait(1);
			GameScene.Tap("SearchButtom");
			GameScene.Tap(Selected()[0]);
			GameScene.Tap(Selected()[0]);
		}
		Assert.Empty(Selected());
		GameScene.Tap("SearchButtom");
		Assert.Contains("\"DIAMOND IS NOT ENOUGH\"", GameScene.Show("TextTip"));
		Assert.Empty(Selected());
		Assert.Equal(0, PlayerPrefs.GetInt("GemNum"));
	}

	[Fact]
	public void AReshuffleSpendsAGemUntilFewFruitsAreLeft() {
		Start();
		Play(1);
		int gems = GameConfig.GEMNUM;
		string kinds = Kinds();
		GameScene.Tap("FrushButtom");
		Assert.True(Logged("sound: FrushClip"));
		Assert.Equal(gems - 1, Number("Gem_num"));
		GameScene.Wait(1);
		Assert.True(OnTheirCells());
		Assert.NotEqual(kinds, Kinds());
		Assert.Equal(20, Board().GetLeftsTile());
		for (int i = 0; i < 6; i++) TapPair();
		GameScene.Tap("FrushButtom");
		Assert.Contains("\"NO NEED TO REORDER\"", GameScene.Show("TextTip"));
		Assert.Equal(1, Count("sound: FrushClip"));
		Assert.Equal(gems - 1, GameConfig.GEMNUM);
	}

	[Fact]
	public void TheTimerStaysWithinItsLimitsAndGivesStars() {
		Start();
		Play(1);
		GameTimer timer = GameObject.Find("gameTimer").GetComponent<GameTimer>();
		timer.addTime(100);
		Assert.Equal(13, timer.getLefTime());
		timer.start(40, 1000, 40);
		Assert.Equal(3, timer.getStarNum());
		timer.subTime(20);
		Assert.Equal(3, timer.getStarNum());
		timer.subTime(0.5f);
		Assert.Equal(20, timer.getLefTime());
		Assert.Equal(2, timer.getStarNum());
		timer.subTime(9.5f);
		Assert.Equal(2, timer.getStarNum());
		timer.subTime(1);
		Assert.Equal(1, timer.getStarNum());
	}
}
