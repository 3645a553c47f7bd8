/*
 * Spawns a row of seven positions with the middle one left empty, plus seven obstacles at index 9
 * whose fifth arguments run from 0 to 3 in steps of 0.5.
 */
using UnityEngine;

public class WallWave : IWave
{
	public WallWave ()
	{
	}

	public override string WaveName(){
		return "The Lollipop";
	}

	public override float GenerateWave (WaveManager my, float angle){

        int numObstacles = 7;
        bool delayed = false;
		for (int i = 0; i < numObstacles; i++)
		{
			// Indices 4 to 6, after the gap at 3, get 0.75f instead of 0f.
			if(i == numObstacles / 2) delayed = true;
			if(i != numObstacles / 2) my.SpawnObstacle(angle, i, numObstacles, 0.85f, delayed ? 0.75f : 0f);
			my.SpawnObstacle(angle, 9, numObstacles, 1f, i * 0.5f);
		}
		return 3f;
	}
}
