/*
 * Builds a flat coloured bar at the top or bottom of the screen and slides its parent in and out
 * with iTween. Start sizes and places the bar, then records the parent's shown position and a
 * hidden position one bar height past the screen edge. Spring and Hide tween the parent between
 * these two positions. The hidden flag makes repeated calls in the same direction do nothing.
 * While a move runs, animating stays true, and with pauseOnShow the time scale is 0 for as long as
 * the pane is shown.
 */
using UnityEngine;
public class MenuPane : MyMono{
	public bool fromDown;
	private GUITexture menuTexture;
	private Vector3 startPosition;
	private Vector3 hiddenPosition;
	public bool pauseOnShow;
	public bool hidden;
	public bool animating;
	public bool ignoreTimeScale;
	public iTween.EaseType animationType=iTween.EaseType.easeOutExpo;
	private delegate float roundFunction(float value);
	public float defaultSpeed=1;
	public float height=0.2f;
	public Color backgroundColor=Color.gray;
	public bool startHidden=true;
	void Start(){
		Texture2D myTexture = new Texture2D (1, 1);
		myTexture.SetPixel (0, 0, Color.white);
		myTexture.Apply ();
		// With a zero scale, the GUITexture's on-screen size comes from pixelInset alone.
		transform.localScale=new Vector3(0,0,1);
		menuTexture = this.gameObject.AddComponent<GUITexture>();
		menuTexture.color = backgroundColor*0.5f;
		var myRoundFunc=new roundFunction(Mathf.Ceil);
		if(fromDown) myRoundFunc=new roundFunction(Mathf.Floor);
		// With Screen.height 854 and height 0.2 the bar works out to 170.8 pixels, which becomes
		// 171 for a top bar and 170 for a bar from below.
		menuTexture.pixelInset = new Rect(0,0,Screen.width,myRoundFunc(Screen.height*height));
		menuTexture.texture = myTexture;
		menuTexture.enabled = true;
		var myPos=transform.position;
		if(!fromDown) myPos.y+=1-height;
		transform.position=myPos;
		startPosition=transform.parent.position;
		hiddenPosition=transform.parent.position;
		if(!fromDown) {
			// For a top bar whose parent sits at y 0 with height 0.2, hiding moves the parent to
			// 0.2, so the bar's lower edge rises from 0.8 to 1.0.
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
	public bool isAnimating(){return animating;}
	
	public void Switch(){
		if(hidden) Spring(defaultSpeed);
		else Hide(defaultSpeed);
	}
	
	public void Spring(float speed){
		if(!hidden) return;
		hidden=false;
		animating=true;
		if(pauseOnShow) Time.timeScale=0;
		iTween.MoveTo(transform.parent.gameObject,iTween.Hash("position",startPosition,"time",speed,"easetype",animationType,"ignoretimescale",ignoreTimeScale));
		// animating clears after speed, the same duration given to the tween.
		delay(speed,delegate(){
			animating=false;
		});
	}
	
	public void Show(float speed){
		Spring(speed);
	}
	
	public void Hide(float speed){
		if(hidden) return;
		hidden=true;
		animating=true;
		if(pauseOnShow) Time.timeScale=1;
		iTween.MoveTo(transform.parent.gameObject,iTween.Hash("position",hiddenPosition,"time",speed,"easetype",animationType,"ignoretimescale",ignoreTimeScale));
		delay(speed,delegate(){
			animating=false;
		});
		
	}
}
