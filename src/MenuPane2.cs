/*
 * Slides a bar in and out the same way as MenuPane, but it styles a GUITexture that is already on
 * the object instead of creating one. It starts shown by default, never touches the time scale and
 * keeps no animating flag. Start tints the texture, shifts a top bar down by 1-height, and stores
 * the parent's shown position and the position one bar height past the screen edge. Spring, Show
 * and Hide tween the parent between these two positions only when the hidden flag allows it.
 */
using UnityEngine;
public class MenuPane2 : MonoBehaviour{
	public bool fromDown;
	private GUITexture menuTexture;
	private Vector3 startPosition;
	private Vector3 hiddenPosition;
	public bool ignoreTimeScale;
	private delegate float roundFunction(float value);
	public float defaultSpeed=1;
	public float height=0.2f;
	public Color backgroundColor=Color.gray;
	public iTween.EaseType animationType=iTween.EaseType.easeOutExpo;
	public bool startHidden=false;
	private bool hidden=false;
	void Start(){
		// The object must already carry a GUITexture; without one, the next line fails on a null
		// reference.
		menuTexture = transform.GetComponent<GUITexture>();
		menuTexture.color = backgroundColor*0.5f;
		menuTexture.enabled = true;
		var myPos=transform.position;
		if(!fromDown) myPos.y+=1-height;
		transform.position=myPos;
		startPosition=transform.parent.position;
		hiddenPosition=transform.parent.position;
		if(!fromDown) {
			hiddenPosition.y+=height;
		} else {
			hiddenPosition.y-=height;
		}
		if(startHidden) Hide(0);
	}
	
	void OnMouseDown () {
		OnTap.consume();
	}
	
	public bool isHidden(){return hidden;}
	
	public void Switch(){
		if(hidden) Spring(defaultSpeed);
		else Hide(defaultSpeed);
	}
	
	public void Spring(float speed){
		if(!hidden) return;
		hidden=false;
		iTween.MoveTo(transform.parent.gameObject,iTween.Hash("position",startPosition,"time",speed,"easetype",animationType,"ignoretimescale",ignoreTimeScale));
	}
	
	public void Show(float speed){
		if(!hidden) return;
		hidden=false;
		iTween.MoveTo(transform.parent.gameObject,iTween.Hash("position",startPosition,"time",speed,"easetype",animationType,"ignoretimescale",ignoreTimeScale));
	}
	
	public void Hide(float speed){
		if(hidden) return;
		hidden=true;
		iTween.MoveTo(transform.parent.gameObject,iTween.Hash("position",hiddenPosition,"time",speed,"easetype",animationType,"ignoretimescale",ignoreTimeScale));
	}
}
