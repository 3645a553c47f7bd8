using UnityEngine;

/// <summary>
/// A wave of obstacles; WaveManager sets the angle, number and opening flag before generating it.
/// </summary>
public abstract class IWave {
	public float nextAngle;
	public int waveNumber;
	public bool isOpening;

	public abstract string WaveName();

	/// <summary>
	/// Spawns the wave and returns the extra seconds before the next one.
	/// </summary>
	public abstract float GenerateWave(WaveManager my, float angle);
}
