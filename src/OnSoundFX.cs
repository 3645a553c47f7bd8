/*
 * Forwards each switch, together with its instant flag, to TurnSoundFX on ptakiLogic.
 */
using UnityEngine;
public class OnSoundFX : OnOffSwitcher {
		void Awake(){
			var ptakiLogic=Find<PtakiLogic>("ptaki");
			action+=delegate(bool x, bool instant) {
				ptakiLogic.TurnSoundFX(x,instant);
			};
		}
}
