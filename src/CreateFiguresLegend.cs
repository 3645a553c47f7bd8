/*
 * Hides the template, then clones it once per Figures possibility. The first GUIText of each clone
 * gets the figure's example and the second gets its name with full and halved points. Clones are
 * parented here and stacked downward.
 */
using UnityEngine;

public class CreateFiguresLegend : MonoBehaviour {
		public GameObject template;

		void Start ()
		{			
				template.SetActive(false);

				Figures figures = new Figures();
				Figures.Figure[] possibilities = figures.possibilites;

				for (int i = 0; i < possibilities.Length; ++i) {

						GameObject obj = (GameObject)Instantiate(template);
						obj.SetActive(true);
						GUIText[] guiTexts = obj.GetComponentsInChildren<GUIText>();
						guiTexts[0].guiText.text = possibilities[i].example();
						guiTexts[1].guiText.text = "" + possibilities[i].name() + "   +" + possibilities[i].points() + "/+" + possibilities[i].points()/2;
						obj.transform.parent = transform;

						Vector3 objPosition = obj.transform.position;
						// Rows step down by 0.085, so the third row (i = 2) sits at 0.695.
						objPosition.y = 0.865f - i * 0.085f;
						obj.transform.position = objPosition;
				}
		}

		void Update ()
		{
				
		}
}
