/*
 * Spawns three pairs of slightly enlarged obstacles at once; the 0.5 returned is added to the
 * pause before the next wave.
 */
using UnityEngine;

public class TripleDuoWave : IWave {

	public override string WaveName () {
		return "The Dancers";
	}
	public override float GenerateWave (WaveManager my, float angle) {
		int count = 12;
		for (int i = 0; i < count; i++) {
			int a = i % 4;
			// Pairs at slots 0-1, 4-5 and 8-9 out of 12.
			if (a == 0 || a == 1) {
				my.SpawnObstacle(angle, i, count, 1.05f);
			}                
        }
		return 0.5f;
	}
}
