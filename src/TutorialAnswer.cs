using UnityEngine;

public class TutorialAnswer : MyMono {

	public bool positiveAnswer;
	Tutorial tutorial;
	TextManager tutorialQuestion;

	void Start () {
		tutorial = Find<Tutorial>("controlTips");
		tutorialQuestion = Find<TextManager>("tutorialQuestion");
	}

	/// <summary>
	/// Ignores taps while hidden or already consumed by another handler, so a single tap is handled
	/// only once.
	/// </summary>
	void OnMouseDown () {
		if (!visible()) {
			return;
		}
		if (OnTap.isConsumed()) {
			return;
		}
		OnTap.consume();
		tutorialQuestion.ClearText();
	}
}
