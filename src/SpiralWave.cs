/*
 * Twenty 0.75-scale obstacles, each one slot further and 0.15 s later, parented to the rotor so
 * they follow its rotation; adds 2.5 s.
 */
using UnityEngine;

public class SpiralWave : IWave {

	public override string WaveName () {
		return "Spiral";
	}
	public override float GenerateWave (WaveManager my, float angle) {
		int count = 20;
		for (int i = 0; i < count; i++) {
			GameObject obstacle = my.SpawnObstacle(angle, i, count, .75f, i * .15f);
			obstacle.transform.parent = my.rotor.gameObject.transform;
        }
		return 2.5f;
	}
}
