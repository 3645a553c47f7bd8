using UnityEngine;

/// <summary>
/// Steering: while the screen is held, the half and the distance from the middle set how the ring
/// turns. A press that a button claimed does not steer.
/// </summary>
public class OnSidePress : MyMono {
	PtakiLogic ptakiLogic;
	bool pressed;
	bool claimed;
	bool lastClickLeft;
	float clickStart;
	float clickEnd;

	void Awake() {
		ptakiLogic = Find<PtakiLogic>("ptaki");
	}

	void Update() {
		if (Input.GetMouseButton(0)) {
			float half = Screen.width / 2f;
			if (!pressed) {
				pressed = true;
				claimed = OnTap.isConsumed();
				if (!claimed) {
					clickStart = Time.realtimeSinceStartup;
					lastClickLeft = Input.mousePosition.x < half;
				}
			}
			if (!claimed) {
				ptakiLogic.keyPressed = true;
				ptakiLogic.keyLeftPressed = Input.mousePosition.x < half;
				ptakiLogic.pressPower = Mathf.Min(1, Mathf.Abs(Input.mousePosition.x - half) / half);
			}
		} else if (pressed) {
			pressed = false;
			if (!claimed) {
				clickEnd = Time.realtimeSinceStartup;
				ptakiLogic.keyPressed = false;
			}
		}
	}

	public bool LastClickWasOnLeft() {
		return lastClickLeft;
	}

	/// <summary>
	/// The seconds the last press lasted, or has lasted so far.
	/// </summary>
	public float GetLastClickDuration() {
		return (LastClickNotEnded() ? Time.realtimeSinceStartup : clickEnd) - clickStart;
	}

	public bool LastClickNotEnded() {
		return pressed && !claimed;
	}
}
