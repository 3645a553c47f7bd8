// Stand-in for the ads, sharing and game-services plugin: no ad network, store or game service is reached.
// It prints one line for each thing it is asked to do, loads ads as a test ad would (failLoads makes them
// fail), signs in only through Authenticate, and keeps the scores and achievements it accepted.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class AdMobPlugin
{
	public enum AdSize { SmartBanner, Interstitial }

	public delegate void OnShowChartboostAd(bool clicked);
	public delegate void OnResult(bool success);

	public static bool failLoads;
	public static bool signedIn;
	public static readonly List<string> lines = new List<string>();
	public static readonly Dictionary<string, int> scores = new Dictionary<string, int>();
	public static readonly List<string> achievements = new List<string>();
	static AdSize viewSize;
	static OnResult bannerClick;

	static void Say(string line)
	{
		lines.Add(line);
		Console.WriteLine("plugin: " + line);
	}

	public static void InitChartboost(string appId, string appSignature) { Say("chartboost started"); }
	public static void RemoveChartboost() { Say("chartboost removed"); }

	public static void CreateBannerView(string adUnitId, AdSize size, bool atTop)
	{
		viewSize = size;
		Say("ad view created: " + size);
	}

	// A test ad arrives a second later.
	static void Load(MonoBehaviour owner, string what, OnResult done)
	{
		Say("ad requested: " + what);
		owner.StartCoroutine(Arrive(what, done));
	}

	static IEnumerator Arrive(string what, OnResult done)
	{
		yield return new WaitForSeconds(1);
		Say(failLoads ? "ad failed to load: " + what : "ad loaded: " + what);
		done(!failLoads);
	}

	public static void RequestBannerAd(MonoBehaviour owner, bool testing, string testDeviceId, OnResult done) { Load(owner, viewSize.ToString(), done); }
	public static void RequestChartboostAd(MonoBehaviour owner, OnResult done) { Load(owner, "chartboost", done); }
	public static void RequestiAdInterstitial(MonoBehaviour owner, OnResult done) { Load(owner, "iAd interstitial", done); }
	public static void RequestiAdBanner(MonoBehaviour owner, OnResult done) { Load(owner, "iAd banner", done); }

	// An interstitial is closed by the player at once; a banner stays until it is clicked or hidden.
	public static void ShowBannerView(OnResult closed)
	{
		if (viewSize == AdSize.Interstitial)
		{
			Say("interstitial shown");
			Say("interstitial closed");
			closed(false);
		}
		else
		{
			Say("banner shown");
			bannerClick = closed;
		}
	}

	public static void HideBannerView()
	{
		bannerClick = null;
		Say("banner hidden");
	}

	public static void ShowiAdBanner(OnResult closed)
	{
		Say("iAd banner shown");
		bannerClick = closed;
	}

	public static void HideiAdBanner()
	{
		bannerClick = null;
		Say("iAd banner hidden");
	}

	public static void ShowChartboostAd(OnShowChartboostAd closed)
	{
		Say("chartboost ad shown");
		Say("chartboost ad closed");
		closed(false);
	}

	// The player clicks the banner that is shown.
	public static void ClickBanner()
	{
		OnResult click = bannerClick;
		bannerClick = null;
		if (click != null)
		{
			Say("banner clicked");
			click(true);
		}
	}

	public static void Login() { Say("login: not signed in"); }

	public static void Authenticate(OnResult done)
	{
		signedIn = true;
		Say("signed in");
		done(true);
	}

	public static bool IsAuthenticated() { return signedIn; }

	public static void Score(string leaderboardId, int value, OnResult done)
	{
		if (signedIn)
			scores[leaderboardId] = value;
		Say((signedIn ? "score submitted: " : "score refused: ") + leaderboardId + " " + value);
		done(signedIn);
	}

	public static void UnlockAchievement(string achievementId, OnResult done)
	{
		if (signedIn && !achievements.Contains(achievementId))
			achievements.Add(achievementId);
		Say((signedIn ? "achievement unlocked: " : "achievement refused: ") + achievementId);
		done(signedIn);
	}

	public static void SetDefaultLeaderboard(string leaderboardId, bool ascending) { Say("default leaderboard: " + leaderboardId); }

	public static void ShowLeaderboard(string leaderboardId)
	{
		var shown = new List<string>();
		foreach (var kv in scores)
			shown.Add(kv.Key + " " + kv.Value);
		Say("leaderboard shown: " + string.Join(", ", shown));
	}

	public static void ShowAchievements() { Say("achievements shown: " + string.Join(", ", achievements)); }

	public static bool HasLeaderboard() { return true; }
	public static bool HasFacebook() { return true; }
	public static bool HasTwitter() { return true; }

	public static void Share(string title, string message) { Say("shared: " + title + ": " + message); }
	public static void PostOnFacebook(string url) { Say("posted on Facebook: " + url); }
	public static void PostOnTwitter(string message) { Say("posted on Twitter: " + message); }
	public static void OpenURL(string url) { Say("opened: " + url); }
}
