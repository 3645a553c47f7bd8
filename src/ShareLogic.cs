/*
 * Consumes a tap on its visible object and requests an ad through AdMobPlugin, logging the result.
 */
using UnityEngine;

public class ShareLogic : MyMono
{

	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseDown () {
		if (!visible() || OnTap.isConsumed())
			return;


		Debug.Log("Trying to cache!");
		OnTap.consume();
		AdMobPlugin.RequestChartboostAd(this, (bool success) => {
			Debug.Log("I'm on success: " + success);
		});
	}
}
