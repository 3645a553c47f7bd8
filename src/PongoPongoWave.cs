/*
 * Three bursts 1.5 s apart, each of three obstacles in random slots of 25, parented to the rotor,
 * which is set spinning; adds 4 s.
 */
using UnityEngine;

public class PongoPongoWave : IWave {

	public override string WaveName () {
		return "The Gravity";
	}

	public override float GenerateWave (WaveManager my, float angle) {
		my.rotor.rotateSpeed = 50;
		for (int i = 0; i < 3; i++) {
			float delay = i * 1.5f;
			// Integer Random.Range excludes 24, so slots 0–23 are used, and a slot may repeat.
			GameObject obstacle = my.SpawnObstacle(angle, Random.Range(0, 24), 25, 1, delay);
			obstacle.transform.parent = my.rotor.gameObject.transform;
			obstacle = my.SpawnObstacle(angle, Random.Range(0, 24), 25, 1, delay);
			obstacle.transform.parent = my.rotor.gameObject.transform;
			obstacle = my.SpawnObstacle(angle, Random.Range(0, 24), 25, 1, delay);
			obstacle.transform.parent = my.rotor.gameObject.transform;
		}
		return 4f;
	}
	
}
