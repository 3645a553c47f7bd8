/*
 * Controls one bird on the rotating ring. It eases its parent's rotation toward a target for a
 * limited time and reacts to obstacles and other birds through trigger contacts. It also times out
 * any power it holds. PtakiLogic creates it, calls EnableBird after the fly-in, and receives
 * KillPtak when an unprotected bird hits an obstacle.
 */
using UnityEngine;

public class PtakLogic : MyMono
{
	public float 						changeTime = 0;
	float 					  			 moveTime = 0;
	Quaternion 					  		  toAngle;
	PtakiLogic 					   	  ptakiLogic = null;
	public float 					    birdAge = 0;
	public int 						    ptakType = 0;
	public bool 						   working;
	public MyMono.delayFunc 			funToCall;
	Vector3  							    center;
	public PowerupLogic.PowerType   powerType = PowerupLogic.PowerType.NONE;
	/// <summary>
	/// -1 means no timed power; any other value is the Time.time at which the power expires.
	/// </summary>
	public float 					powerTimeout;
	public GameObject powerAttribute = null;
	WaveManager			   			 waveManager;
	SoundManager		   			soundManager;
	float 		  		    moveTimeDelta = 0.7f;
	public float 		  	  changeTimeDelta = 0.09f;
	float 				 	 changeAngleDelta = 0.05f;
	
	void Awake()
	{
		soundManager = Find<SoundManager>("soundFx");
		ptakiLogic = Find<PtakiLogic>("ptaki");
		waveManager = Find<WaveManager>("ptaki");
		center = Vector3.zero;
		center.z = transform.position.z;
		powerTimeout = -1;
	}
	
	public void SetChange(float degrees)
	{
		moveTime = Time.time + 1;
		// Adds the quaternion's z component, not degrees: 30 degrees adds sin(15°), about 0.259.
		// Quaternion.Lerp in Update normalizes the result.
		float addToDegree = Quaternion.Euler(new Vector3(0, 0, degrees)).z;
		toAngle = transform.parent.transform.localRotation;
		toAngle.z += addToDegree;
	}

	public void SetChange2(float degrees)
	{
		moveTime = Time.time + 1;
		// Also blocks bird-to-bird nudges in OnTriggerEnter2D for 0.75 seconds.
		changeTime = Time.time + 0.75f;
		{
			toAngle = transform.parent.transform.localRotation;
			toAngle.z = degrees;
		}
	}
	
	public void AddChange2(float degrees)
	{
		moveTime = Time.time + 1;
		changeTime = Time.time + 0.75f;
		{
			toAngle = transform.parent.transform.localRotation;
			toAngle.z += degrees;
		}
	}

	public void EnableBird()
	{
		// Called by iTween when the fly-in ends; clearing funToCall makes the setup run once.
		if (funToCall != null)
		{
			funToCall();
			funToCall = null;
		}
	}

	void Update()
	{
		if (moveTime > Time.time)
		{
			transform.parent.transform.localRotation = Quaternion.Lerp(transform.parent.transform.localRotation, toAngle, Time.deltaTime * moveTimeDelta);
		}
		// A shield hit sets powerTimeout to 0, which lands here on the next frame; the power
		// itself stays for 0.75 seconds more while the attribute fades.
		if (powerTimeout != -1 && powerTimeout < Time.time)
		{
			powerTimeout = -1;
			Destroy(powerAttribute, 1);
			iTween.FadeTo(powerAttribute, iTween.Hash("alpha", 0, "time", 0.75f, "easetype", iTween.EaseType.easeInOutBounce));
			iTween.PunchScale(powerAttribute, iTween.Hash("amount", Vector3.one * 1.1f, "time", 0.75f));
			if (powerType == PowerupLogic.PowerType.GODMODE)
			{
				soundManager.Play(soundManager.onRunOut);
			}
			delay(0.75f, ()=>{
					powerType = PowerupLogic.PowerType.NONE;
					powerAttribute = null;
				});
		}
	}


	void OnTriggerStay2D(Collider2D coll) {
		// Continued contact repeats the enter logic each step; changeTime limits bird nudges to
		// one per 0.09 seconds.
		OnTriggerEnter2D(coll);
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if (working)
		{
			if (coll.tag == "Obstacle")
			{
				if (powerType == PowerupLogic.PowerType.GODMODE)
				{
					waveManager.WipeOutObstacle(coll.gameObject, false);
					ptakiLogic.BonusPoints(5);
				}
				else if (powerType == PowerupLogic.PowerType.SHIELD)
				{
					waveManager.CrushObstacle(coll.gameObject);
					soundManager.Play(soundManager.onShieldHit);
					powerTimeout = 0;
				}
				else
				{
					ptakiLogic.KillPtak(this);
				}
			}
			else if (coll.tag == "Bird")
			{
				if (changeTime < Time.time)
				{
					if (working)
					{
						PtakLogic ptak = coll.gameObject.GetComponent<PtakLogic>();
						
						moveTime = Time.time + moveTimeDelta;
						changeTime = Time.time + changeTimeDelta;
						toAngle = transform.parent.transform.localRotation;
						toAngle.z += changeAngleDelta;
						// The other bird is held off 0.15 seconds longer, so within a pair only
						// this one turns.
						ptak.changeTime = Time.time + changeTimeDelta + 0.15f;
					}
				}
			}
		}
	}
	
	public void ChangeDirection(float dir)
	{
		Vector3 v = transform.localScale;
		// Keeps the scale magnitude and sets only its sign: dir -1 mirrors the sprite, dir 1
		// restores it.
		v.x = dir * Mathf.Abs(v.x);
		transform.localScale = v;
	}
}
