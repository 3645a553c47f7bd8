/*
 * On a visible, unconsumed tap, pulses the label, plays a click and opens the amazonOthers address
 * through AdMobPlugin.OpenURL. The pulsing check stops a repeat tap from opening it again while
 * the label is still pulsing.
 */
using UnityEngine;
public class OnOther : MyMgr {
		private TextChanger changer;
		public string iosOthers="itms-apps://itunes.apple.com/artist/example-developer/idYOUR_ARTIST_ID";
		public string androidOthers="market://search?q=pub:Example+Games";
		public string wp8Others="http://www.windowsphone.com/en-US/store/publishers?publisherId=Example%2BGames";
		public string amazonOthers="amzn://apps/android?p=com.example.games.MrDodge&showAll=1";
        void Start(){
			changer=GetComponent<TextChanger>();
		}
        void OnMouseDown () {
            if(!visible()||OnTap.isConsumed()){
                return;
            }
            OnTap.consume();
			if(changer.IsPulsing()) return;
			changer.PulseText();
			soundManger().PlayClick();
			AdMobPlugin.OpenURL(amazonOthers);
        }
}
