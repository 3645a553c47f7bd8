/*
 * Submits three best scores to leaderboards and unlocks figure achievements through AdMobPlugin.
 * Each call is started from the previous call's success callback, so items go one at a time. Each
 * Leader pairs platform leaderboard ids with a score read from PtakiLogic and a MyPrefs key that
 * holds the last submitted value. A tap authenticates first if needed and, on success, submits the
 * scores before showing the leaderboard; a tap when already authenticated only shows it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class OnStats : MyMgr {
	private bool authenticating=false;
	public delegate void onScoreSaveSuccess(int value);
	private abstract class Leader {
		protected PtakiLogic ptaki;
		public Leader(PtakiLogic ptaki){
			this.ptaki=ptaki;
		}
		public abstract string getiOS();
		public abstract string getAndroid();
		public abstract int getScore();
		public abstract String getName();
	}
	private Leader[] leaders;
	private TextChanger changer;
	private PtakiLogic ptakiLogic;
	
	private class HallOfFameLeader : Leader{
		public HallOfFameLeader(PtakiLogic p) :base(p){
		}
		public override string getiOS(){return "MrDodgeLeader";}
		public override string getAndroid(){return "YOUR_LEADERBOARD_ID_SCORE";}
		public override int getScore(){return ptaki.najWyn;}
		public override String getName(){return "zapWyni";}
	}
	private class BirdsLeader : Leader{
		public BirdsLeader(PtakiLogic p) :base(p){
		}
		public override string getiOS(){return "MrDodgeMostBirds";}
		public override string getAndroid(){return "YOUR_LEADERBOARD_ID_BIRDS";}
		public override int getScore(){return ptaki.najPta;}
		public override String getName(){return "zapPtak";}
	}
	private class FiguresLeader : Leader{
		public FiguresLeader(PtakiLogic p) :base(p){
		}
		public override string getiOS(){return "MrDodgeMostFigures";}
		public override string getAndroid(){return "YOUR_LEADERBOARD_ID_FIGURES";}
		public override int getScore(){return ptaki.najFig;}
		public override String getName(){return "zapFigu";}
	}
	
	public void SendScoreToLeaderboard(){
		SendScoreToLeaderboard(leaders.GetEnumerator());
	}
	
	public void StoreAllFigs(MyPrefs.PrefVal wszyFig){
		if(!wszyFig.isConfirmed()) {
			if(AdMobPlugin.IsAuthenticated()){
				AdMobPlugin.UnlockAchievement("YOUR_ACHIEVEMENT_ID_ALL_FIGURES",delegate(bool success) {
					if(success) {
						wszyFig.confirm();
					}
				});
			}
		}
	}
	public void SendAchivements(MyPrefs.PrefVal osioFig,int confirmedMask,IEnumerator figureIterator){
		if(!figureIterator.MoveNext()) return;
		Figures.Figure figure=(Figures.Figure) figureIterator.Current;
		// Once the whole value is confirmed, no figure is checked.
		if(!osioFig.isConfirmed()) {
			// A figure is sent only when its bit is earned but not yet confirmed. With get()
			// 0b0110 and getConfirmed() 0b0010, mask 0b0100 is sent, while mask 0b0010 moves on to
			// the next figure.
			if((figure.mask&osioFig.get())!=0 && (figure.mask&osioFig.getConfirmed())==0) {
				if(AdMobPlugin.IsAuthenticated()){
					// The chain resumes only from the success callback, so a failed unlock or
					// missing authentication ends it for every remaining figure.
					AdMobPlugin.UnlockAchievement(figure.AndroidToken(),delegate(bool success) {
						if(success) {
							osioFig.confirm(osioFig.getConfirmed()|figure.mask);
							SendAchivements(osioFig,confirmedMask,figureIterator);
						}
					});
				}
			} else {
				SendAchivements(osioFig,confirmedMask,figureIterator);
			}
		}
	}
	private void SendScoreToLeaderboard(IEnumerator leaderIterator){
		if(!leaderIterator.MoveNext()) return;
		Leader leader=(Leader) leaderIterator.Current;
		var currentScore=leader.getScore();
		// The saved score defaults to 1, so a current score of 0 or 1 is never submitted; a score
		// of 5 against a saved 3 is sent and then saved.
		var savedScore=MyPrefs.GetInt(leader.getName(),1);
		if(savedScore<currentScore) {
			// The next leader is tried only after this one has been stored, so a failed submit
			// stops the rest.
			SendBestScoreToLeaderboard(leader.getAndroid(),currentScore,delegate(int value) {
				MyPrefs.SetInt(leader.getName(),currentScore);
				SendScoreToLeaderboard(leaderIterator);
			});
		} else {
			SendScoreToLeaderboard(leaderIterator);
		}
	}
	private void SendBestScoreToLeaderboard(String leaderboadId,int value,onScoreSaveSuccess callback){
		if(AdMobPlugin.IsAuthenticated()){
			// callback runs only on a true status; without authentication nothing is sent and
			// nothing is called.
			AdMobPlugin.Score(leaderboadId,value,delegate(bool status) {
				if(status) {
					callback(value);
				}
			});
		}
	}
	
	void Start(){
		ptakiLogic=Find<PtakiLogic>("ptaki");
		leaders=new Leader[]{
			new HallOfFameLeader(ptakiLogic),
			new BirdsLeader(ptakiLogic),
			new FiguresLeader(ptakiLogic)
		};
		// The first leader, the one reading najWyn, becomes the default leaderboard.
		AdMobPlugin.SetDefaultLeaderboard(leaders[0].getAndroid(),false);
		changer=GetComponent<TextChanger>();
		if(!AdMobPlugin.HasLeaderboard()) {
			guiText.text=string.Empty;
		}
	}
    void OnMouseDown() {
        if(!visible()||OnTap.isConsumed()){
            return;
        }
        OnTap.consume();
		if(changer.IsPulsing()) return;
		changer.PulseText();
		soundManger().PlayClick();
		if(!AdMobPlugin.IsAuthenticated()) {
			AdMobPlugin.Authenticate(delegate(bool success) {
				if(success) {
					SendScoreToLeaderboard();
					AdMobPlugin.ShowLeaderboard(null);
				}
				
			});
		} else {
				AdMobPlugin.ShowLeaderboard(null);
		}
	}
	
}
