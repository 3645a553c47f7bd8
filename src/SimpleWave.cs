/*
 * Spawns five full-size obstacles side by side in one arc, all at once, with no extra pause.
 */
using UnityEngine;

public class SimpleWave : IWave {

	public override string WaveName () {
		return "Basic";
	}
	public override float GenerateWave (WaveManager my, float angle) {
		int count = 5;
		for (int i = 0; i < count; i++) {
			my.SpawnObstacle(angle, i, count, 1);
		}
		return 0f;
	}
}
