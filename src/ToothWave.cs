/*
 * Spawns three small obstacles at slots 0-2 and two large ones at slots 6 and 8 of 12.
 */
using UnityEngine;

public class ToothWave : IWave {

	public override string WaveName () {
		return "The Family";
	}
	public override float GenerateWave (WaveManager my, float angle) {
		int count = 12;
		for (int i = 0; i < count; i++) {
			bool strong = false;
			if ((i >= 0 && i <= 2) ||
			    ((strong = (i >= 6 && i <= 8)) && i != 7)) {
				my.SpawnObstacle(angle, i, count, strong ? 1.5f : .85f);
			}
		}
		return 0f;
	}
}
