/*
 * Places the help, share, stats, trophy and rate labels at fixed screen-x fractions taken from a
 * table indexed by how many labels there are.
 */
using UnityEngine;

public class DistributeButtons : MyMono {
		/// <summary>
		/// Row n holds the n x positions for n labels, so counts from 1 to 5 are valid. With five
		/// labels, they land at 0.17, 0.335, 0.50, 0.665 and 0.83.
		/// </summary>
		static float[][] distr = {
				new float[]{1},
				new float[]{0.5f},
				new float[]{0.4f, 0.6f},
				new float[]{0.31f, 0.5f, 0.69f},
				new float[]{0.245f, 0.415f, 0.585f, 0.755f},
				new float[]{0.17f, 0.335f, 0.50f, 0.665f, 0.83f}
		};

		public static float distScreenX(int elements, int pos) {
				return distr[elements][pos];			
		}

		void Awake() {
				GUIText[] hide = {
				};

				foreach (GUIText t in hide) {
						t.enabled = false;
				}

				GUIText[] distribute = {
						Find<GUIText>("help"),
						Find<GUIText>("share"),
						Find<GUIText>("stats"),
						Find<GUIText>("trophy"),
						Find<GUIText>("rate"),
				};

				for (int i = 0; i < distribute.Length; ++ i) {
						float sx = distScreenX(distribute.Length, i);
						Vector3 pos = distribute[i].transform.position;
						pos.x = sx;
						distribute[i].transform.position = pos; 				
				}
		}
}
