using UnityEngine;

/// <summary>
/// The help button offers the tutorial again, with its way back to the menu.
/// </summary>
public class HelpLogic : MyMgr
{
	Tutorial tutorial;

	void Awake()
	{
		Initialize();
		tutorial = Find<Tutorial>("controlTips");
	}

	void OnMouseDown () {
		if (!visible() || OnTap.isConsumed())
			return;

		OnTap.consume();
		soundManger().PlayClick();
		tutorial.StartTutorial(true);
	}
}
