/*
 * On a visible, unconsumed tap while the label is not pulsing, pulses the label, plays a click and
 * opens a store URI formed by appending androidRateId to a fixed prefix.
 */
using UnityEngine;

public class OnRate : MyMgr {
		private TextChanger changer;
		public string iosRateId="YOUR_APP_STORE_ID";
		public string androidRateId="com.example.games.MrDodge";
		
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
            AdMobPlugin.OpenURL("amzn://apps/android?p="+androidRateId);
        }
}
