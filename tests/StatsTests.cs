using System.Linq;
using UnityEngine;
using Xunit;

public class StatsTests : Play
{
	static void GameOver()
	{
		foreach (PtakLogic b in Ptaki.birds.ToList())
			Ptaki.KillPtak(b);
		Player.Run(2);
	}

	// Stats signs in, sends only the records better than those stored, shows the board;
	// once signed in it only shows the board; trophy shows the achievements.
	[Fact]
	public void StatsSendsImprovedRecordsAndTrophyShowsAchievements()
	{
		PlayerPrefs.SetInt("najWyn", 50);
		PlayerPrefs.SetInt("najPta", 3);
		PlayerPrefs.SetInt("najFig", 2);
		PlayerPrefs.SetInt("zapPtak", 3);
		Load();
		Plugin.Clear();
		Assert.True(Player.Tap("stats"));
		string board = "leaderboard shown: YOUR_LEADERBOARD_ID_SCORE 50, YOUR_LEADERBOARD_ID_FIGURES 2";
		Assert.Equal(new[] { "signed in", "score submitted: YOUR_LEADERBOARD_ID_SCORE 50",
			"score submitted: YOUR_LEADERBOARD_ID_FIGURES 2", board }, Plugin);
		Assert.Equal(50, PlayerPrefs.GetInt("zapWyni", 0));
		Player.Run(1);
		Plugin.Clear();
		Assert.True(Player.Tap("stats"));
		Assert.True(Player.Tap("trophy"));
		Assert.Equal(new[] { board, "achievements shown: " }, Plugin);
	}

	// Not signed in, a game over unlocks nothing; in a later session, once signed in, the next game
	// over unlocks the figure reached before and confirms it.
	[Fact]
	public void FiguresUnlockAfterSignInAtNextGameOver()
	{
		Load();
		StartRound();
		FigureTests.Hand(0, 1, 2, 3);
		GameOver();
		Assert.Empty(AdMobPlugin.achievements);
		Assert.Equal(32, PlayerPrefs.GetInt("osioFig", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("osioFig_c", 0));
		Load();
		Assert.True(Player.Tap("stats"));
		Player.Run(1);
		StartRound();
		GameOver();
		Assert.Equal(new[] { "ACHIEVEMENT_ID_STRAIGHT" }, AdMobPlugin.achievements);
		Assert.Equal(32, PlayerPrefs.GetInt("osioFig_c", 0));
	}

	// Signed in, every figure reached in a round is unlocked in turn at game over, then the
	// all-figures achievement; the round's records go to the boards.
	[Fact]
	public void AllNineFiguresUnlockEachAndAllFigures()
	{
		AdMobPlugin.signedIn = true;
		Load();
		StartRound();
		WaveManager waves = Ptaki.GetComponent<WaveManager>();
		waves.StopWaves();
		waves.ClearGarbage();
		FigureTests.Hand(0, 1, 2, 3);
		FigureTests.Hand(0, 0, 1, 2, 3);
		FigureTests.Hand(0, 0, 1, 1, 2);
		FigureTests.Hand(1, 1, 1, 0, 3);
		FigureTests.Hand(3, 3, 3, 3);
		FigureTests.Hand(0, 0, 0, 1, 1);
		FigureTests.Hand(2, 2, 2, 2, 3);
		FigureTests.Hand(0, 1, 2, 2, 3, 3);
		FigureTests.Hand(0, 0, 0, 0, 0, 0);
		GameOver();
		Assert.Equal(new[] { "ACHIEVEMENT_ID_ROYAL_FLUSH", "ACHIEVEMENT_ID_STRAIGHT_FLUSH", "ACHIEVEMENT_ID_FOUR_OF_A_KIND",
			"ACHIEVEMENT_ID_FULL_HOUSE", "ACHIEVEMENT_ID_FLUSH", "ACHIEVEMENT_ID_STRAIGHT", "ACHIEVEMENT_ID_THREE_OF_A_KIND",
			"ACHIEVEMENT_ID_TWO_PAIR", "ACHIEVEMENT_ID_ONE_PAIR", "YOUR_ACHIEVEMENT_ID_ALL_FIGURES" }, AdMobPlugin.achievements);
		Assert.Equal(511, PlayerPrefs.GetInt("osioFig_c", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("wszyFig_c", 0));
		Assert.Equal(9, AdMobPlugin.scores["YOUR_LEADERBOARD_ID_FIGURES"]);
		Assert.Equal(PlayerPrefs.GetInt("najWyn", 0), AdMobPlugin.scores["YOUR_LEADERBOARD_ID_SCORE"]);
	}
}
