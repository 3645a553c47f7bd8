/*
 * Four bursts 0.75 s apart, each of four obstacles in random slots of twelve, scaled 0.6 to 1.5 (3
 * × 0.2–0.5); adds 3 s.
 */
using UnityEngine;

public class RainWave : IWave {

	public override string WaveName () {
		return "The Rain";
	}
	public override float GenerateWave (WaveManager my, float angle) {
		int count1 = 4;
		for (int i = 0; i < count1; ++i) {
			float delay = i * .75f;
			int count = 4;
			for (int j = 0; j < count; ++j) {
				my.SpawnObstacle(angle, Random.Range(0, 12), 12, 3 * Random.Range(.2f, .5f), delay);
			}
		}
		return 3;
	}
}
