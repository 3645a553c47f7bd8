using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	// PrefVal: set and sum (OR) store at once, hasChanged since read, a confirmed copy beside it.
	[Fact]
	public void PrefValStoresChangesAndKeepsAConfirmedCopy()
	{
		var v = MyPrefs.GetVal("k", 2);
		Assert.Equal(2, v.get());
		Assert.False(v.hasChanged());
		v.set(4);
		v.sum(1);
		Assert.Equal(5, v.get());
		Assert.True(v.hasChanged());
		Assert.Equal(0, v.getConfirmed());
		v.confirm(4);
		Assert.Equal(4, v.getConfirmed());
		Assert.False(v.isConfirmed());
		v.confirm();
		Assert.True(v.isConfirmed());
		v.sum(4);
		Assert.Equal(5, v.get());
		var again = MyPrefs.GetVal("k", 2);
		Assert.Equal(5, again.get());
		Assert.False(again.hasChanged());
		Assert.True(again.isConfirmed());
		again.set(1);
		Assert.True(again.hasChanged());
		Assert.False(again.isConfirmed());
	}

	// A press a button claimed does not steer, even held on; the claim ends with the tap's frame.
	[Fact]
	public void ClaimedTapDoesNotSteerButTheNextPressDoes()
	{
		Load();
		var ptaki = Ptaki;
		Assert.True(Player.Tap("cfg2"));
		Player.Press(10, 10);
		Player.Run(0.5f);
		Assert.False(ptaki.keyPressed);
		Assert.False(Get<OnSidePress>("taptap").LastClickNotEnded());
		Player.Release();
		Player.Step();
		Player.Press(10, 10);
		Player.Step();
		Assert.True(ptaki.keyPressed);
		Assert.True(ptaki.keyLeftPressed);
	}

	// loop calls body every interval until it returns true, or at most count times, then calls then once.
	[Fact]
	public void LoopRepeatsUntilTrueOrCountThenCallsThen()
	{
		Load();
		MyMono mono = Get<StartLogic>("start2");
		int a = 0, aDone = 0, b = 0, bDone = 0;
		mono.loop(0.5f, () => ++a == 3, () => aDone++);
		mono.loop(2, 0.5f, () => { b++; return false; }, () => bDone++);
		Player.Run(0.4f);
		Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { a, aDone, b, bDone });
		Player.Run(0.7f);
		Assert.Equal(new[] { 2, 0, 2, 1 }, new[] { a, aDone, b, bDone });
		Player.Run(3);
		Assert.Equal(new[] { 3, 1, 2, 1 }, new[] { a, aDone, b, bDone });
	}

	// The side, the power from the distance to the middle, and the press's duration held and after.
	[Fact]
	public void SidePressTracksSidePowerAndDuration()
	{
		Load();
		var press = Get<OnSidePress>("taptap");
		var ptaki = Ptaki;
		float w = Screen.width;
		Player.Press(w * 0.4f, 100);
		Player.Run(1);
		Assert.True(press.LastClickWasOnLeft());
		Assert.True(press.LastClickNotEnded());
		Assert.InRange(press.GetLastClickDuration(), 0.95f, 1.05f);
		Assert.True(ptaki.keyPressed);
		Assert.True(ptaki.keyLeftPressed);
		Assert.InRange(ptaki.pressPower, 0.19f, 0.21f);
		Player.Press(w * 0.1f, 100);
		Player.Step();
		Assert.InRange(ptaki.pressPower, 0.79f, 0.81f);
		Player.Release();
		Player.Step();
		Player.Run(1);
		Assert.False(press.LastClickNotEnded());
		Assert.False(ptaki.keyPressed);
		Assert.InRange(press.GetLastClickDuration(), 1, 1.1f);
		Player.Press(w * 0.95f, 100);
		Player.Step();
		Assert.False(press.LastClickWasOnLeft());
		Assert.False(ptaki.keyLeftPressed);
		Assert.InRange(ptaki.pressPower, 0.89f, 0.91f);
		Assert.InRange(press.GetLastClickDuration(), 0, 0.03f);
	}

	// Pause stops time and brings the menu back; restart resumes the same round.
	[Fact]
	public void PauseFreezesTheRoundAndRestartResumesIt()
	{
		Load();
		StartRound();
		// No obstacle can hit the bird, so the round does not end by chance.
		Ptaki.birds[0].GetComponent<Collider2D>().enabled = false;
		Player.Press(Screen.width, 10);
		Player.Run(2);
		Player.Press(0, 10);
		Player.Run(4);
		var ptaki = Ptaki;
		var pause = Get<PauseLogic>("pause2");
		var obstacles = Get<WaveManager>("ptaki").obstacles;
		var birds = ptaki.birds.ToList();
		Assert.NotEqual("0", Shown("points"));
		Assert.True(Player.Tap("pause2"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(pause.isGamePaused());
		Player.Run(1);
		Assert.Equal("Restart", Shown("restart"));
		Assert.Equal("Help", Shown("help"));
		Assert.NotEmpty(obstacles);
		var at = obstacles.Select(o => o.transform.position).ToList();
		int points = int.Parse(Shown("points"));
		Player.Run(2);
		Assert.Equal(at, obstacles.Select(o => o.transform.position));
		Assert.Equal(points.ToString(), Shown("points"));
		Assert.True(Player.Tap("restart"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(pause.isGamePaused());
		Player.Step();
		Player.Press(0, 10);
		Player.Run(1);
		Assert.Equal(PtakiLogic.GameState.PLAYING, ptaki.gameState);
		Assert.Equal(birds, ptaki.birds.Take(birds.Count));
		Assert.Equal("Pause", Shown("pause2"));
		Player.Run(2);
		Assert.True(int.Parse(Shown("points")) > points);
	}
}
