/*
 * A tap on this object, when visible and not yet consumed, consumes the tap and requests an ad,
 * then logs the result.
 */
using UnityEngine;

public class StatsLogic : MyMono
{
	void Start ()
	{
	}
	
	static AdMobPlugin.OnShowChartboostAd fm;

	void OnMouseDown ()
	{if (!visible() || OnTap.isConsumed()) return; OnTap.consume(); 
		AdMobPlugin.ShowChartboostAd((success) => {
			Debug.Log("I've clicked: " + success);
		});
	}
}
