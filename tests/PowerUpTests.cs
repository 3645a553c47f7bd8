using System;
using UnityEngine;
using Xunit;

public class PowerUpTests : Play
{
	static readonly string[] kinds = { "clone", "shield", "fist", "slowmotion", "godmode" };

	static int Points()
	{
		Player.Run(1);
		return int.Parse(Shown("points"));
	}

	// Starts a round with no waves, no new birds and the ring at rest; returns the bird's angle (0 up,
	// clockwise).
	static float StartStill()
	{
		Load();
		Waves.pauseBetweenWaves = Ptaki.newBirdFrequency = 1000;
		StartRound();
		Ptaki.idleDestinationSpeed = Ptaki.horizontal = 0;
		return Angle(Ptaki.birds[0]);
	}

	// Sends that kind of power-up 20 degrees clockwise of the angle, as the tutorial does; once it works,
	// the ring turns clockwise into it until a bird takes it (3 s at most), and stops.
	static PowerupLogic Send(int which, float angle)
	{
		Get<PowerUpManager>("ptaki").AddPowerUp(which, angle + 20, 0);
		var logic = GameObject.Find(kinds[which] + "(Clone)").GetComponent<PowerupLogic>();
		Until(() => logic.working, 3);
		Player.Press(Screen.width, 10);
		Until(() => logic.killed, 3);
		Player.Release();
		Ptaki.horizontal = 0;
		return logic;
	}

	// Now and then a power-up comes in from the circle, starts working near the ring and floats
	// there; an obstacle hitting it then destroys it.
	[Fact]
	public void PowerUpsAppearFlyInWorkNearTheRingAndObstaclesDestroyThem()
	{
		Load();
		Waves.pauseBetweenWaves = 1000;
		Get<PowerUpManager>("ptaki").powerUpFrequency = 3;
		StartRound();
		Player.Run(1);
		PowerupLogic found = null;
		for (int i = 0; i < 100 && found == null; i++)
		{
			Player.Step();
			foreach (string kind in kinds)
			{
				GameObject go = GameObject.Find(kind + "(Clone)");
				if (go != null)
					found = go.GetComponent<PowerupLogic>();
			}
		}
		Assert.NotNull(found);
		Assert.InRange(found.transform.position.magnitude, Waves.radius - 0.05f, Waves.radius);
		Assert.False(found.working);
		Player.Run(2.5f);
		Assert.True(found.working);
		float near = found.transform.position.magnitude;
		Assert.InRange(near, 1.55f, 1.65f);
		Player.Run(1);
		Assert.InRange(found.transform.position.magnitude, near - 0.05f, near + 0.05f);

		Waves.SpawnObstacle(Angle(found), 0, 1, 1);
		Player.Run(2.5f);
		Assert.True(found.killed);
		Assert.False(found.working);
		Player.Run(2);
		Assert.Null(GameObject.Find(found.name));
	}

	// A bird touching a clone gets a new bird, a shockwave wipes the obstacles out for a point each,
	// slow motion halves the time scale for 2.5 s of real time.
	[Fact]
	public void CloneShockwaveAndSlowMotion()
	{
		float angle = StartStill();
		Assert.True(Send(0, angle).killed);
		Assert.Equal(2, Ptaki.birds.Count);
		Player.Run(1);

		int before = Points();
		for (int i = 0; i < 3; i++)
			Waves.SpawnObstacle(angle + 180, i, 3, 1);
		Assert.True(Send(2, Angle(Ptaki.birds[0])).killed);
		Assert.Empty(Waves.obstacles);
		Assert.Equal(before + 3, Points());

		Assert.True(Send(3, Angle(Ptaki.birds[0])).killed);
		Assert.Equal(0.5f, Time.timeScale);
		Player.Run(2.4f);
		Assert.Equal(0.5f, Time.timeScale);
		Player.Run(0.2f);
		Assert.Equal(1f, Time.timeScale);
	}

	// A shield crushes the next obstacle and is gone; godmode wipes every obstacle out with 5 bonus
	// points each and runs out after 10 s.
	[Fact]
	public void ShieldTakesOneHitAndGodmodeRunsOut()
	{
		float angle = StartStill();
		PtakLogic bird = Ptaki.birds[0];
		Send(1, angle);
		Assert.Equal(PowerupLogic.PowerType.SHIELD, bird.powerType);
		angle = Angle(bird);
		int before = Points();
		GameObject obstacle = Waves.SpawnObstacle(angle, 0, 1, 1);
		Player.Run(3.5f);
		Assert.Equal("Garbage", obstacle.tag);
		Assert.Equal(PtakiLogic.GameState.PLAYING, Ptaki.gameState);
		Assert.Equal(PowerupLogic.PowerType.NONE, bird.powerType);
		Assert.Equal(before + 1, Points());

		Send(4, angle);
		Assert.Equal(PowerupLogic.PowerType.GODMODE, bird.powerType);
		angle = Angle(bird);
		Waves.SpawnObstacle(angle, 0, 1, 1);
		Waves.SpawnObstacle(angle, 0, 1, 1, 1);
		Player.Run(4);
		Assert.Equal("+5", Shown("figurePoints"));
		Assert.Empty(Waves.obstacles);
		Assert.Equal(before + 1 + 2 * (1 + 5), Points());
		Assert.Contains(bird, Ptaki.birds);
		Player.Run(4);
		Assert.Equal(PowerupLogic.PowerType.GODMODE, bird.powerType);
		Player.Run(2);
		Assert.Equal(PowerupLogic.PowerType.NONE, bird.powerType);
	}
}
