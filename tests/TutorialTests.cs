using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : Play
{
	static int Rows(string name) { return Player.Labels().Count(l => l.StartsWith(name + "Text: ")); }

	static void Answer(string name)
	{
		Assert.True(Player.Tap(name));
		Player.Run(2);
	}

	static void Tip(string text, float seconds) { Until(() => (Shown("controlTipInfo") ?? "").StartsWith(text), seconds); }

	// Yes on the first start runs the guided steps up to the legends question; no then ends it.
	[Fact]
	public void FirstStartTutorialGuidesThroughEveryStep()
	{
		Load(tutorialPlayed: false);
		StartRound();
		Player.Run(1);
		Assert.Equal("Do you want to play tutorial?", Shown("adsQuestion"));
		Assert.Equal("No", Shown("no"));
		Answer("yes");
		Assert.Equal("Press the left side of the screen / for a few seconds.", Shown("controlTipInfo"));
		Player.Press(100, 100);
		Tip("OK. You can see that bird is flying / in counterclockwise direction.", 3);
		Player.Release();
		Tip("Now press the right side", 6);
		Player.Press(Screen.width - 100, 100);
		Tip("You can see that bird is flying / in clockwise direction.", 4);
		Player.Release();
		var waves = Get<WaveManager>("ptaki");
		Until(() => waves.obstacles.Count == 8, 5);
		// A hit bird is replaced and the wave sent again ("Try again.") until one gets through.
		Tip("Great! Now you know how to play.", 60);
		Until(() => Ptaki.birds.Count == 6, 15);
		Tip("Your birds can create poker figures.", 5);
		Tip("There are also some power-ups.", 7);
		foreach (string p in new[] { "clone", "shield", "fist", "slowmotion", "godmode" })
			Assert.NotNull(GameObject.Find(p + "(Clone)"));
		Until(() => waves.obstacles.Count == 13, 10);
		Tip("That's all. Thank you for attention.", 1);
		Until(() => Shown("adsQuestion") == "Do you want to read about / figures & power-ups?", 4);
		Assert.Equal(0, PlayerPrefs.GetInt("playedTutorial", 0));
		Answer("no");
		Assert.Equal("OK. Now let's start the real game!", Shown("controlTipInfo"));
		Player.Run(3);
		Assert.Equal(1, PlayerPrefs.GetInt("playedTutorial", 0));
		Assert.Equal("Restart", Shown("restart"));
		Assert.Equal(PtakiLogic.GameState.WELCOME_SCREEN, Ptaki.gameState);
		Assert.False(PlayerPrefs.HasKey("najWyn")); // tutorial points are no record
	}

	// No on the first start marks the tutorial played and starts the game with the control tip.
	[Fact]
	public void DecliningTheTutorialStartsTheGame()
	{
		Load(tutorialPlayed: false);
		StartRound();
		Player.Run(1);
		Answer("no");
		Assert.Equal(1, PlayerPrefs.GetInt("playedTutorial", 0));
		Assert.True(Get<Tutorial>("controlTips").HasPlayedTutorial());
		Assert.Equal(PtakiLogic.GameState.PLAYING, Ptaki.gameState);
		Assert.StartsWith("Keep pressing the left or the right side", Shown("controlTipInfo"));
		Player.Run(1);
		Assert.Equal("Incoming wave: Basic", Shown("next"));
	}

	// Help offers the tutorial again from the menu; no and no again bring the menu back.
	[Fact]
	public void HelpOffersTheTutorialAndNoReturnsToTheMenu()
	{
		Load();
		Assert.True(Player.Tap("help"));
		Player.Run(3);
		Assert.Null(Shown("start"));
		Assert.Equal("Do you want to play tutorial?", Shown("adsQuestion"));
		Answer("no");
		Assert.Equal("Do you want to read about / figures & power-ups?", Shown("adsQuestion"));
		Answer("no");
		Player.Run(1);
		Assert.Equal("Start", Shown("start"));
		Assert.Equal("Help", Shown("help"));
		Assert.Null(Shown("adsQuestion"));
		Assert.Equal(PtakiLogic.GameState.WELCOME_SCREEN, Ptaki.gameState);
		Assert.Empty(Ptaki.birds);
	}

	// Yes to the legends shows the nine figures with points, then the power-ups, then the menu.
	[Fact]
	public void LegendsShowFiguresThenPowerUpsThenTheMenu()
	{
		Load();
		Assert.True(Player.Tap("help"));
		Player.Run(3);
		Answer("no");
		Answer("yes");
		Assert.Equal(9, Rows("figureRow"));
		Assert.Contains("figureRowText: Royal Flush   +1000/+500", Player.Labels());
		Assert.Contains("figureRowText: Straight   +500/+250", Player.Labels());
		Assert.Contains("figureRowText: One Pair   +200/+100", Player.Labels());
		Assert.Equal(0, Rows("powerupRow"));
		Answer("yes");
		Assert.Equal(0, Rows("figureRow"));
		Assert.Equal(5, Rows("powerupRow"));
		Assert.Equal("d", Shown("powerupRow(Clone)"));
		Assert.Contains("powerupRowText: Clones a bird / when touched.", Player.Labels());
		Assert.Contains("powerupRowText: Makes a bird / invincible.", Player.Labels());
		Answer("yes");
		Assert.Equal(0, Rows("powerupRow"));
		Assert.Equal("Start", Shown("start"));
		Assert.Equal(PtakiLogic.GameState.WELCOME_SCREEN, Ptaki.gameState);
		// With no transition, ShowText shows the cleared message again at once.
		var tip = Get<TextManager>("controlTipInfo");
		tip.transitions = TextManager.TransitionType.NONE;
		tip.FlashText("Tip");
		tip.ClearText();
		Assert.Null(Shown("controlTipInfo"));
		tip.ShowText();
		Assert.Equal("Tip", Shown("controlTipInfo"));
	}
}
