/*
 * Three columns at slots 0, 4 and 8 of seven, seven obstacles each, 0.5 s apart, alternating full
 * and half size; adds 2.5 s.
 */
using UnityEngine;

public class TreesWave : IWave {
	public override string WaveName () {
		return "The Trains";
	}
	public override float GenerateWave (WaveManager my, float angle) {
		int count = 7;
		for (int i = 0; i < count; i++) {
			float size = i % 2 == 0 ? 1 : 0.5f;
			float delay = i * .5f;
			my.SpawnObstacle(angle, 0, count, size, delay);
			my.SpawnObstacle(angle, 4, count, size, delay);
			my.SpawnObstacle(angle, 8, count, size, delay);
		}
		return 2.5f;
	}
}
