/*
 * Offered when AdMobPlugin.HasTwitter is true; publishing posts the message text alone.
 */
using UnityEngine;
public class OnTwitter : OnAbstractSocial {
		void Awake(){
			socialCheck=delegate() {return AdMobPlugin.HasTwitter();};
            socialPublish=delegate(string title,string msg,string url) { AdMobPlugin.PostOnTwitter(msg);};
        }
}
