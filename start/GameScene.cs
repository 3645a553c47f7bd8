// The scenes, built in code in place of Unity scene files: only the objects the scripts look up by name,
// with the scripts attached and the field values they read. Labels sit in viewport units.
using System;
using UnityEngine;

public static class GameScene
{
	/// <summary>
	/// The parent is set before the position, so x and y are always world coordinates, which the
	/// position setter turns into local ones through the parent. For example, an icon row's "_no"
	/// child placed at x 0.12 under an icon at x 0.05 gets a local x of 0.07.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Label(string name, string text, float x, float y, GameObject parent = null)
	{
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<GUIText>().text = text;
		return go;
	}

	/// <summary>
	/// Starts with empty text and always carries a TextManager, so callers can fetch it with
	/// GetComponent&lt;TextManager&gt;() straight away, as for controlTipInfo and adsQuestion.
	/// </summary>
	static GameObject Text(string name, float x, float y, GameObject parent = null)
	{
		GameObject go = Label(name, "", x, y, parent);
		go.AddComponent<TextManager>();
		return go;
	}

	// A tappable label: TouchButton gives it the collider the engine's hit test would use.
	static GameObject Button(string name, string text, float x, float y, GameObject parent)
	{
		GameObject go = Label(name, text, x, y, parent);
		go.AddComponent<TouchButton>();
		return go;
	}

	// Something in the world with a sprite and a circle collider; a moving one has a Rigidbody2D.
	static GameObject Body(string name, string tag, float radius, GameObject parent = null, float y = 0, bool moving = true)
	{
		// Only y can be chosen and x is always 0, so each bird body sits 1.3 straight above its
		// pivot.
		GameObject go = Make(name, parent, 0, y);
		go.tag = tag;
		go.AddComponent<SpriteRenderer>().sprite = new Sprite();
		go.AddComponent<CircleCollider2D>().radius = radius;
		if (moving)
			go.AddComponent<Rigidbody2D>();
		return go;
	}

	/// <summary>
	/// Builds the whole game scene in one pass. Order matters wherever a later step looks an object
	/// up by name, because such a lookup only finds objects made earlier.
	/// </summary>
	public static void Game()
	{
		var ptaki = Make("ptaki");
		var ptakiLogic = ptaki.AddComponent<PtakiLogic>();
		ptaki.AddComponent<PointRotate>();
		var waveManager = ptaki.AddComponent<WaveManager>();
		var powerUps = ptaki.AddComponent<PowerUpManager>();
		ptakiLogic.deathColor = new Color(0.6f, 0.1f, 0.1f);
		ptakiLogic.wzorcePtakow = new GameObject[4];
		// Each of the four bird templates uses i as its ptakType. The pivot "bird"+i sits at the
		// origin with its "ptak"+i body as a child, and it is the pivot, not the body, that goes
		// through Player.Prefab into wzorcePtakow[i].
		for (int i = 0; i < 4; i++)
		{
			var pivot = Make("bird" + i);
			var bird = Body("ptak" + i, "Bird", 0.2f, pivot, 1.3f);
			bird.AddComponent<PtakLogic>().ptakType = i;
			bird.AddComponent<Floating>();
			ptakiLogic.wzorcePtakow[i] = Player.Prefab(pivot);
		}
		waveManager.obstacleTemplate = Player.Prefab(Body("obstacle", "Obstacle", 0.2f));
		waveManager.spriteTemplates = new Sprite[] { new Sprite(), new Sprite() };
		var kinds = new[] { PowerupLogic.PowerType.CLONE, PowerupLogic.PowerType.SHIELD, PowerupLogic.PowerType.FIST,
			PowerupLogic.PowerType.SLOWMOTION, PowerupLogic.PowerType.GODMODE };
		powerUps.powerUpTemplates = new GameObject[kinds.Length];
		// powerUpTemplates follows the order of kinds, so index 1 holds the SHIELD template. Each
		// object is named after its kind in lower case, for example "godmode".
		for (int i = 0; i < kinds.Length; i++)
		{
			var powerUp = Body(kinds[i].ToString().ToLower(), "Untagged", 0.2f);
			var logic = powerUp.AddComponent<PowerupLogic>();
			logic.powerType = kinds[i];
			// Only SHIELD and GODMODE get a powerAttribute, an object named like "shieldAttribute"
			// that holds a SpriteRenderer; the other kinds leave it unset.
			if (kinds[i] == PowerupLogic.PowerType.SHIELD || kinds[i] == PowerupLogic.PowerType.GODMODE)
			{
				var attribute = Make(kinds[i].ToString().ToLower() + "Attribute");
				attribute.AddComponent<SpriteRenderer>();
				logic.powerAttribute = Player.Prefab(attribute);
			}
			powerUp.AddComponent<Floating>().enabled = false;
			powerUps.powerUpTemplates[i] = Player.Prefab(powerUp);
		}
		Make("rotor").AddComponent<PointRotate>();
		var game = Make("game");
		// center is the only body made with moving false, so it gets a 0.35 collider but no
		// Rigidbody2D.
		Body("center", "Untagged", 0.35f, game, 0, false).AddComponent<CenterLogic>();
		Make("ring", game).AddComponent<SpriteRenderer>();
		Make("tlo", null, 0.5f, 0.5f).AddComponent<GUITexture>();

		var soundFx = Make("soundFx");
		soundFx.AddComponent<SoundManager>();
		// Each entry becomes a child of soundFx with exactly that name and its own AudioSource.
		foreach (string source in new[] { "onHit1", "onHit2", "onSpawn", "onGround1", "onGround2", "onGround3", "onTransition",
			"onGameOver", "onWing", "onPentagram", "onQuadHit", "onShieldHit", "onRunOut", "onShield", "onFlash", "onQuad",
			"onClone", "onPoint", "onTalk", "onClick", "onWave" })
			Make(source, soundFx).AddComponent<AudioSource>();

		var ads = Make("mon").AddComponent<Ads>();
		ads.useChartboost = true;
		ads.useBanners = true;
		// The ad test buttons: cache a Chartboost ad, show one, and one that only takes the tap.
		Label("cacheAd", "Cache ad", 0.3f, 0.02f).AddComponent<ShareLogic>();
		Label("showAd", "Show ad", 0.5f, 0.02f).AddComponent<StatsLogic>();
		Label("rateAd", "Rate ad", 0.7f, 0.02f).AddComponent<RateLogic>();

		// All four theme colours are opaque because the three-argument Color sets alpha to 1.
		Make("start2").AddComponent<StartLogic>().themesColors = new[] {
			new Color(0.2f, 0.4f, 0.8f), new Color(0.2f, 0.7f, 0.3f), new Color(0.8f, 0.6f, 0.2f), new Color(0.6f, 0.3f, 0.7f) };
		var buttons = Make("start_buttons");
		buttons.AddComponent<DistributeButtons>();
		// start and restart share one spot and both carry RestartLogic; only restart is flagged
		// startHidden.
		Button("start", "Start", 0.5f, 0.3f, buttons).AddComponent<RestartLogic>();
		Button("restart", "Restart", 0.5f, 0.3f, buttons).AddComponent<RestartLogic>().startHidden = true;
		// The remaining menu buttons all start at x 0 and y 0.1 under start_buttons, next to a
		// buttonsbg bar whose MenuPane2 has fromDown set.
		Button("help", "Help", 0, 0.1f, buttons).AddComponent<HelpLogic>();
		Button("share", "Share", 0, 0.1f, buttons).AddComponent<OnShare>();
		Button("stats", "Stats", 0, 0.1f, buttons).AddComponent<OnStats>();
		Button("trophy", "Trophy", 0, 0.1f, buttons).AddComponent<OnTrophy>();
		Button("rate", "Rate", 0, 0.1f, buttons).AddComponent<OnRate>();
		var bar = Make("buttonsbg", buttons, 0, 0);
		bar.AddComponent<GUITexture>();
		bar.AddComponent<MenuPane2>().fromDown = true;
		Make("start_family");
		Make("start_obstacles");

		var cfg = Button("cfg2", "Options", 0.85f, 0.95f, null);
		cfg.AddComponent<TextManager>().startClear = false;
		cfg.AddComponent<CfgLogic>();
		var pause = Button("pause2", "Pause", 0.15f, 0.95f, null);
		pause.AddComponent<TextManager>();
		pause.AddComponent<PauseLogic>();

		var options = Make("options");
		Make("menubg", options).AddComponent<MenuPane>();
		var music = Label("music", "", 0, 0.9f, options);
		var muza = music.AddComponent<MuzaManager>();
		muza.muza = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
		muza.audios = music.AddComponent<AudioSource>();
		muza.onState = "Music";
		muza.offState = "Music off";
		Label("MusicNo", "", 0.25f, 0.87f, options);
		var sound = Label("sound", "", 0, 0.9f, options).AddComponent<OnSoundFX>();
		sound.OnState = "Sound on";
		sound.OffState = "Sound off";
		Label("others", "More games", 0, 0.9f, options).AddComponent<OnOther>();
		Label("noads", "No ads", 0.5f, 0.85f, options);
		Label("facebook", "Facebook", 0.25f, 0.82f, options).AddComponent<OnFacebook>();
		Label("twitter", "Twitter", 0.5f, 0.82f, options).AddComponent<OnTwitter>();
		Label("sms", "SMS", 0.75f, 0.82f, options).AddComponent<OnSMSShare>();
		// This loop must stay after every object it names has been created. Find only returns
		// objects already in the scene and active, and a null result would throw on AddComponent.
		// Find also takes the first match, so these names must stay unique.
		foreach (string name in new[] { "share", "stats", "trophy", "rate", "others", "facebook", "twitter", "sms" })
			GameObject.Find(name).AddComponent<TextChanger>();

		// texts and heights are parallel arrays read by the same index, so heights needs at least
		// as many entries as texts. For example, "next" is placed at y 0.72.
		string[] texts = { "wave", "next", "title", "highscore", "casualties", "the", "dodgers", "figuresChecker", "figureInfo", "figureExample" };
		float[] heights = { 0.78f, 0.72f, 0.8f, 0.7f, 0.62f, 0.76f, 0.68f, 0.2f, 0.3f, 0.25f };
		for (int i = 0; i < texts.Length; i++)
			Text(texts[i], 0.5f, heights[i]);
		Label("points", "0", 0.5f, 0.5f);
		Label("figurePoints", "", 0.5f, 0.56f).AddComponent<FigurePoints>();
		string[] icons = { "casualties_icon", "x", "birds_icon", "b", "figures_icon", "f" };
		// icons holds name and text pairs, so i steps by 2 and the rows land at y 0.9, 0.86 and
		// 0.82. The text set here replaces the empty one that Text gave.
		for (int i = 0; i < icons.Length; i += 2)
		{
			GameObject icon = Text(icons[i], 0.05f, 0.9f - i * 0.02f);
			icon.guiText.text = icons[i + 1];
			icon.AddComponent<MetaPoints>();
			Text(icons[i] + "_no", 0.12f, 0.9f - i * 0.02f, icon);
		}

		var tips = Make("controlTips");
		tips.AddComponent<Tutorial>();
		Make("2touches", tips).AddComponent<SpriteRenderer>();
		Text("controlTipInfo", 0.5f, 0.05f, tips).GetComponent<TextManager>().transitions = TextManager.TransitionType.FADE_IN_OUT;
		Make("taptap").AddComponent<OnSidePress>();
		Text("tutorialQuestion", 0.5f, 0.6f);
		var question = Text("adsQuestion", 0.5f, 0.6f);
		question.GetComponent<TextManager>().transitions = TextManager.TransitionType.FADE_IN_OUT;
		var dialog = question.AddComponent<AdsQuestionLogic>();
		// Both answers are children of the question object, and each is returned from Answer
		// already wired as positive or negative.
		dialog.positive = Answer("yes", "Yes", true, question);
		dialog.negative = Answer("no", "No", false, question);

		var figuresLegend = Make("FiguresLegend");
		// Each legend gets a template row of its own (see Row) as a child, and then a GUIText and
		// a TextManager on the legend object itself.
		figuresLegend.AddComponent<CreateFiguresLegend>().template = Row("figureRow", figuresLegend, 0.55f);
		figuresLegend.AddComponent<GUIText>();
		figuresLegend.AddComponent<TextManager>();
		var powerupLegend = Make("PowerupLegend");
		powerupLegend.AddComponent<CreatePowerupLegend>().template = Row("powerupRow", powerupLegend, 0.45f);
		powerupLegend.AddComponent<GUIText>();
		powerupLegend.AddComponent<TextManager>();
	}

	/// <summary>
	/// Both answer scripts on the button get the same positiveAnswer. Only the AdsAnswer is
	/// returned, and AdsQuestionLogic holds it.
	/// </summary>
	static AdsAnswer Answer(string name, string text, bool positive, GameObject dialog)
	{
		GameObject go = Button(name, text, 0.5f, 0.5f, dialog);
		var answer = go.AddComponent<AdsAnswer>();
		answer.positiveAnswer = positive;
		go.AddComponent<TutorialAnswer>().positiveAnswer = positive;
		return answer;
	}

	// A legend row: a symbol, and beside it the text.
	static GameObject Row(string name, GameObject legend, float textX)
	{
		// The row's symbol label sits at x 0.2 and its text child at textX: 0.55 in the figure
		// legend and 0.45 in the power-up legend.
		GameObject row = Label(name, "", 0.2f, 0.5f, legend);
		Label(name + "Text", "", textX, 0.5f, row);
		return row;
	}

	// The plugin's test scene. Its host's part, as the phone app would do, answers StaticInterop's events.
	public static void Plugin()
	{
		Make("label").AddComponent<AdmobForWP8Test>();
		var request = Label("request", "Request ad", 0.3f, 0.2f);
		request.AddComponent<ClickedRequest>();
		request.AddComponent<ClickedStartAd>();
		Label("show", "Show ad", 0.7f, 0.2f).AddComponent<ClickedShow>();
		// Removing each handler before adding it leaves a single subscription even if Plugin runs
		// again, because removing a handler that is not subscribed does nothing for an ordinary
		// event.
		StaticInterop.RequestAd -= HostRequest;
		StaticInterop.RequestAd += HostRequest;
		StaticInterop.ShowAd -= HostShow;
		StaticInterop.ShowAd += HostShow;
	}

	/// <summary>
	/// Both host handlers only print a line, naming the ad unit id that StaticInterop reports.
	/// </summary>
	static void HostRequest(object sender, EventArgs e) { Console.WriteLine("host: ad requested for " + StaticInterop.GetAddUnitID()); }
	static void HostShow(object sender, EventArgs e) { Console.WriteLine("host: ad shown for " + StaticInterop.GetAddUnitID()); }
}
