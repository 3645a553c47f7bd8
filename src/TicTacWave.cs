/*
 * Slots 0–5 of fourteen spawn at once at scale 0.9, then slots 4–11 after 1.3 s; adds 1 s.
 */
using UnityEngine;

public class TicTacWave : IWave {

	public override string WaveName () {
		return "Tic Tac";
	}
	public override float GenerateWave (WaveManager my, float angle) {
		int count = 14;
		int slotIndex = 0;
		bool secondGroup = false;
		for (int i = 0; i < count; i++) {
			int slot = slotIndex++;
			// At i = 6 the index steps back, so slots 4 and 5 recur in the delayed group.
			if (i == 6) {
				secondGroup = true;
				slotIndex -=2;
				slot = slotIndex - 1;
			}
			my.SpawnObstacle(angle, slot, count, .9f, secondGroup ? 1.3f : 0f);
        }
		return 1;
	}
}
