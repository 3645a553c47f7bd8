using UnityEngine;

public class TicTacWave : IWave {

	public override string WaveName () {
		return "Tic Tac";
	}
	public override float GenerateWave (WaveManager my, float angle) {
		int count = 14;
		int kI = 0;
		bool hw = false;
		for (int i = 0; i < count; i++) {
			int kK = kI++;
			// From the seventh obstacle on, the indexes step back two, so the second group
			// overlaps the first and arrives 1.3 seconds later.
			if (i == 6) {
				hw = true;
				kI -=2;
				kK = kI - 1;
			}
			my.SpawnObstacle(angle, kK, count, .9f, hw ? 1.3f : 0f);
        }
		return 1;
	}
}
