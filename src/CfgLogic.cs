/*
 * On Awake, a config button hides the "noads" text, turns every GUIText under "options" white and
 * spreads the music, sound and others labels across the screen. A tap opens menu pane 1.
 */
using UnityEngine;

public class CfgLogic : MyMgr
{
		MenuPane menuPane;
		TextManager textManager;

		void Awake() {
				Initialize();
				menuPane = Find<MenuPane>("menubg");
				textManager = this.Find<TextManager>();

				GUIText[] hideThese = {
						Find<GUIText>("noads"),
				};

				foreach (GUIText e in hideThese) {
						e.enabled = false;
				}

				GUIText[] distribute = {
						Find<GUIText>("music"),
						Find<GUIText>("sound"),
						Find<GUIText>("others"),
				};

				foreach (GUIText e in Find("options").GetComponentsInChildren<GUIText>()) {
						e.color = Color.white;
				}

				for (int i = 0; i < distribute.Length; ++ i) {
						// Only the x coordinate changes; each label keeps its y and z.
						float sx = distributeScreenX(distribute.Length, i);
						Vector3 pos = distribute[i].transform.position;
						pos.x = sx;
						distribute[i].transform.position = pos; 				
				}
		}

		public void ShowButton() {
				textManager.ShowText(-1f);
		}

		public void HideButton() {
				textManager.ClearText();
		}

		/// <summary>
		/// Ignores the tap when hidden or already consumed, and otherwise consumes it so that other
		/// tap handlers skip it.
		/// </summary>
		void OnMouseDown() {
				if (! visible() || OnTap.isConsumed()) {
						return;
				}

				soundManger().PlayClick();
				OnTap.consume();
				menuPane.Show(1);
		}
}
