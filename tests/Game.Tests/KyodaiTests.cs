/*
 * Checks the Kyodai board: which paths of at most three straight lines join two cells, how pairs
 * are matched, removed and hinted, how disorder reshuffles a stuck board, and how Games deals a
 * level map. Boards are built from text rows by K, and paths are compared as strings of corner
 * points.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class KyodaiTests : GameTest {
	// a board from rows of cells: '.' empty, a digit the kind
	static Kyodai K(params string[] rows) {
		Arrays map = new Arrays(rows.Length, rows[0].Length, 0);
		for (int r = 0; r < rows.Length; r++)
			for (int c = 0; c < rows[r].Length; c++) map[r, c] = rows[r][c] == '.' ? 0 : rows[r][c] - '0';
		return new Kyodai(map);
	}

	// the corner points [col,row] of the path, "c,r c,r ..."
	static string Path(Kyodai k, int col1, int row1, int col2, int row2) {
		// getPoints yields ArrayLists whose first two entries are column and row; an empty string
		// means no path.
		return string.Join(" ", k.getPoints(col1, row1, col2, row2).Cast<ArrayList>().Select(p => p[0] + "," + p[1]));
	}

	[Fact]
	public void APathHasAtMostThreeLinesThroughEmptyCells() {
		Assert.Equal("1,1 2,1", Path(K("....", ".11.", "...."), 1, 1, 2, 1));
		Assert.Equal("1,1 4,1", Path(K("......", ".1..1.", "......"), 1, 1, 4, 1));
		Assert.Equal("1,1 3,1 3,2", Path(K(".....", ".1...", ".2.1.", "....."), 1, 1, 3, 2));
		Assert.Equal("1,1 2,1 2,3 3,3", Path(K("......", ".1.2..", ".3....", "...1..", "......"), 1, 1, 3, 3));
		// Paths may run through empty border cells, as row 0 here and column 0 below do; blocked
		// routes and routes needing a fourth line give no path in either direction.
		Assert.Equal("1,1 1,0 4,0 4,1", Path(K("......", ".1221.", ".3333.", "......"), 1, 1, 4, 1));
		Assert.Equal("1,2 0,2 0,5 1,5", Path(K("....", ".2..", ".13.", ".2..", ".3..", ".13.", "...."), 1, 2, 1, 5));
		Kyodai walled = K(".......", "..2....", ".212.1.", "..2....", ".......");
		Assert.Equal("", Path(walled, 2, 2, 5, 2));
		Assert.Equal("", Path(walled, 5, 2, 2, 2));
		Kyodai threeTurns = K("......", ".1.2..", ".331..", "......");
		Assert.Equal("", Path(threeTurns, 1, 1, 3, 2));
		Assert.Equal("", Path(threeTurns, 3, 2, 1, 1));
	}

	[Fact]
	public void PairsAreFoundRemovedAndTheBoardEnds() {
		Kyodai k = K("....", ".12.", ".21.", "....");
		Assert.True(k.equal(1, 1, 2, 2));
		Assert.False(k.equal(1, 1, 1, 1));
		Assert.False(k.equal(1, 1, 2, 1));
		Assert.False(k.equal(0, 0, 3, 3));
		// The two 1s sit diagonally and a 2 blocks every route with two turns, so no pair can be
		// joined and the hint is four −1s.
		Assert.False(k.check());
		Assert.Equal(new ArrayList { -1, -1, -1, -1 }, k.GetHelpArr(false));
		k.remove(2, 1, 1, 2);
		Assert.Equal(2, k.GetLeftsTile());
		Assert.True(k.check());
		// Once the 2s are gone the hint names the remaining pair, (1,1) and (2,2); with true the
		// hint stays the same after the board is empty.
		Assert.Equal(new ArrayList { 1, 1, 2, 2 }, k.GetHelpArr(false));
		k.remove(1, 1, 2, 2);
		Assert.Equal(new ArrayList { 1, 1, 2, 2 }, k.GetHelpArr(true));
		Assert.True(k.isEnd());
		Assert.False(k.check());
	}

	static string Kinds(Kyodai k, bool sorted) {
		List<int> kinds = new List<int>();
		for (int r = 0; r < k.rows; r++)
			for (int c = 0; c < k.cols; c++) kinds.Add(sorted && (int)k.map[r, c] == 0 ? -1 : (int)k.map[r, c]);
		if (sorted) kinds.Sort();
		return string.Join(",", kinds);
	}

	[Fact]
	public void DisorderShufflesTheKindsUntilAPairCanBeJoined() {
		Kyodai k = K("....", ".12.", ".21.", "....");
		string kinds = Kinds(k, true);
		Assert.True(k.disorder());
		Assert.True(k.check());
		Assert.Equal(kinds, Kinds(k, true));
		Assert.Equal(4, k.GetLeftsTile());
		Assert.Equal(0, (int)k.map[0, 0]);
		// Four different kinds can never form a pair, so disorder reports failure.
		Assert.False(K("....", ".12.", ".34.", "....").disorder());
	}

	[Fact]
	public void GamesInitDealsEveryKindInPairs() {
		LevelData.init();
		Games games = new Games(null);
		games.map = Maps.getMap(14);
		// typeNumArr is indexed by the level modulo 10, here index 4.
		games.typeNum = (int)Maps.typeNumArr[14 % 10];
		games.init();
		Arrays plan = Maps.getMap(14);
		for (int r = 0; r < 12; r++)
			for (int c = 0; c < 12; c++) Assert.Equal((int)plan[r, c] == 0, (int)games.kyodai.map[r, c] == 0);
		string kinds = Kinds(games.kyodai, false);
		// Each kind from 1 to typeNum must appear a positive, even number of times, so every tile
		// can be paired.
		for (int t = 1; t <= games.typeNum; t++) {
			int n = kinds.Split(',').Count(s => s == t.ToString());
			Assert.True(n > 0 && n % 2 == 0);
		}
		Assert.DoesNotContain((games.typeNum + 1).ToString(), kinds);
		Assert.True(games.kyodai.check());
	}
}
