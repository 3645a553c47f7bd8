using UnityEngine;

/// <summary>
/// Sends a random power-up toward the centre now and then during play; PowerupLogic takes over near the
/// ring.
/// </summary>
public class PowerUpManager : MyMono {
	public GameObject[] powerUpTemplates;
	public float powerUpFrequency = 20;
	WaveManager waveManager;
	bool spawning;
	float nextPowerUp;

	void Awake() {
		waveManager = GetComponent<WaveManager>();
	}

	public void TurnPowerUps(bool on) {
		spawning = on;
		nextPowerUp = Time.time + powerUpFrequency;
	}

	void Update() {
		if (spawning && nextPowerUp < Time.time) {
			nextPowerUp = Time.time + powerUpFrequency;
			AddPowerUp(choose(powerUpTemplates.Length), Random.Range(0f, 360f), 0);
		}
	}

	/// <summary>
	/// Puts a copy of that template on the obstacles' circle at the angle and sends it toward the
	/// centre after delay seconds.
	/// </summary>
	public void AddPowerUp(int which, float angle, float delay) {
		GameObject powerUp = (GameObject) Instantiate(powerUpTemplates[which]);
		powerUp.transform.position = waveManager.CalculatePosition(angle, 0, 1);
		iTween.MoveTo(powerUp, iTween.Hash("x", 0, "y", 0,
		                                   "time", waveManager.obstacleSpeedInTime,
		                                   "easetype", iTween.EaseType.linear,
		                                   "delay", delay));
	}
}
