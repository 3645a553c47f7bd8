using UnityEngine;

public class RateLogic : MyMono
{

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Taps already consumed by another element or while hidden are ignored.
	/// </summary>
	void OnMouseDown () {
		if (!visible() || OnTap.isConsumed())
			return;

		OnTap.consume();
	}
}
