using UnityEngine;

/// <summary>
/// The first handler of a tap claims it; the claim ends with the frame of that tap.
/// </summary>
public class OnTap {
	static int tapFrame = -1;

	public static void consume() {
		tapFrame = Time.frameCount;
	}

	public static bool isConsumed() {
		return tapFrame == Time.frameCount;
	}
}
