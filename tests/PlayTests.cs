/*
 * Each test sets saved preferences, plays through Session's Do and Resume, and checks the returned
 * screen, the saved preferences and the captured log. A screen is named lines such as "txtscore:
 * 10", a "buttons:" line and board rows. Boards are given and read top row first, while "tap row
 * column" counts rows from the bottom and columns from the left, both from 1. Restart keeps the
 * same preference file, so what one run saved is read by the next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing a player does, played through the player's commands.
/// </summary>
public class PlayTests : Session {
	[Fact]
	public void StartUpFillsTheBarShowsTheStartAppAdAndOpensTheMenu() {
		// The bar stands at half after 1.5 seconds, and the StartApp ad is loaded by then but
		// shown only once the menu opens, 3.1 seconds in all.
		Assert.Equal("0.5", Line(Do("wait 1.5"), "progressBar"));
		Assert.Contains("StartApp: ad loaded", Log);
		Assert.DoesNotContain("StartApp: ad shown", Log);
		Assert.Contains("scene: 1.Menu", Do("wait 1.6"));
		Assert.Contains("StartApp: ad shown", Log);
	}

	[Fact]
	public void BackOnLoadingShowsTheStartAppAdThenQuits() {
		// The first back leaves the loading scene up and shows the ad; only the second back quits.
		Assert.Contains("scene: 0.Loading", Do("back"));
		Assert.Contains("StartApp: ad shown", Log);
		Assert.Equal("the game quit", Do("back"));
	}

	[Fact]
	public void MenuOffersContinueOnlyWithSavedProgressAndAppliesTheSoundState() {
		// With no saved level only the two play buttons appear, and LockSound starts at 1, which
		// means sound on.
		string menu = Do("wait 3.1");
		Assert.DoesNotContain("Continue", menu);
		Assert.DoesNotContain("SoundLock", menu);
		Assert.Equal(1, PlayerPrefs.GetInt("LockSound"));

		// A saved PassLevel brings Continue; LockSound 0 shows sound off and sets every
		// AudioSource volume to 0.
		PlayerPrefs.SetInt("PassLevel", 2);
		PlayerPrefs.SetInt("LockSound", 0);
		Restart();
		menu = Do("wait 3.1");
		Assert.Contains("buttons: 0 1 Continue", menu);
		Assert.Contains("SoundLock: sound off", menu);
		Assert.All(Object.FindObjectsOfType<AudioSource>(), source => Assert.Equal(0, source.volume));
	}

	[Fact]
	public void PlaySavesTheModeClearsProgressKeepsTheBestAndOpensTheGame() {
		// Button 1 starts a new game: Mode becomes 1, the saved level and board are deleted, and
		// the best score stays.
		PlayerPrefs.SetInt("PassLevel", 4);
		PlayerPrefs.SetString("DataMap", "1 1");
		PlayerPrefs.SetInt("BestScore", 300);
		Assert.Contains("scene: 2.GamePlay", Do("wait 3.1", "click 1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Mode"));
		Assert.False(PlayerPrefs.HasKey("PassLevel") || PlayerPrefs.HasKey("DataMap"));
		Assert.Equal(300, PlayerPrefs.GetInt("BestScore"));
	}

	[Fact]
	public void ContinueResumesTheSavedLevelScoreCountersBoardAndTime() {
		PlayerPrefs.SetInt("Score", 70);
		PlayerPrefs.SetInt("Search", 3);
		PlayerPrefs.SetInt("Swap", 2);
		PlayerPrefs.SetFloat("CurTimeLevel", 150);
		// PassLevel 4 shows as level 5; the two given rows come back as the bottom two, and 150
		// saved seconds show as about half the time line.
		string game = Resume(4, "12", "21");
		Assert.Contains("txtlevel: 5\ntxtsearch: 3\ntxtswap: 2\ntxtscore: 70", game);
		Assert.Equal(new[] { "12.........", "21........." }, Board(game).Skip(6));
		Assert.InRange(float.Parse(Line(game, "timeLine")), 0.49f, 0.5f);
	}

	[Fact]
	public void HelpOpensAndCloses() {
		Assert.EndsWith("buttons: Close", Do("wait 3.1", "click Help"));
		Assert.Contains("buttons: 0 1 Help", Do("click Close"));
	}

	[Fact]
	public void HighScoreShowsTheLatestAndBestLevelAndScore() {
		PlayerPrefs.SetInt("PassLevel", 3);
		PlayerPrefs.SetInt("Score", 120);
		PlayerPrefs.SetInt("BestPassLevel", 5);
		PlayerPrefs.SetInt("BestScore", 300);
		string window = Do("wait 3.1", "click HighScore");
		Assert.Contains("lblLatestLevel: Level:3\nlblLatestScore: Score:120\nlblBestLevel: Level:5\nlblBestScore: Score:300", window);
	}

	[Fact]
	public void SoundToggleMutesAndUnmutesAndIsKept() {
		// The muted state is kept in LockSound, so it survives the restart, and a second click
		// brings the volume back to 1.
		Assert.Contains("SoundLock: sound off", Do("wait 3.1", "click Sound"));
		Assert.Equal(0, PlayerPrefs.GetInt("LockSound"));
		Assert.All(Object.FindObjectsOfType<AudioSource>(), source => Assert.Equal(0, source.volume));
		Restart();
		Assert.Contains("SoundLock: sound off", Do("wait 3.1"));
		Assert.DoesNotContain("SoundLock", Do("click Sound"));
		Assert.All(Object.FindObjectsOfType<AudioSource>(), source => Assert.Equal(1, source.volume));
	}

	[Fact]
	public void ExitButtonAndBackKeyQuit() {
		Assert.Equal("the game quit", Do("wait 3.1", "click Exit"));
		Restart();
		Assert.Equal("the game quit", Do("wait 3.1", "back"));
	}

	[Fact]
	public void LevelStartLoadsAdsFillsThePairedBoardAndTheHud() {
		// Button 0 is Easy; a full board is 8 rows of 11, 88 tiles, and each type up to 10 appears
		// an even number of times, so every tile has a partner.
		string game = Do("wait 3.1", "click 0", "wait 3.1");
		Assert.Contains("AdMob interstitial: loaded", Log);
		Assert.Contains("AdMob banner: loaded", Log);
		Assert.Contains("txtlevel: 1\ntxtsearch: 5\ntxtswap: 5\ntxtscore: 0\nlblMode: Easy", game);
		int[] tiles = Tiles(game);
		Assert.Equal(88, tiles.Length);
		Assert.All(tiles.GroupBy(type => type), type => Assert.True(type.Key <= 10 && type.Count() % 2 == 0));
		// Easy doubles the five minutes: six seconds take a hundredth.
		Assert.Equal("0.99", Line(Do("wait 6"), "timeLine"));
	}

	[Fact]
	public void MatchingPairScoresRemovesTheTilesAndSlidesTheRest() {
		// Tapping the bottom-left 1 marks it with '!'; tapping the 1 three cells right scores 10
		// and names the item, and the 3 above drops into the emptied bottom row.
		PlayerPrefs.SetFloat("CurTimeLevel", 30);
		Resume(2, "3", "1..1");
		string selected = Do("tap 1 1");
		Assert.Equal("1!..1.......", Board(selected)[7]);
		string before = Line(selected, "timeLine");
		string game = Do("tap 1 4");
		Assert.Contains("sound: clipCorrect", Log);
		Assert.Equal("10", Line(game, "txtscore"));
		Assert.Equal("+10", Line(game, "scoreText"));
		Assert.Equal("item1", Line(game, "lblNameItem"));
		// Level 3 slides the tiles down.
		Assert.Equal(new[] { "...........", "3.........." }, Board(game).Skip(6));
		Assert.True(float.Parse(Line(game, "timeLine")) > float.Parse(before));
	}

	[Fact]
	public void WrongPairPlaysTheWrongSoundAndClearsTheSelection() {
		// A 1 and a 2 do not match: both stay, nothing is scored, and the mark is cleared.
		Resume(0, "1.2");
		string game = Do("tap 1 1", "tap 1 3");
		Assert.Contains("sound: clipWrong", Log);
		Assert.Equal("1.2........", Board(game)[7]);
		Assert.Equal("0", Line(game, "txtscore"));
	}

	[Fact]
	public void TimerRunningOutFailsTheLevelAndReplayRestartsIt() {
		// One saved second runs out within the 1.1-second wait; Replay builds a full 88-tile board
		// at the same level with the time line full.
		PlayerPrefs.SetFloat("CurTimeLevel", 1);
		Resume(3, "11");
		string failed = Do("wait 1.1");
		Assert.Contains("txtTitle: Failed Level 4\ntxtScore: Score: 0\ntxtDescription: Current level: 4 | Row: 8 | Collumn: 11 | Unlock Items: 20", failed);
		Assert.EndsWith("buttons: Replay Home", failed);
		string game = Do("click Replay", "wait 0.1");
		Assert.Equal(88, Tiles(game).Length);
		Assert.Equal("4", Line(game, "txtlevel"));
		Assert.Equal("1", Line(game, "timeLine"));
	}

	[Fact]
	public void SearchBlinksAJoinablePairAndUsesASearch() {
		// The two 1s in the left column, a 2 between them, are a joinable pair, so both get '*',
		// one search is used, and the marks are gone two seconds later.
		Resume(0, "1", "2", "1");
		string game = Do("click Search");
		Assert.Equal(new[] { "1*", "2", "1*" }, Board(game).Skip(5).Select(r => r.Replace(".", "")));
		Assert.Equal("4", Line(game, "txtsearch"));
		Assert.Equal("1..........", Board(Do("wait 2"))[5]);
	}

	[Fact]
	public void SwapReshufflesTheTilesAndUsesASwap() {
		Resume(0, "12", "21");
		string game = Do("click Swap");
		Assert.Equal("4", Line(game, "txtswap"));
		Assert.Equal(new[] { 1, 1, 2, 2 }, Tiles(game).OrderBy(type => type));
		Assert.Contains("sound: clipLevelSwap", Log);
	}

	[Fact]
	public void PauseShowsLevelAndScoreSavesTheBoardAndContinueResumes() {
		// Back pauses and saves the board bottom row first, one value per cell and -1 for empty,
		// so "2", ten -1s, then the "1" row; CurTimeLevel keeps the remaining seconds, still near
		// full.
		PlayerPrefs.SetInt("Score", 40);
		Resume(5, "1", "2");
		string paused = Do("back");
		Assert.Contains("txtlevel: Level: 6\ntxtScore: Score: 40\nbuttons: Continue Home", paused);
		Assert.StartsWith("2 -1 -1 -1 -1 -1 -1 -1 -1 -1 -1 1 -1 ", PlayerPrefs.GetString("DataMap"));
		Assert.True(PlayerPrefs.GetFloat("CurTimeLevel") > 299);
		Assert.Contains("buttons: Pause Search Swap", Do("click Continue"));
	}

	[Fact]
	public void CompletedLevelRewardsSavesAndNextPlaysTheNextLevel() {
		// Completing a level adds one search and one swap (5 to 6, 0 to 1), saves PassLevel 2 and
		// makes this run's level and score the best.
		PlayerPrefs.SetInt("Swap", 0);
		Resume(1, "11");
		string done = Do("tap 1 1", "tap 1 2", "wait 3.1");
		Assert.Contains("txtTitle: Completed Level 2\ntxtScore: Score: 10\ntxtDescription: Next level: 3 | Row: 8 | Collumn: 11 | Unlock Items: 20", done);
		Assert.EndsWith("buttons: Next Home", done);
		Assert.Equal(new[] { 2, 6, 1, 2, 10 }, new[] { "PassLevel", "Search", "Swap", "BestPassLevel", "BestScore" }.Select(PlayerPrefs.GetInt));
		string next = Do("click Next", "wait 0.1");
		Assert.Equal("3", Line(next, "txtlevel"));
		Assert.Equal(88, Tiles(next).Length);
	}

	[Fact]
	public void LastLevelCompletedEndsTheGame() {
		// Completing PassLevel 14 ends the game instead of offering Next; the saved level is
		// deleted and 14 is kept as the best.
		Resume(14, "11");
		string done = Do("tap 1 1", "tap 1 2", "wait 3.1");
		Assert.Contains("txtTitle: Completed Game", done);
		Assert.EndsWith("buttons: Home", done);
		Assert.False(PlayerPrefs.HasKey("PassLevel"));
		Assert.Equal(14, PlayerPrefs.GetInt("BestPassLevel"));
	}

	[Fact]
	public void HomeFromPauseOrFromLoadingOpensTheMenu() {
		// Continue from the menu goes back to loading, and back one second in returns to the menu.
		Resume(1, "11");
		Assert.Contains("scene: 1.Menu", Do("click Pause", "click Home"));
		Assert.Contains("scene: 1.Menu", Do("click Continue", "wait 1", "back"));
	}

	[Fact]
	public void AdsTakeTurnsAndTheBannerShowsWithEachWindow() {
		// The first pause shows the banner with an AdMob interstitial, and the second turns to
		// StartApp, which has no ad loaded here.
		Resume(1, "11");
		Do("click Pause");
		Assert.Contains("AdMob banner: shown\nAdMob interstitial: shown", Log);
		Do("click Continue");
		Assert.EndsWith("AdMob banner: hidden\n", Log);
		Do("click Pause");
		Assert.EndsWith("AdMob banner: shown\nStartApp: no ad loaded\n", Log);
	}
}
