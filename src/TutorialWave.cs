/*
 * Builds a fixed tutorial pattern of four obstacle pairs among twelve positions and returns 2.5f.
 */
using UnityEngine;

public class TutorialWave : IWave
{
	public TutorialWave ()
	{
	}

	public override string WaveName(){
		return "The Tutorial";
	}

    public override float GenerateWave (WaveManager my, float angle){
        for (int i = 0; i < 2; i++) {
            my.SpawnObstacle(angle, i, 12, 1f);
        }
        for (int i = 6; i < 8; i++) {
            my.SpawnObstacle(angle, i, 12, 1f, 3f);
        }

		// The second and fourth pairs use 0.75f and come after the 3f pair, with fifth arguments
		// 6f and 9f.
		for (int i = 3; i < 5; i++) {
			my.SpawnObstacle(angle, i, 12, 0.75f, 6f);
		}
		for (int i = 9; i < 11; i++) {
			my.SpawnObstacle(angle, i, 12, 0.75f, 9f);
		}
        return 2.5f;
	}
}
