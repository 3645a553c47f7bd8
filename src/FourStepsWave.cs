/*
 * Three timed steps over twelve slots: full-size 0–2 at once, 6–8 after 1 s, then smaller 3–5 and
 * 9–11 together after 2 s; adds 2.5 s.
 */
using UnityEngine;

public class FourStepsWave : IWave {
	public override string WaveName () {
		return "The Attack";
	}
	public override float GenerateWave (WaveManager my, float angle) {
		for (int i = 0; i < 3; i++) {
			my.SpawnObstacle(angle, i, 12, 1);
		}
        for (int i = 6; i < 9; i++) {
			my.SpawnObstacle(angle, i, 12, 1, 1f);
		}
		for (int i = 3; i < 6; i++) {
			my.SpawnObstacle(angle, i, 12, .75f, 2f);
		}
        for (int i = 9; i < 12; i++) {
			my.SpawnObstacle(angle, i, 12, .75f, 2f);
        }
        return 2.5f;
	}
	
}
