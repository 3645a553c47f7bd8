/*
 * Three large obstacles (scale 1.4) at slots 0, 4 and 8 of twelve, at once, with no extra pause.
 */
using UnityEngine;

public class TripleWave : IWave {

	public override string WaveName () {
		return "Big Trio";
	}
	public override float GenerateWave (WaveManager my, float angle) {
		my.SpawnObstacle(angle, 0, 12, 1.4f);
		my.SpawnObstacle(angle, 4, 12, 1.4f);
		my.SpawnObstacle(angle, 8, 12, 1.4f);
		return 0;
	}
}
