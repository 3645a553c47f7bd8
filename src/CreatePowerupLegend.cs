/*
 * Hides the template, then clones it once per power-up template on "ptaki". Each clone gets that
 * power-up's symbol and description, is parented here and is stacked downward.
 */
using UnityEngine;

public class CreatePowerupLegend : MyMono {
		public GameObject template;

		void Start ()
		{			
				template.SetActive(false);

				PowerUpManager powerUps = Find<PowerUpManager>("ptaki");
				GameObject[] possibilities = powerUps.powerUpTemplates;

				for (int i = 0; i < possibilities.Length; ++i) {
						PowerupLogic powerup = possibilities[i].GetComponent<PowerupLogic>();

						GameObject obj = (GameObject)Instantiate(template);
						obj.SetActive(true);
						GUIText[] guiTexts = obj.GetComponentsInChildren<GUIText>();
						guiTexts[0].guiText.text = powerup.GetSymbol();
						guiTexts[1].guiText.text = powerup.GetDescription();
						obj.transform.parent = transform;

						Vector3 objPosition = obj.transform.position;
						// Rows step down by 0.11, so the third row (i = 2) sits at 0.48.
						objPosition.y = 0.70f - i * 0.11f;
						obj.transform.position = objPosition;
				}
		}

		void Update ()
		{
				
		}
}
