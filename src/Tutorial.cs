/*
 * Runs the interactive tutorial as a chain of timed callbacks: it asks whether to play, then
 * teaches left and right presses, dodging obstacles, keeping birds grouped, poker figures and
 * power-ups, and finally offers the legends. Start looks up every scene object the steps use and
 * reads the saved flag, so StartTutorial must come after it. Each step is scheduled from inside
 * the one before it through delay and loop, so the nesting fixes the order. Declining the
 * tutorial, or finishing it and then declining the legends, stores playedTutorial = 1 in MyPrefs.
 */
using UnityEngine;

public class Tutorial : MyMono {

    /// <summary>
    /// Vertical positions for touchesInfo: upY for the press instructions, evenHigherY for the
    /// power-up text.
    /// </summary>
    float upY = 0.7f, evenHigherY = 0.8f;
	OnSidePress clickTrack;
	SpriteRenderer touchesSprite;
	TextManager touchesInfo;
	GameObject controlTips;
	WaveManager waveManager;
	PtakiLogic ptakiLogic;
	/// <summary>
	/// In-memory copy of the saved flag, set together with MyPrefs whenever the flag is stored.
	/// </summary>
	bool playedTutorial;
	StartLogic startLogic;
	MenuPane optionsMenu;
	TextManager tutorialQuestion;
	PauseLogic pauseLogic;
	SoundManager soundManager;
	AdsQuestionLogic question;
	PowerUpManager powerupManager;
	TextManager figuresLegend;
	TextManager powerupLegend;

	void Start () {
		soundManager = Find<SoundManager>("soundFx");
		optionsMenu = Find<MenuPane>("menubg");
		startLogic = Find<StartLogic>("start2");
		clickTrack = Find<OnSidePress>("taptap");
		// waveManager, powerupManager and ptakiLogic all come from the same "ptaki" object.
		waveManager = Find<WaveManager>("ptaki");
		powerupManager = Find<PowerUpManager>("ptaki");
		ptakiLogic = Find<PtakiLogic>("ptaki");
		pauseLogic = Find<PauseLogic>("pause2");
		touchesSprite = Find<SpriteRenderer>("2touches");
		touchesInfo = Find<TextManager>("controlTipInfo");
		controlTips = Find("controlTips");
		tutorialQuestion = Find<TextManager>("tutorialQuestion");
		figuresLegend = Find<TextManager>("FiguresLegend");
		powerupLegend = Find<TextManager>("PowerupLegend");
		// A missing key defaults to 0, so a first run counts as not played.
		playedTutorial = MyPrefs.GetInt("playedTutorial", 0) == 1;
		question = Find<AdsQuestionLogic>("adsQuestion");
	}

	public bool HasPlayedTutorial () {
		return playedTutorial;
	}

	/// <summary>
	/// Unpauses, hides the menus and ends any game in the TUTORIAL state, then after one second
	/// resets the game and asks the question; always returns true. backToMainOnFailure decides
	/// where a "no" leads.
	/// </summary>
	public bool StartTutorial (bool backToMainOnFailure) {
		pauseLogic.unpauseGame(false);
		startLogic.Hide(true);
		optionsMenu.Hide(1);
		ptakiLogic.QuickGameOver(PtakiLogic.GameState.TUTORIAL);
		delay(1, () => {
			ptakiLogic.ResetGame(PtakiLogic.GameState.TUTORIAL);
			question.ask("Do you want to play tutorial?", (tutorialAnswer) => {
				// The question is cleared before handling the answer, since askForFigures asks a
				// new one on the same object.
				question.clear();
				onTutorialAnswer(backToMainOnFailure, tutorialAnswer);
			});
		});
		return true;
	}

    public void StopTutorial()
    {
    }

	void playSound () {
		soundManager.PlayTalk(.5f);
	}

	/// <summary>
	/// No: marks the tutorial played, then either offers the legends (backToMainOnFailure) or
	/// starts real waves at once. Yes: runs the lesson, each nested step starting from the callback
	/// of the one before.
	/// </summary>
	void onTutorialAnswer (bool backToMainOnFailure, bool tutorialAnswer) {
		if (!tutorialAnswer) {
			playedTutorial = true;
			MyPrefs.SetInt("playedTutorial", 1);
			if (backToMainOnFailure) {
				askForFigures(true);
			} else {
				waveManager.StartWaves();
				startLogic.ShowControlTip(false);
			}
		} else {
			// Stops any running tween on the tip group before fading it back in to full alpha.
			iTween.Stop(controlTips);
			playSound();
			touchesInfo.SetY(upY);
			touchesInfo.ResetText();
			touchesInfo.FlashText("Press the left side of the screen\nfor a few seconds.");
			// Forces a positive x scale so the touch sprite starts unmirrored; the right-side step
			// later mirrors it by negating x.
			Vector3 scale = touchesSprite.gameObject.transform.localScale;
			scale.x = Mathf.Abs(scale.x);
			touchesSprite.gameObject.transform.localScale = scale;
			iTween.FadeTo(controlTips, iTween.Hash("alpha", 1, "time", 2, "ignoretimescale", true));
			delay(1, () => {
				loop(.5f, () => {
					// A left press held under 1 s gets encouragement, one held 1 s or more ends
					// this step by returning true, and an unfinished press on the other side gets
					// a correction.
					if (clickTrack.LastClickWasOnLeft()) {
						if (clickTrack.GetLastClickDuration() < 1) {
							touchesInfo.FlashText("Very good. Keep the left side pressed.");
						} else {
							playSound();
							touchesInfo.FlashText("OK. You can see that bird is flying\nin counterclockwise direction.");
							return true;
						}
					} else if (clickTrack.LastClickNotEnded()) {
						touchesInfo.FlashText("Not the right side, the left one\nfor a few seconds.");
					}
					return false;
				},
				() => {
					delay(3.5f, () => {
						iTween.FadeTo(touchesSprite.gameObject, iTween.Hash("alpha", 0, "time", .5f, "ignoretimescale", true));
						delay(.5f, () => {
							// Re-reads localScale into the captured variable before negating x, so
							// the sprite is mirrored for the right side.
							scale = touchesSprite.gameObject.transform.localScale;
							scale.x *= -1;
							touchesSprite.gameObject.transform.localScale = scale;
							iTween.FadeTo(touchesSprite.gameObject, iTween.Hash("alpha", 1, "time", .5f, "ignoretimescale", true));
							playSound();
							touchesInfo.FlashText("Now press the right side of the screen\nfor a few seconds.");
							delay(2.5f, () => {
								loop(.5f, () => {
									// Same check as the left step, mirrored: any last click not on
									// the left counts as the right side.
									if (!clickTrack.LastClickWasOnLeft()) {
										if (clickTrack.GetLastClickDuration() < 1) {
											touchesInfo.FlashText("Very good. Keep the right side pressed.");
										} else {
											playSound();
											touchesInfo.FlashText("You can see that bird is flying\nin clockwise direction.");
											return true;
										}
									} else if (clickTrack.LastClickNotEnded()) {
										touchesInfo.FlashText("Not the left side, the right one\nfor a few seconds.");
									}
									return false;
								},
								() => {
									delay(3.5f, () => {
										iTween.FadeTo(touchesSprite.gameObject, iTween.Hash("alpha", 0, "time", .5f, "ignoretimescale", true));
										playSound();
										touchesInfo.FlashText("Now try to avaid incoming obstacles.", 3);
										waveManager.SpawnTutorialWave();
										// If every bird is lost, one bird is restored, the
										// obstacles are wiped and the tutorial wave respawns; the
										// step ends once the obstacle list is empty while birds
										// remain.
										loop(1, () => {
											if (ptakiLogic.birds.Count == 0) {
												ptakiLogic.currentBirdIndex = 0;
												ptakiLogic.AddPtak();
												waveManager.WipeOutObstacles();
												touchesInfo.FlashText("Try again.", 3);
												waveManager.SpawnTutorialWave();
											} else if (waveManager.obstacles.Count == 0) {
												return true;
											}
											return false;
										},
										() => {
											playSound();
											touchesInfo.FlashText("Great! Now you know how to play.\nNext watch for incoming birds.");
											delay(4, () => {
												ptakiLogic.AddPtak();
												playSound();
												touchesInfo.FlashText("Try to keep birds in group.\nThis way it is easier to avoid obstacles.");
												// Its callback adds one bird and returns false every
												// time, so it never ends the loop by itself.
												loop(4, 2, () => {
													ptakiLogic.AddPtak();
													return false;
												},
												() => {
													delay(2.5f, () => {
														playSound();
														touchesInfo.SetY(0.125f);
														touchesInfo.FlashText("Your birds can create poker figures.\nYou get bouns points for each one.\nTry to get all nine figures!");
														delay(6, () => {
															playSound();
															touchesInfo.SetY(evenHigherY);
															touchesInfo.FlashText("There are also some power-ups.\nYou will find them in game.");
															// Five power-ups: second argument 0, 72, 144, 216,
															// 288 (five equal steps filling 360), third argument
															// 0, 2, 4, 6, 8.
															for (int i = 0; i < 5; ++i) {
																powerupManager.AddPowerUp(i, i * 72, 2 * i);
															}
															delay(8.75f, () => {
																waveManager.SpawnSecondTutorialWave();
																playSound();
																touchesInfo.FlashText("That's all. Thank you for attention.");
																delay(2.5f, () => {
																	// false, so a "no" to the legends ends the tutorial
																	// through endTutorial instead of returning to the
																	// start screen.
																	askForFigures(false);
																});
															});
														});
													});
												});
											});
										});
									});
								});
							});
						});           
					});
				});
			});
		}
	}

	/// <summary>
	/// Yes shows the figures legend, then the power-up legend, each dismissed through a note, then
	/// returns to the start screen. No after the full tutorial ends it via endTutorial after 2.5 s.
	/// No after a declined tutorial (quickEndTutorial) clears the game and shows the start screen.
	/// </summary>
	public void askForFigures (bool quickEndTutorial) {
		question.ask("Do you want to read about\nfigures & power-ups?", (detailsAnswer) => {
			question.clear();
			if (detailsAnswer) {
				touchesInfo.ClearText();
				startLogic.HideRing();
				ptakiLogic.KillBirds();
				figuresLegend.ShowText();
				// Each note callback turns one page: figures legend, then power-up legend, then
				// back to the start screen.
				question.note("\n\n", (fok) => {
					figuresLegend.ClearText();
					powerupLegend.ShowText();
					question.note("\n\n", (pok) => {
						powerupLegend.ClearText();
						question.clear();
						ptakiLogic.ClearGame();
						startLogic.Show();
						optionsMenu.Hide(1);
					});
				});
			} else if (!quickEndTutorial) {
				touchesInfo.FlashText("OK. Now let's start the real game!");
				delay(2.5f, () => {
					endTutorial();
				});
			} else {
				ptakiLogic.ClearGame();
				startLogic.Show();
				optionsMenu.Hide(1);
			}
		});
	}

	/// <summary>
	/// The flag is saved before GameOver moves the game to the welcome screen.
	/// </summary>
	void endTutorial () {
		playedTutorial = true;
		MyPrefs.SetInt("playedTutorial", 1);
		ptakiLogic.GameOver(PtakiLogic.GameState.WELCOME_SCREEN);
	}
}
