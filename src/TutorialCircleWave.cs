using UnityEngine;

public class TutorialCircleWave : IWave {

	public override string WaveName () {
		return "The Death Ring";
	}
	public override float GenerateWave (WaveManager my, float angle) {
		// Thirteen obstacles at 30 degrees each cover 390 degrees, so the ring overlaps itself.
		int count = 13;
		for (int i = 0; i < count; i++) {
			my.SpawnObstacle(angle, i, count, .7f, 0f);
		}
		return 0;
	}
}
