using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is global: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scene as the program builds it, with fresh records and a fresh plugin.
public abstract class Play
{
	protected Play()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "dodgers-tests", Guid.NewGuid() + ".txt");
		AdMobPlugin.lines.Clear();
		AdMobPlugin.scores.Clear();
		AdMobPlugin.achievements.Clear();
		AdMobPlugin.signedIn = false;
		AdMobPlugin.failLoads = false;
		UnityEngine.Random.seed = 7;
	}

	// Loads the game; ads off and the tutorial played unless a test wants them.
	protected static void Load(bool ads = false, bool tutorialPlayed = true)
	{
		PlayerPrefs.SetInt("rak", ads ? 1 : 0);
		PlayerPrefs.SetInt("playedTutorial", tutorialPlayed ? 1 : 0);
		Player.Load(GameScene.Game);
		Player.Run(2);
	}

	// Taps start and waits until the first bird is in play.
	protected static void StartRound()
	{
		Assert.True(Player.Tap("start"));
		Player.Run(2);
	}

	// Steps frames until the condition holds, at most that many seconds.
	protected static void Until(Func<bool> done, float seconds)
	{
		for (float t = 0; !done(); t += Player.frameTime)
		{
			Assert.True(t < seconds);
			Player.Step();
		}
	}

	protected static string Shown(string name)
	{
		string line = Player.Labels().FirstOrDefault(l => l.StartsWith(name + ": "));
		return line == null ? null : line.Substring(name.Length + 2);
	}

	protected static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	protected static PtakiLogic Ptaki { get { return Get<PtakiLogic>("ptaki"); } }

	protected static WaveManager Waves { get { return Get<WaveManager>("ptaki"); } }

	// The angle of a thing on the ring: 0 up, growing clockwise, as WaveManager.CalculatePosition.
	protected static float Angle(Component c)
	{
		Vector3 p = c.transform.position;
		return (float)Math.Atan2(p.x, p.y) * Mathf.Rad2Deg;
	}

	protected static List<string> Plugin { get { return AdMobPlugin.lines; } }
}
