/*
 * Spawns eleven obstacles in one arc at scale 0.6, the middle one at once and each step outward
 * 0.1 s later; adds 1 s.
 */
using UnityEngine;

public class CircleWave : IWave {

	static float[] delays = { .5f, .4f, .3f, .2f, .1f, 0f, .1f, .2f, .3f, .4f, .5f };

	public override string WaveName () {
		return "The Trap";
	}
	public override float GenerateWave (WaveManager my, float angle) {
		int count = 11;
		for (int i = 0; i < count; i++) {
			my.SpawnObstacle(angle, i, count, .6f, delays[i]);
		}
		return 1;
	}
}
