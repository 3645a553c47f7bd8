using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests : Play
{
	// The first wave is announced and spawns five obstacles on the circle, 30 degrees apart, that
	// fly straight to the centre; there each scores a point per bird (two birds here, steered clear),
	// the counter ticks up and the theme colour changes every changeThemeEvery points.
	[Fact]
	public void WavesAreAnnouncedAndObstaclesReachingTheCentreScore()
	{
		Load();
		StartLogic start = Get<StartLogic>("start2");
		start.changeThemeEvery = 4;
		Assert.True(Player.Tap("start"));
		Ptaki.AddPtak(); // a second bird flies in beside the first
		while (Waves.obstacles.Count == 0)
			Player.Step();
		List<GameObject> wave = Waves.obstacles.ToList();
		Vector3[] spawned = wave.Select(o => o.transform.position).ToArray();
		Assert.Equal(5, wave.Count);
		for (int i = 0; i < 5; i++)
		{
			Assert.InRange(spawned[i].magnitude, Waves.radius - 0.05f, Waves.radius);
			if (i > 0)
				Assert.InRange((Angle(wave[i].transform) - Angle(wave[i - 1].transform) + 360) % 360, 29.9f, 30.1f);
		}
		Assert.Equal(start.themesColors[0], Ptaki.currentThemeColor);

		Player.Press(Screen.width, 100); // turns the birds away from this wave
		Player.Run(1);
		Assert.Equal("Incoming wave: Basic", Shown("next"));
		Assert.Equal("Wave 1", Shown("wave"));
		for (int i = 0; i < 5; i++)
		{
			Vector3 p = wave[i].transform.position;
			Assert.InRange(p.magnitude, spawned[i].magnitude - 1.05f, spawned[i].magnitude - 0.95f);
			Assert.InRange((p.normalized - spawned[i].normalized).magnitude, 0, 0.01f);
		}
		var shown = new List<string>();
		for (int i = 0; i < 200 && Shown("points") != "10"; i++)
		{
			Player.Step();
			if (!shown.Contains(Shown("points")))
				shown.Add(Shown("points"));
		}
		Player.Release();
		Assert.Equal(new[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" }, shown);
		Assert.Equal(2, Ptaki.birds.Count);
		Assert.Equal(start.themesColors[2], Ptaki.currentThemeColor);
	}

	// The wave generator works in rounds (5, 7, 10, 14, 20, 29 waves): each opens with the next three
	// wave types in order, then picks among those met so far; the opening wave is flagged as opening
	// and numbered by round; within a round no wave follows itself; each spawn angle turns from the
	// last by -150 plus 0 to 45 degrees in steps of 15.
	[Fact]
	public void WavesComeInRoundsOfNewTypesAndNeverRepeatBackToBackWithinARound()
	{
		Load();
		for (int seed = 0; seed < 12; seed++)
		{
			UnityEngine.Random.seed = seed;
			var rounds = new List<List<Type>>();
			IWave last = null;
			float lastAngle = 0;
			foreach (IWave wave in Waves.MakeNextWave().Take(200))
			{
				if (!wave.isOpening)
					Assert.NotSame(last, wave);
				if (last != null)
					Assert.Contains((lastAngle - wave.nextAngle + 720) % 360, new[] { 150f, 135f, 120f, 105f });
				if (wave.isOpening)
					rounds.Add(new List<Type>());
				Assert.Equal(rounds.Count, wave.waveNumber);
				rounds.Last().Add(wave.GetType());
				last = wave;
				lastAngle = wave.nextAngle;
			}
			Assert.Equal(new[] { 5, 7, 10, 14, 20, 29 }, rounds.Take(6).Select(r => r.Count));
			var known = new List<Type>();
			foreach (List<Type> round in rounds.Take(6))
			{
				Assert.Empty(round.Take(3).Intersect(known));
				known.AddRange(round.Take(3).Distinct());
				Assert.Equal(known.Count, known.Union(round).Count());
			}
			Assert.Equal(new[] { typeof(SimpleWave), typeof(HalfCircleWave), typeof(CircleWave), typeof(TwinsWave),
				typeof(ZigZagWave), typeof(SpiralWave), typeof(ToothWave), typeof(DuetWave), typeof(QuatroWave),
				typeof(TripleDuoWave), typeof(TicTacWave), typeof(WallWave), typeof(TreesWave), typeof(TripleWave),
				typeof(FourStepsWave), typeof(DuoSpiralWave), typeof(RainWave), typeof(PongoPongoWave) }, known);
		}
	}

	// Angle 0 points up and angles grow clockwise; a formation is centred on the angle with
	// `distribution` degrees between its elements, on the circle of `radius`.
	[Fact]
	public void PositionsSitOnTheCircleClockwiseFromTheTop()
	{
		Load();
		WaveManager waves = Waves;
		waves.radius = 2;
		float r3 = (float)Math.Sqrt(3), r2 = (float)Math.Sqrt(2);
		Assert.Equal(new Vector3(0, 2, 0), waves.CalculatePosition(0, 0, 1));
		Assert.Equal(new Vector3(2, 0, 0), waves.CalculatePosition(90, 0, 1));
		Assert.Equal(new Vector3(-2, 0, 0), waves.CalculatePosition(270, 1, 3));
		Assert.Equal(new Vector3(-1, r3, 0), waves.CalculatePosition(0, 0, 3));
		Assert.Equal(new Vector3(1, r3, 0), waves.CalculatePosition(0, 2, 3));
		waves.distribution = 90;
		Assert.Equal(new Vector3(-r2, r2, 0), waves.CalculatePosition(0, 0, 2));
		Assert.Equal(new Vector3(r2, r2, 0), waves.CalculatePosition(0, 1, 2));
	}
}
