/*
 * Drives the endless sequence of obstacle waves. StartWaves builds an iterator over MakeNextWave,
 * which picks one of the shared wave objects and stamps it with its angle, tier number and opening
 * flag; during play, Update generates the current wave when its time comes, then advances the
 * iterator. Waves spawn obstacles through SpawnObstacle, which places each one on a circle of
 * radius units and tweens it toward local (0, 0); the obstacles list holds live ones until a wipe,
 * crush, ground hit or clear removes them. StopWaves halts generation by setting nextWaveTime to
 * -1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaveManager : MyMono {
    /// <summary>
    /// MakeNextWave picks by index here and unlocks entries three at a time, so array position sets
    /// when a wave first appears. Instances are shared, so each pick overwrites their nextAngle,
    /// waveNumber and isOpening.
    /// </summary>
    private static IWave[] waves = {
        new SimpleWave(),
        new HalfCircleWave(),
        new CircleWave(),
        new TwinsWave(),
        new ZigZagWave(),
        new SpiralWave(),
        new ToothWave(),
        new DuetWave(),
        new QuatroWave(),
        new TripleDuoWave(),
        new TicTacWave(),
        new WallWave(),
        new TreesWave(),
        new TripleWave(),
        new FourStepsWave(),
        new DuoSpiralWave(),
        new RainWave(),
        new PongoPongoWave()
    };

	/// <summary>
	/// Distance from the origin at which CalculatePosition places obstacles.
	/// </summary>
	public float radius = 4;
	/// <summary>
	/// Degrees between neighbouring slots; at 30, twelve slots span the full 360.
	/// </summary>
	public float distribution = 30;
	/// <summary>
	/// Duration of each obstacle's tween to the centre, counted after its delay.
	/// </summary>
	public float obstacleSpeedInTime = 4;
	/// <summary>
	/// Seconds added after every wave, on top of the extra time the wave returns.
	/// </summary>
	public float pauseBetweenWaves = 2;
	public PtakiLogic ptakiLogic;
    public GameObject obstacleTemplate;
	public Sprite[] spriteTemplates;
	public List<GameObject> obstacles = new List<GameObject>();
	public PointRotate rotor;
	TextManager waveNext;
	TextManager waveInfo;
	/// <summary>
	/// Time.time at which the next wave fires, or -1 while waves are stopped.
	/// </summary>
	float nextWaveTime;
	SoundManager soundManager;
	int soundIndex = 0;
	PowerUpManager powerUpManager;
	/// <summary>
	/// Null until StartWaves; Current is the wave to generate next.
	/// </summary>
	System.Collections.Generic.IEnumerator<IWave> wavesEnumerator;

	void Awake () {
		powerUpManager = Find<PowerUpManager>("ptaki");
		soundManager = Find<SoundManager>("soundFx");
		ptakiLogic = Find<PtakiLogic>("ptaki");
		waveInfo = Find<TextManager>("wave");
		waveNext = Find<TextManager>("next");
		rotor = Find<PointRotate>("rotor");
		// Awake stops waves, so none fires before StartWaves.
		StopWaves();
	}

	void Update () {
		// Waves run only while playing, after StartWaves has created the iterator, and while not
		// stopped.
		if (ptakiLogic.gameState == PtakiLogic.GameState.PLAYING && nextWaveTime != -1 && wavesEnumerator != null) {
			if (nextWaveTime < Time.time) {
				// The wave shown and generated is the one chosen in the previous step; MoveNext
				// comes after generating, as it may pick this shared wave again and overwrite it.
				IWave wave = wavesEnumerator.Current;
				if (waveNext != null) {
					waveNext.FlashText("Incoming wave: " + wave.WaveName(), 2);
				}
				// Only the first wave of a tier shows its number and plays the sound; waveNumber
				// counts tiers, not single waves.
				if (wave.isOpening) {
					waveInfo.FlashText("Wave " + wave.waveNumber, 1.5f);
					soundManager.PlayDelayed(soundManager.onWave, .25f);
				}
				// Any rotor spin from the previous wave stops here; PongoPongoWave sets a speed
				// again itself.
				rotor.rotateSpeed = 0;
				// Example: pauseBetweenWaves 2 plus SpiralWave's 2.5 schedules the next wave 4.5 s
				// from now.
				nextWaveTime = Time.time + pauseBetweenWaves + wave.GenerateWave(this, wave.nextAngle);
				wavesEnumerator.MoveNext();
			}
		}
	}

	/// <summary>
	/// batchWork is true when called from WipeOutObstacles, which scores, plays a sound and clears
	/// the list once itself, so the list is not changed inside its own foreach.
	/// </summary>
	public void WipeOutObstacle (GameObject obstacle, bool batchWork) {
		if (!batchWork) {
			ptakiLogic.AddPoints(1);
		}
		iTween.Stop(obstacle);
		// The target is 8 units from the origin in the obstacle's direction, so it is thrown
		// outward along its radius.
		Vector3 v0 = Vector3.zero;
		v0.z = obstacle.transform.position.z;
		Vector3 vDirection = (obstacle.transform.position - v0).normalized * 8;
		iTween.MoveTo(obstacle, iTween.Hash("position", vDirection, "time", 1.75f));
		// The Garbage tag marks it as leaving; destruction comes 2 s later, after the 1.75 s
		// tween.
		obstacle.tag = "Garbage";
		Destroy(obstacle, 2);
		if (!batchWork) {
			soundManager.PlayQuadHit();
			obstacles.Remove(obstacle);
		}
	}

	public void WipeOutObstacles () {
		// One point per obstacle in a single call, e.g. 5 obstacles score 5.
		ptakiLogic.AddPoints(1 * obstacles.Count);
		foreach (GameObject obstacle in obstacles) {
			WipeOutObstacle(obstacle, true);
		}
		soundManager.PlayPentagram();
		obstacles.Clear();
	}

	/// <summary>
	/// Shrinks and fades every live obstacle, destroys each after 0.75 s and empties the list,
	/// without awarding points.
	/// </summary>
	public void ClearGarbage () {
		foreach (GameObject obstacle in obstacles) {
            iTween.Stop(obstacle);            
            iTween.ScaleTo(obstacle, iTween.Hash("scale", Vector3.zero, "time", .5f));
            iTween.FadeTo(obstacle, iTween.Hash("alpha", 0, "time", .25f));
            obstacle.tag = "Garbage";
            Destroy(obstacle, 0.75f);
        }
		obstacles.Clear();
	}

	/// <summary>
	/// Tutorial waves are generated at angle 0 outside the iterator; their returned time is ignored
	/// and nextWaveTime is not touched.
	/// </summary>
	public void SpawnTutorialWave () {
		TutorialWave wave = new TutorialWave();
		wave.GenerateWave(this, 0);
	}

	public void SpawnSecondTutorialWave () {
		TutorialCircleWave wave = new TutorialCircleWave();
		wave.GenerateWave(this, 0);
	}

	public void StopWaves () {
		nextWaveTime = -1;
	}
	
	/// <summary>
	/// Each call starts a fresh iterator, so tiers restart from the first wave; one MoveNext is
	/// needed so Current holds a wave, and the first fires pauseBetweenWaves later.
	/// </summary>
	public void StartWaves () {
		wavesEnumerator = MakeNextWave().GetEnumerator();
		wavesEnumerator.MoveNext();
		nextWaveTime = Time.time + pauseBetweenWaves;
		ptakiLogic.StartPlaying();
	}
	
	/// <summary>
	/// Shrinks and fades the obstacle, removes it from the list and scores one point.
	/// </summary>
	public void CrushObstacle (GameObject obstacle) {
		iTween.Stop(obstacle);
		
		iTween.ScaleTo(obstacle, iTween.Hash("scale", Vector3.zero, "time", .5f));
		iTween.FadeTo(obstacle, iTween.Hash("alpha", 0, "time", .25f));
		obstacle.tag = "Garbage";
		Destroy(obstacle, 0.75f);
		obstacles.Remove(obstacle);
		ptakiLogic.AddPoints(1);
	}

	/// <summary>
	/// After 0.15 s it shakes and fades with a ground sound; it leaves the list and scores nothing.
	/// </summary>
	public void ObstacleDestroy (GameObject obstacle) {
		iTween.ShakePosition(obstacle, iTween.Hash("amount", Vector3.one * .05f, "time", 1, "delay", .15f));
		soundManager.PlayGround();
		iTween.FadeTo(obstacle, iTween.Hash("alpha", 0, "time", 1, "delay", .15f));
		obstacle.tag = "Garbage";
		Destroy(obstacle, 2);
		obstacles.Remove(obstacle);
	}

	/// <summary>
	/// Endless generator of waves in tiers. Each tier unlocks the next three entries of waves
	/// (capped at its length), plays them in order, then picks at random among every unlocked
	/// entry, never repeating the one just used. Tier 1 has 5 waves, tier 2 has 7 and tier 3 has
	/// 10, one more than waveTimes 4, 6 and 9. The caller must use each yielded wave before moving
	/// on, as the object is shared.
	/// </summary>
	public IEnumerable<IWave> MakeNextWave () {
		int waveDownLimit = 0;
		int waveLimit = 0;
		int waveTimes = 3;
		int waveCount = 0;
		int waveIndex = waveTimes;
		int waveLastIndex = 0;
		bool waveRandomStrategy = false;
		float lastAngle = 0;

		for(;;) {
			// Random start on the first pass, and again if the angle ever lands exactly on 0.
			if (lastAngle == 0) {
				lastAngle = Random.Range(0f, 360f);
			}
			// Each wave sits 105 to 150 degrees behind the previous one: e.g. 200 becomes 50, 65,
			// 80 or 95.
			lastAngle -= 150;
			lastAngle += 15 * Random.Range(0, 4);
			if (lastAngle < 0) {
				lastAngle += 360;
			} else if (lastAngle > 360) {
				lastAngle -= 360;
			}

			// Tier change once waveIndex passes waveTimes: tier 1 plays entries 0–2 first, tier 2
			// entries 3–5, tier 3 entries 6–8.
			if (waveIndex++ >= waveTimes) {
				waveRandomStrategy = true;
				waveLastIndex = -1;
				waveIndex = 0;
				waveCount++;
				waveTimes = (int) (waveTimes * 1.5f);
				waveDownLimit = waveLimit;
				waveLimit += 3;
				waveRandomStrategy = false;
				// Once all 18 entries are unlocked the new range would be empty, so the lower
				// limit drops to 0 and the tier runs through every wave from the start.
				waveLimit = Mathf.Min(waveLimit, waves.Length);
				if (waveLimit == waveDownLimit) {
					waveDownLimit = 0;
				}
			}
			// Sequential pick inside the newly unlocked range.
			int waveSelected = waveDownLimit + waveIndex % (waveLimit - waveDownLimit);
			// Wrapping back below the last pick means every new entry has been played; from then
			// on the tier picks at random from all unlocked waves.
			if (waveLastIndex > waveSelected) {
				waveRandomStrategy = true;
				waveDownLimit = 0;
			}
			if (waveRandomStrategy) {
				waveSelected = Random.Range(0, waveLimit);
			}
			// Steps to the next index within the range to avoid a repeat; e.g. range 0–5 with last
			// pick 5 gives 0.
			if (waveSelected == waveLastIndex) {
				waveSelected = waveDownLimit + ((waveSelected + 1) % (waveLimit - waveDownLimit));
			}
			waveLastIndex = waveSelected;

			IWave wave = waves[waveSelected];
			wave.nextAngle = lastAngle;
			wave.waveNumber = waveCount;
			// Only the first wave of a tier is opening.
			wave.isOpening = waveIndex == 0;
			yield return wave;
		}
	}

	public GameObject SpawnObstacle (float angle, int i, int of, float scale) {
		return SpawnObstacle(angle, i, of, scale, 0);
	}

	/// <summary>
	/// Clones the template, registers it in obstacles, multiplies its scale, tints it with the
	/// theme colour, picks its sprite with choose, places it by slot and starts a linear tween to
	/// local (0, 0) lasting obstacleSpeedInTime after delay.
	/// </summary>
	public GameObject SpawnObstacle (float angle, int i, int of, float scale, float delay) {
		GameObject obstacle = (GameObject) Instantiate(obstacleTemplate);
		obstacles.Add(obstacle);
		obstacle.transform.localScale = obstacle.transform.localScale * scale;
		SpriteRenderer r = obstacle.GetComponent<SpriteRenderer>();
		r.color = ptakiLogic.currentThemeColor;
		r.sprite = spriteTemplates[choose(spriteTemplates.Length)];
		obstacle.transform.position = CalculatePosition(angle, i, of);
		// Only x and y are tweened, so the z set by CalculatePosition is kept.
		iTween.MoveTo(obstacle, iTween.Hash("x", 0, "y", 0, 
		                                        "time", obstacleSpeedInTime, 
		                                        "easetype", iTween.EaseType.linear,
		                                        "delay", delay, "islocal", true));
		return obstacle;
	}

	/// <summary>
	/// Slots are distribution degrees apart and centred on angle, which is measured from +y toward
	/// +x. Example: 5 elements at 30 give offsets -60, -30, 0, 30, 60; index 4 at angle 90 sits at
	/// 150 degrees, so radius 4 gives x = 2 and y ≈ -3.46.
	/// </summary>
	public Vector3 CalculatePosition (float angle, int index, int elements) {
		float angleInRad = Mathf.Deg2Rad * angle;
		float deltaInRad = Mathf.Deg2Rad * ((elements - 1)* distribution / -2 + index * distribution);
		float x = radius * Mathf.Sin(angleInRad + deltaInRad);
		float y = radius * Mathf.Cos(angleInRad + deltaInRad);
		// z is taken from this object's own position.
		Vector3 vPosition = transform.position;
		vPosition.x = x;
		vPosition.y = y;
		return vPosition;
	}

}
