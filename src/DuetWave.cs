/*
 * Spawns full-size obstacles in slots 0–2 and 6–8 of twelve, all at once, with no extra pause.
 */
using UnityEngine;

public class DuetWave : IWave {

	public override string WaveName () {
		return "The Handshake";
	}
	public override float GenerateWave (WaveManager my, float angle) {
		int count = 12;
		for (int i = 0; i < count; i++) {
            if ((i >= 0 && i <= 2) ||
			    (i >= 6 && i <= 8)) {
				my.SpawnObstacle(angle, i, count, 1);
			}
		}
		return 0f;
	}
}
