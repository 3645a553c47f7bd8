/*
 * Sharing is always offered, and publishing sends the message through a generic share prompt.
 */
using UnityEngine;
public class OnShare : OnAbstractSocial {
		void Awake(){
			socialCheck=delegate() {return true;};
            socialPublish=delegate(string title,string msg,string url) { AdMobPlugin.Share("Share your score using",msg);};
        }
}
