/*
 * A two-state button whose state is saved under the runtime class name and defaults to on. action
 * must be set before Start, which applies the saved state with instant true. Each tap flips the
 * state, saves it and reports it with instant false.
 */
using System;using UnityEngine;
public class OnOffSwitcher : MyMgr {
	
    
    public string OnState;
	public string OffState;
    public bool isOn;
	public delegate void OnSwitch(bool state,bool instant);
	protected OnSwitch action;
    void Start(){
		isOn=MyPrefs.GetInt(this.GetType().Name,1)==1;
		guiText.text=isOn?OnState:OffState;
		action(isOn,true);
    }
    protected void OnMouseDown () {
        if(!visible()||OnTap.isConsumed()){
            return;
        }
        OnTap.consume();
		isOn=!isOn;
		guiText.text=isOn?OnState:OffState;
		MyPrefs.SetInt(this.GetType().Name,isOn?1:0);
		action(isOn,false);
		
        soundManger().PlayClick();
    }
	public bool IsTurnedOn(){
		return isOn;
	}
}
