/*
 * Handles a tap on the restart button: it unpauses, consumes the tap, and then starts the tutorial
 * on first play or otherwise starts a game, unless an ad takes the tap.
 */
using UnityEngine;

public class RestartLogic : MyMgr
{
	PauseLogic pauseLogic;
	StartLogic startLogic;
	public bool startHidden;
	Tutorial	tutorial;
	
	void Awake()
	{
		Initialize();
		startLogic = Find<StartLogic>("start2");
		pauseLogic = Find<PauseLogic>("pause2");
		tutorial = Find<Tutorial>("controlTips");
		if (startHidden)
			disable(gameObject);
	}
	
	void OnMouseDown () {
		if (pauseLogic.isGamePaused()) // GdyZOnTap.consume() nie chce wylapac.
			pauseLogic.unpauseGame(false);
		
		if (!visible() || OnTap.isConsumed())
			return;

		OnTap.consume();
		soundManger().PlayClick();
		
		if (!tutorial.HasPlayedTutorial())
		{
			tutorial.StartTutorial(false);
		}
		else
		{
			// An ad taking the tap ends the handler before the switch to game mode.
			if (adsManager().ConsumeAd()) {
				return;
			}
			startLogic.LetsStart();
		}

		if (!startHidden)
			startLogic.SwitchToGameMode();
	}
}
