/*
 * Calls Initialize, then offers the button when AdMobPlugin.HasFacebook is true; publishing posts
 * only the url argument, not the message.
 */
using UnityEngine;
public class OnFacebook : OnAbstractSocial {
		void Awake(){
			Initialize();
			socialCheck=delegate() {return AdMobPlugin.HasFacebook();};
            socialPublish=delegate(string title,string message,string url) { AdMobPlugin.PostOnFacebook(url);};
        }
}
