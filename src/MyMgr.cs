/*
 * Base for managers that share one sound component and one ads component across all instances,
 * both found on the first Initialize, plus a text changer looked up for each instance.
 */
using UnityEngine;
public class MyMgr: MyMono {
	private static SoundManager sndMgr=null;
	public SoundManager soundManger(){ return sndMgr;}
	private TextChanger txtChanger;
	public TextChanger textChanger(){ return txtChanger;}
	private static Ads ads=null;
	public Ads adsManager(){ return ads;}
	void Awake(){
		Initialize();
	}
	public void Initialize(){
		if(sndMgr==null){
			sndMgr = Find<SoundManager>("soundFx");
		}
		txtChanger=Find<TextChanger>();
		if(ads==null) ads=Find<Ads>("mon");
	}
}
