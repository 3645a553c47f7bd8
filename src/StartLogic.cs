/*
 * Runs the start menu and its switch into play. Awake caches scene objects by name. Start fades
 * the camera in, starts the music and runs the credits coroutine after 1.5 s. Hide moves the menu
 * out of view and brings in the score ring, and Show reverses this; the hidden flag makes repeated
 * calls to either one do nothing. The class also cycles theme colours across the backdrop and
 * obstacles and shows the control tip.
 */
using UnityEngine;
using System;
using System.Collections;

public class StartLogic : MyMono {
	GameObject startButtons;
	GameObject startFamily;
	GameObject startObstacles;

	public int changeThemeEvery = 1000;

	GameObject gameCenter;
	GameObject center;
	GameObject ring;
	/// <summary>
	/// True while the menu is moved away. Hide and Show test it first, so they only run on a real
	/// change of state.
	/// </summary>
	public bool hidden;

	PtakiLogic ptakiLogic;
	GUIText pointsText;
	MenuPane optionsMenu;
	GUIText startText;
	GUIText restartText;

	GameObject [] colorableElements;
	WaveManager waveManager;
	MuzaManager muzaManager;
	GameObject controlTips;
	bool shownControlTip;
	public Color [] themesColors;
	int themesColorIndex;

	bool closeApp;

	TextManager touchesInfo;
	CfgLogic cfgButton;
	PauseLogic pauseButton;
	/// <summary>
	/// Target for the onComplete callbacks iTween calls by name in Hide.
	/// </summary>
	StartLogic mySelf;
	Ads ads;

	void Awake() {
		mySelf = this;
		muzaManager = Find<MuzaManager>("music");
		iTween.CameraFadeAdd();
		touchesInfo = Find<TextManager> ("controlTipInfo");
		controlTips = Find ("controlTips");
		GameObject ptaki = Find ("ptaki");
		cfgButton = Find<CfgLogic>("cfg2");
		pauseButton = Find<PauseLogic>("pause2");
		ptakiLogic = ptaki.GetComponent<PtakiLogic>();
		// The same "ptaki" object supplies both PtakiLogic and WaveManager.
		waveManager = Find<WaveManager>("ptaki");
		ads = Find<Ads>("mon");
		pointsText = Find<GUIText>("points");
		startText = Find<GUIText>("start");
		restartText = Find<GUIText>("restart");
		hide (controlTips);
		// SetColor tints these three objects.
		colorableElements = new GameObject [] { 
			Find ("tlo"), Find ("menubg"), Find ("center")
		};
		if (closeApp) {
			Application.Quit();
			throw new Exception();
		}
	}

	/// <summary>
	/// Steps the index before reading it, so the first call returns the second colour. With three
	/// colours, index 2 becomes 3 % 3 = 0 and wraps to the first. An empty themesColors makes the
	/// modulo divide by zero.
	/// </summary>
	public Color GetNextThemeColor() {
		themesColorIndex ++;
		themesColorIndex %= themesColors.Length;
		return themesColors [themesColorIndex];
	}

	/// <summary>
	/// Returns the first colour, and the next GetNextThemeColor call returns the second.
	/// </summary>
	public Color ResetThemeColor() {
		themesColorIndex = 0;
		return themesColors [themesColorIndex];
	}

	/// <summary>
	/// Each credit step checks the state again after its wait so the credits stop as soon as the
	/// game leaves WELCOME_SCREEN.
	/// </summary>
	IEnumerator credits () {
		// Each text stays up for 4 s. The first two gaps are 4 × 1.15 = 4.6 s, and the third is a
		// plain 4 s.
		float textStanding = 4f;
		float pauseTime = 4f;
		if (ptakiLogic.gameState == PtakiLogic.GameState.WELCOME_SCREEN) {
			TextManager title = Find<TextManager>("title");
			TextManager highscore = Find<TextManager>("highscore");
			highscore.FlashText("A\n\nProduction", textStanding);
			title.FlashText("Northgate Studios", textStanding);
			yield return new WaitForSeconds (pauseTime * 1.15f);
			if (ptakiLogic.gameState == PtakiLogic.GameState.WELCOME_SCREEN) {
				TextManager the = Find<TextManager>("the");
				TextManager dodgers = Find<TextManager>("dodgers");
				the.FlashText("THE", textStanding);
				dodgers.FlashText("DODGERS", textStanding);
				yield return new WaitForSeconds (pauseTime * 1.15f);
				if (ptakiLogic.gameState == PtakiLogic.GameState.WELCOME_SCREEN) {
					highscore.FlashText("Programming & Graphics", textStanding);
					title.FlashText("Jordan", textStanding);
					yield return new WaitForSeconds (pauseTime);
					if (ptakiLogic.gameState == PtakiLogic.GameState.WELCOME_SCREEN) {
						highscore.FlashText("Music & Sound FX", textStanding);
						title.FlashText("K.L.M", textStanding);
					}
				}
			}
		}
	}

	void Start () {
		AdMobPlugin.Login ();
		MuzaManager music = Find<MuzaManager>("music");
		music.Play ();
		// Relies on the fade overlay that Awake created with CameraFadeAdd. The fade runs for 1 s,
		// and the overlay is removed at 1.5 s, once the fade has finished.
		iTween.CameraFadeFrom (1f, 1f);
		delay (1.5f, () => {
			iTween.CameraFadeDestroy ();
			StartCoroutine(credits());
		});
		startButtons = Find("start_buttons");
		startFamily = Find ("start_family");
		startObstacles = Find ("start_obstacles");
		gameCenter = Find("game");
		center = Find("center");
		ring = Find("ring");
		optionsMenu = Find<MenuPane>("menubg");
		hide (pointsText.gameObject);
		hide (gameCenter);
		// Shrinks the centre to zero at once, so Hide can grow it to 0.85 later.
		iTween.ScaleTo(center, iTween.Hash("scale", Vector3.zero, "time", 0f));
	}

	public bool IsControlTipPresented() {
		// Any alpha above zero counts, so this is also true while the tip is fading in or out.
		return controlTips.GetComponentInChildren<GUIText>().color.a != 0 || ptakiLogic.gameState == PtakiLogic.GameState.TUTORIAL;
	}

	public void SwitchToWelcomeMode() {
		disable (restartText.gameObject);
		enable (startText.gameObject);
	}

	public void SwitchToGameMode() {
		// The start and restart labels swap one second later, while SwitchToWelcomeMode swaps them
		// at once.
		delay (1f, () => {
			enable (restartText.gameObject);
			disable (startText.gameObject);
		});
	}

	public void ShowControlTip (bool once) {
		// With once set, the tip shows only the first time on this instance.
		if (once && shownControlTip)
			return;

		shownControlTip = true;
		// Stops the tweens already running, so a fade from an earlier call cannot fight the new
		// ones.
		iTween.Stop (controlTips);
		touchesInfo.SetY (0.05f);
		touchesInfo.ResetText ();
		touchesInfo.FlashText ("Keep pressing the left or the right side\nof the screen to control birds flight", -1f);
		// The tip fades in over 2 s, and a fade-out starts at 3 s and lasts 3 s. Both ignore the
		// time scale, so they still run while the game is paused.
		iTween.FadeTo (controlTips, iTween.Hash ("alpha", 1f, "time", 2f, "ignoretimescale", true));
		iTween.FadeTo (controlTips, iTween.Hash ("alpha", 0f, "delay", 3f, "time", 3f, "easetype", iTween.EaseType.easeInQuad, "ignoretimescale", true));
	}

	public void HideControlTip() {
		iTween.Stop (controlTips);
		iTween.FadeTo (controlTips, iTween.Hash ("alpha", 0f, "time", 0.5f, "ignoretimescale", true));
	}

	public void SetColor (Color color) {
		foreach (GameObject element in colorableElements) {
			Color finalColor = color;
			// Colour times a float scales every channel, alpha included, so white (1,1,1,1)
			// becomes (0.5,0.5,0.5,0.5) on GUITexture elements.
			if (element.guiTexture != null) {
				finalColor *= 0.5f;
			}

			iTween.Stop(element);
			iTween.ColorTo (element, iTween.Hash ("color", finalColor, 
			                                      "time", 0.5f, 
			                                      "easetype", iTween.EaseType.easeInOutExpo));

		}

		// Obstacles get the full colour, and their running tweens are not stopped first.
		foreach (GameObject obstacle in waveManager.obstacles) {
			iTween.ColorTo (obstacle, iTween.Hash ("color", color, 
			                                      "time", 0.5f, 
			                                      "easetype", iTween.EaseType.easeInOutExpo));
		}
	}

	public void HideRing () {
		iTween.Stop(pointsText.gameObject);
		iTween.FadeTo (pointsText.gameObject, iTween.Hash ("amount", 0f, "time", 0.15f));
		iTween.Stop(center);
		iTween.FadeTo (center, iTween.Hash ("amount", 0f, "time", 0.5f));
		iTween.ScaleTo(center, iTween.Hash("scale", Vector3.zero, "time", 1f));
		iTween.Stop(ring);
		iTween.FadeTo (ring, iTween.Hash ("amount", 0f, "time", 0.5f));
	}

	/// <summary>
	/// Reactivates the family and obstacles that Hide's callbacks switched off, then slides back
	/// the obstacles, the family and the buttons at 0.15, 0.30 and 0.45 s. With showCenter false,
	/// only the buttons return, ignoring the time scale.
	/// </summary>
	public void Show (bool showCenter = true) {
		if (closeApp) {
			Application.Quit();
			throw new Exception();
		}
		if (!hidden)
			return;
		hidden = false;
		muzaManager.Duro ();
		HideControlTip ();
		cfgButton.ShowButton ();
		pauseButton.HideButton ();
		pauseButton.unpauseGame (false);
		ads.HideAds ();
		if (showCenter) {
			ptakiLogic.HideHud ();
			HideRing ();
			startFamily.SetActive (true);
			startObstacles.SetActive (true);
			delay (0.15f, () => {
				iTween.Stop(startObstacles);
				iTween.MoveTo(startObstacles, iTween.Hash("x", -2.4f, "y", 0.75f, "time", 1.5f));
				delay (0.15f, () => {
					iTween.Stop(startFamily);
					iTween.MoveTo(startFamily, iTween.Hash("y", 1f, "x", 0.2f, "time", 1.5f));
					delay (0.15f, () => {
						iTween.Stop(startButtons);
						iTween.MoveTo(startButtons, iTween.Hash("y", 0f, "x", 0f, "time", 1f));
					});
				});
			});
		} else {
			iTween.Stop(startButtons);
			iTween.MoveTo(startButtons, iTween.Hash("y", 0f, "x", 0f, "time", 1f, "ignoretimescale", true));
		}
	}

	/// <summary>
	/// Toggles only the button panel and leaves the centre and ring as they are.
	/// </summary>
	public void Switch() {
		if(hidden) 
			Show(false);
		else
			Hide(false);
	}

	/// <summary>
	/// iTween invokes these two by name through onComplete, so renaming one breaks the callback.
	/// </summary>
	void ObstaclesHidden () {
		startObstacles.SetActive(false);
	}

	void FamilyHidden () {
		startFamily.SetActive(false);
	}

	/// <summary>
	/// Always drops the buttons to y -0.4. With hideCenter set, it moves the family by (6,6) at
	/// 0.15 s and the obstacles by -6 on x at 0.30 s, and turns each off when its move ends. At
	/// 0.45 s it resets the score text to "0" and fades in the centre at scale 0.85 and the ring at
	/// alpha 0.35.
	/// </summary>
	public void Hide (bool hideCenter) {
		if (hidden)
			return;
		hidden = true;
		ads.ShowAds ();
		cfgButton.HideButton ();
		muzaManager.Piano ();
		ptakiLogic.HideTextInfo ();
		iTween.Stop(startButtons);
		iTween.MoveTo(startButtons, iTween.Hash("y", -0.4f, "x", 0f, "time", 1f, "ignoretimescale", true));
		if (hideCenter) {
			pauseButton.ShowButton();
			delay (0.15f, () => {
				iTween.Stop(startFamily);
				iTween.MoveBy(startFamily, iTween.Hash("y", 6f, "x", 6f, "time", 1.5f, "onComplete", "FamilyHidden", "onCompleteTarget", mySelf.gameObject));
				delay (0.15f, () => {
					iTween.Stop(startObstacles);
					iTween.MoveBy(startObstacles, iTween.Hash("x", -6f, "time", 1.5f, "onComplete", "ObstaclesHidden", "onCompleteTarget", mySelf.gameObject));
					delay (0.15f, () => {
						pointsText.text = "0";
						iTween.Stop(pointsText.gameObject);
						iTween.FadeTo (pointsText.gameObject, iTween.Hash ("amount", 1f, "time", 0.5f, "delay", 0.5f));
						iTween.Stop(center);
						iTween.FadeTo (center, iTween.Hash ("amount", 1f, "time", 1f));
						iTween.ScaleTo(center, iTween.Hash("scale", Vector3.one * 0.85f, "time", 1f));
						iTween.Stop(ring);
						iTween.FadeTo (ring, iTween.Hash ("amount", 0.35f, "time", 0.5f));
					});
				});
			});
		}
	}

	public bool isHidden() {
		return hidden;
	}

	/// <summary>
	/// Hides the menu with the centre shown, closes the options menu over 1 s and resets the game
	/// into RESETING.
	/// </summary>
	public void LetsStart () {
		Hide (true);
		optionsMenu.Hide(1f);
		ptakiLogic.ResetGame(PtakiLogic.GameState.RESETING);
	}

}
