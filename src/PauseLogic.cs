using UnityEngine;

/// <summary>
/// The pause button: a tap during play stops time and brings the menu back; start or restart resumes.
/// </summary>
public class PauseLogic : MyMgr {
	StartLogic startLogic;
	PtakiLogic ptakiLogic;
	TextManager textManager;
	bool paused;

	void Awake() {
		Initialize();
		startLogic = Find<StartLogic>("start2");
		ptakiLogic = Find<PtakiLogic>("ptaki");
		textManager = this.Find<TextManager>();
	}

	public void ShowButton() {
		textManager.ShowText(-1f);
	}

	public void HideButton() {
		textManager.ClearText();
	}

	public bool isGamePaused() {
		return paused;
	}

	public void unpauseGame(bool showButton) {
		paused = false;
		Time.timeScale = 1;
		if (showButton)
			ShowButton();
	}

	void OnMouseDown() {
		if (!visible() || OnTap.isConsumed())
			return;
		OnTap.consume();
		if (ptakiLogic.gameState != PtakiLogic.GameState.PLAYING)
			return;
		soundManger().PlayClick();
		// Show unpauses the game itself, so the pause is set after it.
		startLogic.Show(false);
		paused = true;
		Time.timeScale = 0;
	}
}
