using UnityEngine;
using Xunit;

public class WelcomeTests : Play
{
	// The camera fades in, music plays with its track number, credits roll, start is shown; the
	// options panel, with the track number, is hidden at once, not slid away.
	[Fact]
	public void WelcomeScreenFadesInPlaysMusicAndRollsCredits()
	{
		PlayerPrefs.SetInt("rak", 0);
		Player.Load(GameScene.Game);
		Player.Run(0.5f);
		Color fade = GameObject.Find("iTween Camera Fade").guiTexture.color;
		Assert.InRange(fade.a, 0.3f, 0.7f);
		Assert.True(Get<AudioSource>("music").isPlaying);
		Assert.Equal("1", Get<GUIText>("MusicNo").text);
		Assert.Null(Shown("MusicNo"));
		Assert.Equal("Start", Shown("start"));
		Player.Run(2.5f);
		Assert.Null(GameObject.Find("iTween Camera Fade"));
		Assert.Equal("Northgate Studios", Shown("title"));
		Player.Run(5);
		Assert.Equal("THE", Shown("the"));
		Assert.Equal("DODGERS", Shown("dodgers"));
	}
}
