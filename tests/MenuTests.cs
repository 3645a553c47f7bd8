using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	static float X(string name) { return GameObject.Find(name).transform.position.x; }

	static void Options()
	{
		Assert.True(Player.Tap("cfg2"));
		Player.Run(1);
	}

	static void Tap(string name)
	{
		Assert.True(Player.Tap(name));
		Player.Run(0.1f);
	}

	// The cfg button slides the options in, spread across; the bottom buttons are spread; a round hides both.
	[Fact]
	public void OptionsSlideInSpreadAcrossAndHideWhenARoundStarts()
	{
		Load();
		var options = Get<MenuPane>("menubg");
		Assert.True(options.isHidden());
		Assert.Null(Shown("music"));
		string[] bottom = { "help", "share", "stats", "trophy", "rate" };
		float[] bottomX = { 0.17f, 0.335f, 0.5f, 0.665f, 0.83f };
		for (int i = 0; i < bottom.Length; i++)
			Assert.Equal(bottomX[i], X(bottom[i]), 3);
		// The bottom bar hides and comes back at the speed it is given, 0 at once.
		var bar = Get<MenuPane2>("buttonsbg");
		bar.Hide(0);
		Player.Step();
		Assert.Null(Shown("help"));
		bar.Show(0.5f);
		Player.Run(0.4f);
		Assert.Equal("Help", Shown("help"));
		Options();
		Assert.False(options.isHidden());
		Assert.Equal("Music", Shown("music"));
		Assert.Equal("Sound on", Shown("sound"));
		Assert.Equal("More games", Shown("others"));
		Assert.Null(Shown("noads"));
		Assert.Equal(0.31f, X("music"), 3);
		Assert.Equal(0.5f, X("sound"), 3);
		Assert.Equal(0.69f, X("others"), 3);
		StartRound();
		Assert.True(options.isHidden());
		Assert.Null(Shown("music"));
		Assert.Null(Shown("help"));
		Assert.Null(Shown("cfg2"));
	}

	// Music cycles 1, 2, 3, off and round again; the choice, off included, outlives a reload.
	[Fact]
	public void MusicCyclesTracksThenOffAndIsRemembered()
	{
		Load();
		Options();
		var music = Get<AudioSource>("music");
		Assert.Equal("1", Shown("MusicNo"));
		Tap("music");
		Assert.Equal("2", Shown("MusicNo"));
		Tap("music");
		Assert.Equal("3", Shown("MusicNo"));
		Tap("music");
		Assert.Null(Shown("MusicNo"));
		Assert.Equal("Music off", Shown("music"));
		Assert.False(music.isPlaying);
		Assert.Equal(-1, PlayerPrefs.GetInt("musicSelected", 0));
		Load();
		Options();
		Assert.Equal("Music off", Shown("music"));
		Assert.False(Get<AudioSource>("music").isPlaying);
		Tap("music");
		Tap("music");
		Assert.Equal("2", Shown("MusicNo"));
		Load();
		Assert.Equal("2", Get<GUIText>("MusicNo").text);
		Assert.True(Get<AudioSource>("music").isPlaying);
	}

	// The sound switch silences the click and brings it back, kept under its own type's key.
	[Fact]
	public void SoundSwitchTurnsEffectsOffAndOnAndIsRemembered()
	{
		PlayerPrefs.SetInt("OnMusic", 0);
		Load();
		Options();
		var click = Get<AudioSource>("onClick");
		Assert.True(click.isPlaying);
		Assert.Equal("Sound on", Shown("sound"));
		click.Stop();
		Tap("sound");
		Assert.Equal("Sound off", Shown("sound"));
		Assert.Equal(0, PlayerPrefs.GetInt("OnSoundFX", 1));
		Tap("music");
		Assert.False(click.isPlaying);
		Load();
		Options();
		click = Get<AudioSource>("onClick");
		Assert.False(click.isPlaying);
		Assert.Equal("Sound off", Shown("sound"));
		Tap("sound");
		Assert.Equal("Sound on", Shown("sound"));
		Assert.True(click.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("OnSoundFX", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("OnMusic", 1));
	}
}
