/*
 * On a visible, unconsumed tap while the label is not pulsing, plays a click, pulses the label and
 * opens a share prompt whose message holds najWyn, title and androidLink.
 */
using UnityEngine;
public class OnSMSShare : MyMgr {
		public string title="The Dodge Family";
		public string iosLink="http://dodge.example/ios";
		public string androidLink="http://dodge.example/android";
		public string wp8Link="http://dodge.example/wp8";
		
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
			soundManger().PlayClick();
			changer.PulseText();
			// PtakiLogic is looked up again on every tap rather than kept in a field.
			var bestScore=Find<PtakiLogic>("ptaki").najWyn;
            string mesage="I've scored "+bestScore+" points in "+title+" - "+androidLink;
			AdMobPlugin.Share("Share the score via",mesage);
        }
}
