/*
 * A trigger zone in which an entering Obstacle scores one point through PtakiLogic, and any
 * collider not tagged Bird is passed to WaveManager.ObstacleDestroy.
 */
using UnityEngine;

public class CenterLogic : MyMono {

		PtakiLogic ptakiLogic;
		WaveManager waveManager;

		void Awake() {
				ptakiLogic = Find<PtakiLogic>("ptaki");
				waveManager = Find<WaveManager>("ptaki");	
		}

		void OnTriggerEnter2D(Collider2D coll) {
				if (coll.tag == "Obstacle") {
						ptakiLogic.AddPoints(1, true);
				}

				if (coll.tag != "Bird") {
						waveManager.ObstacleDestroy(coll.gameObject);
				}
		}
}
