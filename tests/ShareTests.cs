using System.Linq;
using UnityEngine;
using Xunit;

public class ShareTests : Play
{
	const string Links = " iOS http://dodge.example/ios Android http://dodge.example/android WP8 http://dodge.example/wp8";

	// Plays rounds to game over until one sets a record (with the tests' seed, the second); returns the record.
	static int PlayARecord()
	{
		int before = Ptaki.najWyn;
		for (int round = 0; Ptaki.najWyn == before; round++)
		{
			Assert.True(round < 10);
			Assert.True(Player.Tap(round == 0 ? "start" : "restart"));
			Player.Run(2);
			while (Ptaki.gameState != PtakiLogic.GameState.GAME_OVER)
				Player.Step();
			Player.Run(2);
		}
		Assert.Equal("You've set a new record!", Shown("highscore"));
		Plugin.Clear();
		return Ptaki.najWyn;
	}

	// Share, Facebook and Twitter send the best score as it is at tap time; a tap during the pulse posts nothing.
	[Fact]
	public void ShareButtonsSendTheBestScoreOncePerPulse()
	{
		PlayerPrefs.SetInt("najWyn", 3);
		Load();
		int best = PlayARecord();
		Assert.True(best > 3);
		string message = "I've scored " + best + " points in #TheDodgeFamily" + Links;
		Assert.True(Player.Tap("share"));
		Assert.True(Player.Tap("share"));
		Assert.False(Player.Tap("facebook"));
		Assert.True(Player.Tap("cfg2"));
		Player.Run(1);
		Assert.True(Player.Tap("facebook"));
		Assert.True(Player.Tap("twitter"));
		Assert.True(Player.Tap("twitter"));
		Assert.True(Player.Tap("share"));
		Assert.Equal(new[] { "shared: Share your score using: " + message, "posted on Facebook: http://dodge.example/android",
			"posted on Twitter: " + message, "shared: Share your score using: " + message }, Plugin);
	}

	// The SMS button shares the record the last game set, not 0.
	[Fact]
	public void SmsSharesTheRecordJustSet()
	{
		Load();
		int best = PlayARecord();
		Assert.True(best > 0);
		Assert.True(Player.Tap("cfg2"));
		Player.Run(1);
		Assert.True(Player.Tap("sms"));
		Assert.Equal("shared: Share the score via: I've scored " + best + " points in The Dodge Family - http://dodge.example/android",
			Assert.Single(Plugin));
	}

	// Rate and more games open the store pages.
	[Fact]
	public void RateAndMoreGamesOpenTheStorePages()
	{
		Load();
		Plugin.Clear();
		Assert.True(Player.Tap("rate"));
		Assert.True(Player.Tap("cfg2"));
		Player.Run(1);
		Assert.True(Player.Tap("others"));
		Assert.Equal(new[] { "opened: amzn://apps/android?p=com.example.games.MrDodge",
			"opened: amzn://apps/android?p=com.example.games.MrDodge&showAll=1" }, Plugin);
	}
}
