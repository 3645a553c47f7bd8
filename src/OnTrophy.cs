/*
 * On a visible, unconsumed tap while the label is not pulsing, pulses the label, plays a click and
 * opens the achievements screen.
 */
using UnityEngine;
public class OnTrophy : MyMgr {
		private TextChanger changer;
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
            AdMobPlugin.ShowAchievements();
        }
}
