/*
 * Cycles background music through muza, with index -1 meaning muted. The choice is saved under
 * musicSelected, and the track number and an on or off label are shown.
 */
using UnityEngine;

public class MuzaManager : MyMgr {
    public AudioClip[] muza;
    private int current;
    public AudioSource audios;
    private GUIText muzaText;
    public string onState;
    public string offState;
	void Awake(){
		Initialize();
		// In C#, -1 % n stays -1, so a saved mute survives this step; muza must not be empty.
		current=MyPrefs.GetInt("musicSelected",current)%muza.Length;
        muzaText=GameObject.Find("MusicNo").guiText;
	}
    public void Piano () {
        audios.volume=0.5f;
    }
    public void Duro () {
        audios.volume=1f;
    }

    public bool isMuted () {
        return current==-1;
    }
    public void Play () {
        if(current==-1) {
			audios.Stop();
            muzaText.text=string.Empty;
			guiText.text=offState;
        } else {
		    audios.clip=muza[current];
			muzaText.text=(current+1)+"";
            audios.Play();
            guiText.text=onState;
        }
	}
	public void SetMusic(int cur,bool force){
		// A choice already saved by the player wins unless force is set.
		if(force||!MyPrefs.HasKey("musicSelected")) {
			current=cur%muza.Length;
	        Play();
		}
	}
    void OnMouseDown () {
        if (!visible ()) {
            return;
        }
        OnTap.consume ();
		// With three clips, successive taps go 0, 1, 2, -1, 0.
		if(current==-1){
			current=0;
		} else if(current==muza.Length-1){
			current=-1;
		} else {
			current=(current+1)%muza.Length;
		}
		
        soundManger().PlayClick();
        Play();
		MyPrefs.SetInt("musicSelected",current);
	}
	
}
