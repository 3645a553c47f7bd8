using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : Play
{
	static float Speed { get { return Get<PointRotate>("ptaki").rotateSpeed; } }

	// Twelve obstacles all round the circle: no bird gets through.
	static void DeathRing()
	{
		for (int i = 0; i < 12; i++)
			Waves.SpawnObstacle(0, i, 12, 1);
	}

	// The menu slides away, the first bird flies in and starts working, waves begin,
	// the control tip shows (once a session), pause shows and restart replaces start.
	[Fact]
	public void StartingARoundBringsTheFirstBirdAndTheWaves()
	{
		Load();
		Assert.True(Player.Tap("start"));
		Player.Run(0.5f);
		Assert.Equal(PtakiLogic.GameState.PLAYING, Ptaki.gameState);
		Assert.False(Ptaki.birds.Single().working);
		Assert.False(GameObject.Find("restart").guiText.enabled);
		Assert.StartsWith("Keep pressing the left or the right side", Shown("controlTipInfo"));
		Player.Run(1.2f);
		Assert.Null(Shown("start"));
		Assert.True(Ptaki.birds.Single().working);
		Assert.Equal("Pause", Shown("pause2"));
		Assert.True(GameObject.Find("restart").guiText.enabled);
		Assert.False(GameObject.Find("start").guiText.enabled);
		Player.Run(1.3f);
		Assert.Equal("Incoming wave: Basic", Shown("next"));
		Assert.Equal("Wave 1", Shown("wave"));
		DeathRing();
		Player.Run(5);
		Assert.Equal(PtakiLogic.GameState.GAME_OVER, Ptaki.gameState);
		Assert.True(Player.Tap("restart"));
		Player.Run(2);
		Assert.True(Ptaki.birds.Single().working);
		Assert.Null(Shown("controlTipInfo"));
	}

	// The left half turns the ring counterclockwise, the right half clockwise, birds face the
	// way they turn, and with nothing pressed the ring drifts at the idle speed.
	[Fact]
	public void HoldingASideSteersTheRing()
	{
		Load();
		Waves.pauseBetweenWaves = 100;
		StartRound();
		Transform bird = Ptaki.birds.Single().transform;
		Assert.InRange(Speed, -25, -15);
		Player.Press(0, Screen.height / 2);
		Player.Run(2);
		Assert.True(Speed > 20, "left: " + Speed);
		Assert.True(bird.localScale.x < 0);
		Player.Press(Screen.width, Screen.height / 2);
		Player.Run(2);
		Assert.True(Speed < -20, "right: " + Speed);
		Assert.True(bird.localScale.x > 0);
		Player.Release();
		Player.Run(8);
		Assert.InRange(Speed, -27, -24);
	}

	// A bird joins every newBirdFrequency seconds, birds in contact push apart, an obstacle
	// kills the bird it hits, and the last death ends the game with its records saved.
	[Fact]
	public void BirdsJoinPushApartDieAndTheLastDeathEndsTheGame()
	{
		Load();
		Waves.pauseBetweenWaves = 100;
		StartRound();
		Ptaki.AddPtak(Ptaki.birds[0].transform.parent.gameObject);
		Player.Run(7.5f);
		Assert.Equal(2, Ptaki.birds.Count);
		Assert.True((Ptaki.birds[0].transform.position - Ptaki.birds[1].transform.position).magnitude >= 0.4f);
		Player.Run(1);
		Assert.Equal(3, Ptaki.birds.Count);
		Player.Run(1.5f);
		// Aimed where the newest bird will be when the obstacle reaches it: 25 degrees/s idle for ~2.7 s.
		PtakLogic doomed = Ptaki.birds[2];
		Waves.SpawnObstacle(67 - doomed.transform.parent.rotation.eulerAngles.z, 0, 1, 1);
		Player.Run(3.5f);
		Assert.DoesNotContain(doomed, Ptaki.birds);
		Assert.Equal(2, Ptaki.birds.Count);
		Assert.Equal("1", Shown("casualties_icon_no"));
		Assert.Equal("2", Shown("birds_icon_no"));
		Assert.Equal(PtakiLogic.GameState.PLAYING, Ptaki.gameState);
		DeathRing();
		Player.Run(4);
		Assert.Equal(PtakiLogic.GameState.GAME_OVER, Ptaki.gameState);
		Assert.Equal("GAME OVER", Shown("wave"));
		Assert.Equal("You've set a new record!", Shown("highscore"));
		Assert.Equal("Casualties: 3", Shown("casualties"));
		Assert.Equal(2, PlayerPrefs.GetInt("najWyn", 0));
		Assert.Equal(3, PlayerPrefs.GetInt("najPta", 0));
		Assert.Equal("Restart", Shown("restart"));
		Assert.True(Player.Tap("restart"));
		Player.Run(2);
		DeathRing();
		Player.Run(4);
		Assert.Equal("High Score: 2", Shown("highscore"));
		Assert.Equal("Casualties: 1", Shown("casualties"));
		// A quick game over kills the birds with no game over, also when it leads to no tutorial.
		Assert.True(Player.Tap("restart"));
		Player.Run(2);
		Ptaki.QuickGameOver(PtakiLogic.GameState.RESETING);
		Assert.Empty(Ptaki.birds);
		Assert.Equal(PtakiLogic.GameState.RESETING, Ptaki.gameState);
	}
}
