/*
 * Base for score-sharing buttons: a subclass sets socialCheck and socialPublish in its Awake, and
 * Start then calls socialCheck and blanks the label if it returns false. A tap that is visible,
 * unconsumed and not already pulsing pulses the label and plays a click. It then passes title, a
 * message built from najWyn, the hash and the three links, and androidLink to socialPublish.
 */
using UnityEngine;
public class OnAbstractSocial : MyMgr{
			protected int bestScore=0;
			protected HasSocial socialCheck;
			protected PublishOnSocial socialPublish;
			
			public delegate bool HasSocial();
			public delegate void PublishOnSocial(string title,string message,string url);
			private TextChanger changer;
			public string title="The Dodge Family";
			public string hash="#TheDodgeFamily";
			public string iosLink="http://dodge.example/ios";
			public string androidLink="http://dodge.example/android";
			public string wp8Link="http://dodge.example/wp8";
			private PtakiLogic ptakiLogic;
            void Start(){
				changer=GetComponent<TextChanger>();
				ptakiLogic=Find<PtakiLogic>("ptaki");
				if(!socialCheck()) {
					guiText.text=string.Empty;
				}
			}
            void OnMouseDown () {
                if(!visible()||OnTap.isConsumed()){
                    return;
                }
                OnTap.consume();
				if(changer.IsPulsing()) return;
				changer.PulseText();
				soundManger().PlayClick();
				bestScore=ptakiLogic.najWyn;
                string mesage="I've scored "+bestScore+" points in "+hash+" iOS "+iosLink+" Android "+androidLink+" WP8 "+wp8Link;
				socialPublish(title,mesage,androidLink);
            }
}
