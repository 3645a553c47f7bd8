/*
 * Builds 25 spawns in five groups of five, with indices climbing and the fifth argument rising by
 * one per group.
 */
using UnityEngine;

public class ZigZagWave : IWave
{
	public ZigZagWave ()
	{
	}

	public override string WaveName(){
		return "The Stairs";
	}

	public override float GenerateWave (WaveManager my, float angle){
        int numObstacles = 25;
		int widthIndex = 0;
		int offset = 0;
		for (int i = 0; i < numObstacles; i++){
			// For i from 0 to 4 this gives -1, -1, 0, 1, 2, and for i=5 it gives 2 again.
			int obsNum = i % 5 == 0 ? --offset : offset++;
			if(i % 5 == 0) {
				widthIndex++;
				// From the second group on, an extra obstacle goes 0.5 earlier, for example 0.5
				// for group one.
				if(i != 0) my.SpawnObstacle(angle, obsNum, numObstacles, 0.8f, widthIndex - 1 - 0.5f);
			}
			my.SpawnObstacle(angle, obsNum, numObstacles, 0.9f, widthIndex - 1);
		}
		return 4f;
	}
}
