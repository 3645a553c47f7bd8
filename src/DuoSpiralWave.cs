/*
 * Two chains of twenty 0.75-scale obstacles, the second seven slots ahead, each pair 0.15 s after
 * the last; adds 2.5 s.
 */
using UnityEngine;

public class DuoSpiralWave : IWave {

	public override string WaveName () {
		return "Double Spiral";
	}
	public override float GenerateWave (WaveManager my, float angle) {
		int count = 20;
		for (int i = 0; i < count; i++) {
			float delay = i * .15f;
			my.SpawnObstacle(angle, i, count, .75f, delay);
			my.SpawnObstacle(angle, i + 7, count, .75f, delay);
        }
		return 2.5f;
	}
}
