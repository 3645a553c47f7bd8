using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests : Play
{
	// Steps frames until the plugin has said that line n times; returns the time.
	static float Until(string line, int n = 1)
	{
		Until(() => Plugin.Count(l => l == line) >= n, 10000 * Player.frameTime);
		return Time.time;
	}

	static bool MenuShown { get { return !Get<StartLogic>("start2").hidden; } }

	static void PlayToGameOver()
	{
		for (int i = 0; !MenuShown; i++)
		{
			Assert.True(i < 10000);
			Player.Step();
		}
	}

	// Chartboost and AdMob fail, so a banner is loaded.
	static void LoadBanner()
	{
		AdMobPlugin.failLoads = true;
		Load(ads: true);
		Until("ad failed to load: Interstitial");
		AdMobPlugin.failLoads = false;
		Until("ad loaded: SmartBanner");
	}

	// The first ad is requested from Chartboost a third of adFequency after start; once loaded it is shown on the start tap,
	// which then does not start the round; the next tap does.
	[Fact]
	public void LoadedInterstitialIsShownOnTheStartTapInsteadOfStarting()
	{
		Load(ads: true);
		float begin = Time.time - 2;
		Assert.InRange(Until("ad requested: chartboost") - begin, 14.9f, 15.1f);
		Until("ad loaded: chartboost");
		Assert.True(Player.Tap("start"));
		Assert.Contains("chartboost ad shown", Plugin);
		Player.Run(2);
		Assert.True(MenuShown);
		StartRound();
		Assert.False(MenuShown);
		Assert.Equal(PtakiLogic.GameState.PLAYING, Ptaki.gameState);
	}

	// A failed load tries the next network after its delay: Chartboost then AdMob after 10 s, AdMob then a banner after adFequency / 2.
	// A banner shows while the menu is away and reports a click only when clicked; then Chartboost is asked again after adFequency.
	[Fact]
	public void FailedLoadsTryTheNextNetworkAndABannerShowsWhileTheMenuIsAway()
	{
		AdMobPlugin.failLoads = true;
		Load(ads: true);
		float failed = Until("ad failed to load: chartboost");
		Assert.InRange(Until("ad requested: Interstitial") - failed, 9.9f, 10.1f);
		failed = Until("ad failed to load: Interstitial");
		AdMobPlugin.failLoads = false;
		Assert.InRange(Until("ad requested: SmartBanner") - failed, 22.4f, 22.6f);
		Until("ad loaded: SmartBanner");
		Assert.DoesNotContain("banner shown", Plugin);
		StartRound();
		Assert.False(MenuShown);
		Assert.Contains("banner shown", Plugin);
		Player.Run(0.5f);
		Assert.False(MenuShown);
		Assert.DoesNotContain("banner clicked", Plugin);
		AdMobPlugin.ClickBanner();
		float clicked = Time.time;
		Assert.Equal(new[] { "banner clicked", "banner hidden" }, Plugin.Skip(Plugin.Count - 2));
		Assert.InRange(Until("ad requested: chartboost", 2) - clicked, 44.9f, 45.1f);
	}

	// A banner is hidden when the menu comes back but kept until adFequency has passed since it was first shown; then it is retired
	// and Chartboost is asked again after adFequency.
	[Fact]
	public void BannerIsRetiredOnlyAfterItsTime()
	{
		LoadBanner();
		StartRound();
		float shown = Until("banner shown");
		PlayToGameOver();
		Assert.InRange(Until("banner hidden") - shown, 0, 44);
		Player.Run(45);
		Assert.True(Player.Tap("restart"));
		Until("banner shown", 2);
		Assert.DoesNotContain("ad requested: chartboost", Plugin.Skip(Plugin.IndexOf("ad loaded: SmartBanner")));
		PlayToGameOver();
		float retired = Until("banner hidden", 2);
		Assert.InRange(Until("ad requested: chartboost", 2) - retired, 44.9f, 45.1f);
	}

	// Ads.HasReadyAd and ConsumeAd: a failed load leaves nothing ready; a loaded interstitial is consumed once; a banner is never
	// ready; a later run asks for the first ad 1.25 s after start.
	[Fact]
	public void ReadyAdRules()
	{
		PlayerPrefs.SetInt("rft", 0);
		AdMobPlugin.failLoads = true;
		Load(ads: true);
		Ads ads = Get<Ads>("mon");
		Assert.Contains("ad requested: chartboost", Plugin);
		Until("ad failed to load: chartboost");
		Assert.False(ads.HasReadyAd());
		Assert.False(ads.ConsumeAd());
		AdMobPlugin.failLoads = false;
		Until("ad loaded: Interstitial");
		Assert.True(ads.HasReadyAd());
		Assert.True(ads.ConsumeAd());
		Assert.Equal(new[] { "interstitial shown", "interstitial closed" }, Plugin.Skip(Plugin.Count - 2));
		Assert.False(ads.HasReadyAd());
		Assert.False(ads.ConsumeAd());
		Until("ad loaded: SmartBanner");
		Assert.False(ads.HasReadyAd());
		Assert.False(ads.ConsumeAd());
	}

	// With "rak" 0 no ad is requested or shown, and start starts the round.
	[Fact]
	public void AdsAreOffWhenRakIsZero()
	{
		Load();
		Player.Run(60);
		StartRound();
		Player.Run(60);
		Assert.DoesNotContain(Plugin, l => l.StartsWith("ad ") || l.Contains("shown"));
	}

	// The ad test buttons: one caches a Chartboost ad, the other shows one.
	[Fact]
	public void TestButtonsCacheAndShowAChartboostAd()
	{
		Load();
		Assert.True(Player.Tap("cacheAd"));
		Until("ad loaded: chartboost");
		Assert.True(Player.Tap("showAd"));
		Assert.Equal(new[] { "ad requested: chartboost", "ad loaded: chartboost", "chartboost ad shown", "chartboost ad closed" },
			Plugin.Where(l => l.StartsWith("ad ") || l.StartsWith("chartboost ad")));
	}

	// The plugin's scene draws the device name; request and show raise StaticInterop's events, which the host answers.
	[Fact]
	public void PluginSceneShowsTheDeviceNameAndPassesTapsToTheHost()
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Player.Load(GameScene.Plugin);
			Player.Step();
			Assert.Contains("GUI: Fake Name", Player.Labels());
			Assert.True(Player.Tap("request"));
			Assert.True(Player.Tap("show"));
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Equal(new[] { "host: ad requested for YOUR_AD_UNIT_ID", "host: ad shown for YOUR_AD_UNIT_ID" },
			output.ToString().Split('\n').Select(l => l.TrimEnd()).Where(l => l.StartsWith("host:")));
	}
}
