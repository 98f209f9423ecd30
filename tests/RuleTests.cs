/*
 * Each test lays out a board through Resume, then taps or clicks and reads the result with Board,
 * Line and the log. Board strings list rows top first split on '/', and tap rows count from the
 * bottom, so row r is index 8 - r of the returned rows.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that play rests on, on chosen boards; '9' tiles only block.
/// </summary>
public class RuleTests : Session {
	/// <summary>
	/// Each case taps two 1s, which join when a path through empty cells, or outside the board's
	/// edge, makes at most two turns; in the straight case row 4 is "991..199999", 1s at columns 3
	/// and 6.
	/// </summary>
	[Theory]
	[InlineData("99999999999/99999999999/99999999999/99999999999/991..199999/99999999999/99999999999/99999999999", 4, 3, 4, 6, true)] // straight
	[InlineData("99999999999/99999999999/99999999999/99199999999/99.99999999/99..1999999/99999999999/99999999999", 5, 3, 3, 5, true)] // L
	[InlineData("99999999999/99999999999/99999999999/991.9999999/999.9999999/999..199999/99999999999/99999999999", 5, 3, 3, 6, true)] // Z, upright middle
	[InlineData("99999999999/99999999999/99991999999/9999.999999/99...999999/99199999999/99999999999/99999999999", 3, 3, 6, 5, true)] // Z, level middle
	[InlineData("99999999999/99999999999/99999999999/99...999999/99191999999/99999999999/99999999999/99999999999", 4, 3, 4, 5, true)] // U upwards
	[InlineData("99999999999/99999999999/999.1999999/999.9999999/999.1999999/99999999999/99999999999/99999999999", 4, 5, 6, 5, true)] // U leftwards
	[InlineData("99999999999/99999999999/99999999999/99999999999/99999999999/99999999999/99999999999/99199199999", 1, 3, 1, 6, true)] // round the bottom edge
	[InlineData("99999999999/99999999999/99999999991/99999999999/99999999999/99999999991/99999999999/99999999999", 3, 11, 6, 11, true)] // round the right edge
	[InlineData("99999999999/99999999999/99999999999/991.9999999/999..999999/9999.199999/99999999999/99999999999", 5, 3, 3, 6, false)] // three turns
	public void PathJoinsWithAtMostTwoTurns(string board, int row1, int col1, int row2, int col2, bool joined) {
		Resume(0, board.Split('/'));
		string[] rows = Board(Do("tap " + row1 + " " + col1, "tap " + row2 + " " + col2));
		// After a join both cells read '.'; a wrong pair leaves them as they were.
		Assert.Equal(joined, rows[8 - row1][col1 - 1] == '.' && rows[8 - row2][col2 - 1] == '.');
		Assert.Contains(joined ? "sound: clipCorrect" : "sound: clipWrong", Log);
	}

	/// <summary>
	/// Removing the top-left pair sets off the level's slide of the 5, from row 3 column 3, and the
	/// 6, from row 7 column 9; at level 1 both rise to row 8, at level 2 both fall to row 1.
	/// </summary>
	[Theory]
	[InlineData(1, 8, 3, 8, 9)]
	[InlineData(2, 1, 3, 1, 9)]
	[InlineData(3, 5, 3, 5, 9)]
	[InlineData(4, 1, 3, 8, 9)]
	[InlineData(5, 3, 11, 7, 11)]
	[InlineData(6, 3, 1, 7, 1)]
	[InlineData(7, 3, 6, 7, 6)]
	[InlineData(8, 3, 1, 7, 11)]
	[InlineData(9, 3, 11, 7, 1)]
	[InlineData(10, 3, 1, 7, 11)]
	[InlineData(11, 1, 3, 8, 9)]
	[InlineData(12, 8, 3, 1, 9)]
	[InlineData(13, 1, 1, 8, 11)]
	[InlineData(14, 5, 6, 5, 7)]
	public void LevelDirectionSlidesTheRemainingTiles(int level, int row5, int col5, int row6, int col6) {
		Resume(level, "11", "........6", "", "", "", "..5", "", "");
		string[] rows = Board(Do("tap 8 1", "tap 8 2"));
		Assert.Equal('5', rows[8 - row5][col5 - 1]);
		Assert.Equal('6', rows[8 - row6][col6 - 1]);
	}

	[Fact]
	public void PausedBoardAndTimeComeBackAfterHomeAndContinue() {
		PlayerPrefs.SetFloat("CurTimeLevel", 100);
		// Matching the bottom row's two 2s at level 2 lets the 44 above drop in, giving "1441";
		// after Home and Continue the board returns unchanged and the time at most a thousandth
		// lower.
		Resume(2, "3443", "1221");
		string before = Do("tap 1 2", "tap 1 3", "wait 1");
		string after = Do("click Pause", "click Home", "click Continue", "wait 3.1");
		Assert.Equal(new[] { "3..3.......", "1441......." }, Board(before)[6..]);
		Assert.Equal(Board(before), Board(after));
		float time = float.Parse(Line(before, "timeLine"));
		Assert.InRange(float.Parse(Line(after, "timeLine")), time - 0.001f, time);
	}

	[Fact]
	public void SearchWithoutAJoinablePairSwapsAndWithNoneLeftDoesNothing() {
		// The 1s in "12"/"21" are diagonal with 2s at both corners, so Search finds no pair, uses
		// a swap and keeps its count; with no searches left nothing changes.
		PlayerPrefs.SetInt("Search", 1);
		Resume(0, "12", "21");
		string game = Do("click Search");
		Assert.Equal("1", Line(game, "txtsearch"));
		Assert.Equal("4", Line(game, "txtswap"));
		Assert.DoesNotContain("*", string.Concat(Board(game)));

		PlayerPrefs.SetInt("Search", 0);
		Restart();
		game = Resume(0, "11");
		string after = Do("click Search");
		Assert.Equal(Board(game), Board(after));
		Assert.Equal("5", Line(after, "txtswap"));
	}

	[Fact]
	public void SwapWithNoneLeftEndsTheGameKeepingTheBest() {
		PlayerPrefs.SetInt("Swap", 0);
		PlayerPrefs.SetInt("Score", 90);
		Resume(6, "12", "21");
		string over = Do("click Swap");
		Assert.Contains("txtlevel: Level: 7\ntxtScore: Score: 90\nbuttons: Home", over);
		Assert.Equal(new[] { 6, 90 }, new[] { PlayerPrefs.GetInt("BestPassLevel"), PlayerPrefs.GetInt("BestScore") });
		Assert.False(PlayerPrefs.HasKey("PassLevel"));
	}

	[Fact]
	public void NoJoinablePairThreeSecondsAfterAMatchSwapsByItself() {
		// Once the top 33 is matched, 12/21 has no joinable pair; the game swaps by itself between
		// 2.5 and 3.1 seconds after the match.
		Resume(0, "33", "", "", "", "", "", "12", "21");
		Assert.Equal("5", Line(Do("tap 8 1", "tap 8 2", "wait 2.5"), "txtswap"));
		Assert.Equal("4", Line(Do("wait 0.6"), "txtswap"));
	}

	[Fact]
	public void QuickMatchEarnsABonus() {
		// A match within one second of the last earns +19; two seconds later it is back to +10.
		Resume(0, "1122", "3344");
		Assert.Equal("+10", Line(Do("tap 1 1", "tap 1 2"), "scoreText"));
		Assert.Equal("+19", Line(Do("wait 1", "tap 1 3", "tap 1 4"), "scoreText"));
		Assert.Equal("+10", Line(Do("wait 2", "tap 2 1", "tap 2 2"), "scoreText"));
	}
}
