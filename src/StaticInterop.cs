/*
 * Holds two static events; each Fire method raises its event with a null sender and null
 * arguments, or does nothing without subscribers.
 */
using System;

public class StaticInterop {
	public static event EventHandler RequestAd;
	public static event EventHandler ShowAd;
	
	public static string GetAddUnitID() {
		return "YOUR_AD_UNIT_ID";
	}
	
	public static void FireRequestAd() {
		if(RequestAd != null) {
			RequestAd(null, null);
		}
	}
	
	public static void FireShowAd() {
		if(ShowAd != null) {
			ShowAd(null, null);
		}
	}
}
