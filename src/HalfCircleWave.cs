/*
 * Nine arc obstacles, the centre one first and each step outward 0.1 s later; no extra pause.
 */
using UnityEngine;

public class HalfCircleWave : IWave {

    static float[] delays = { .4f, .3f, .2f, .1f, 0f, .1f, .2f, .3f, .4f };

	public override string WaveName () {
		return "The Audience";
	}
	public override float GenerateWave (WaveManager my, float angle) {
        int count = 9;
        int scaleStrategy = 0;
        for (int i = 0; i < count; ++i) {
            // Sizes alternate starting at 0.5, so the even slots, the centre one included, are
            // half size.
            my.SpawnObstacle(angle, i, count, scaleStrategy++ % 2 == 0 ? .5f : 1f, delays[i]);
        }
        return 0f;
	}
}
