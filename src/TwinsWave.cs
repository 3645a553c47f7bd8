/*
 * Spawns two of three obstacle positions.
 */
using UnityEngine;

public class TwinsWave : IWave
{
	public TwinsWave ()
	{
	}

	public override string WaveName(){
		return "The Twins";
	}

    public override float GenerateWave (WaveManager my, float angle){
        int numObstacles  = 3;
		for (int i = 0; i < numObstacles; i++)
		{
			// With three obstacles this skips index 1, leaving indices 0 and 2.
			if(i == numObstacles - 2) continue;
			my.SpawnObstacle(angle, i, numObstacles, 1.5f);
		}
		return 0;
	}
}
