using UnityEngine;

/// <summary>
/// Pulses a button's label; the buttons drop taps while it pulses.
/// </summary>
public class TextChanger : MyMono {
	public float pulseTime = 0.5f;
	float pulseEnd;

	public void PulseText() {
		pulseEnd = Time.realtimeSinceStartup + pulseTime;
		iTween.Stop(gameObject);
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0.3f, "time", pulseTime / 2, "ignoretimescale", true));
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1f, "time", pulseTime / 2, "delay", pulseTime / 2, "ignoretimescale", true));
	}

	public bool IsPulsing() {
		return Time.realtimeSinceStartup < pulseEnd;
	}
}
