/*
 * Spawns four obstacles at scale 1.15 out of 12 slots at once; returning 0 adds no time beyond the
 * usual pause.
 */
using UnityEngine;

public class QuatroWave : IWave {

	public override string WaveName () {
		return "Quarteto";
	}
	public override float GenerateWave (WaveManager my, float angle) {
		int count = 12;
		for (int i = 0; i < count; i++) {
			// Slots 0, 3, 6 and 9: four obstacles spaced 90 degrees apart.
			if (i % 3 == 0) {
				my.SpawnObstacle(angle, i, count, 1.15f);
			}
		}
		return 0f;
	}
}
