/*
 * Drives one power-up pickup. It stays inert until it comes within 1.65 units of the scene origin;
 * then it stops its iTween motion and starts floating. A touching bird then gets its effect
 * through the PtakiLogic, WaveManager and SoundManager found in Awake, and the pickup fades and is
 * destroyed. An obstacle touching a working pickup destroys it with no effect. The killed and
 * working flags keep a pickup from acting more than once.
 */
using UnityEngine;

public class PowerupLogic : MyMono
{

	public GameObject powerAttribute;
	PtakiLogic 		   ptakiLogic;
	public bool 	   working;
	public bool 	   killed;
	public PowerType   powerType;
	/// <summary>
	/// The origin at this object's own z, so the distance test in FixedUpdate ignores depth.
	/// </summary>
	Vector3  		   center;
	WaveManager		   waveManager;
	SoundManager	   soundManager;
	Floating		  floatingLogic;

	public enum PowerType
	{
		NONE = 0,
		CLONE = 1,
		SHIELD = 2,
		FIST = 3,
		SLOWMOTION = 4,
		GODMODE = 5
	}

	public string GetSymbol()
	{
		switch(powerType)
		{
			case PowerType.CLONE:       return "d";
			case PowerType.FIST:        return "p";
			case PowerType.GODMODE:     return "t";
			case PowerType.SHIELD:      return "s";
			case PowerType.SLOWMOTION:  return "h";
			default: return "?";
		}
	}

	public string GetDescription()
	{
		switch(powerType)
		{
			case PowerType.CLONE:       return "Clones a bird\nwhen touched.";
			case PowerType.FIST:        return "Makes a shockwave\nfor the obstacles.";
			case PowerType.GODMODE:     return "Makes a bird\ninvincible.";
			case PowerType.SHIELD:      return "Gives an one\ntime protection.";
			case PowerType.SLOWMOTION:  return "Makes the birds\ntwo times faster.";
			default: return "?";
		}
	}

	void Awake()
	{
		soundManager = Find<SoundManager>("soundFx");
		ptakiLogic = Find<PtakiLogic>("ptaki");
		waveManager = Find<WaveManager>("ptaki");
		center = Vector3.zero;
		center.z = transform.position.z;
		floatingLogic = this.Find<Floating>();
	}

	void FixedUpdate()
	{
		if (!killed && !working)
		{
			// Checked every physics step until it first passes; working then stays true, so the
			// float starts only once.
			if ((transform.position - center).magnitude <= 1.65f)
			{
				working = true;
				iTween.Stop(gameObject);
				floatingLogic.UpdateStartPosition();
				floatingLogic.enabled = true;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if (!killed)
		{
			if (working && coll.tag == "Obstacle")
			{
				iTween.Stop(gameObject);
				killed = true;
				working = false;
				Destroy(transform.gameObject, 2);
				// Pulled toward the origin while fading; the object is destroyed after 2 seconds
				// either way.
				iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", 0, "time", 2));
				iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 1));
			}
			else if (working && coll.tag == "Bird")
			{
				bool doTheKill = true;
				switch(powerType)
				{
					case PowerType.CLONE:
						soundManager.Play(soundManager.onClone);
						// The collider's parent is passed because AddPtak reads the bird type from
						// it and copies that transform's position and rotation for the new bird.
						ptakiLogic.AddPtak(coll.transform.parent.transform.gameObject);
						break;
					case PowerType.FIST:
						waveManager.WipeOutObstacles();
						break;
					case PowerType.SHIELD:
					case PowerType.GODMODE:
						PtakLogic ptak = coll.GetComponent<PtakLogic>();
						// A bird already holding a power keeps it; doTheKill turns false so the
						// pickup stays for another bird.
						if (ptak.powerType == PowerType.NONE)
						{
							GameObject clone = (GameObject)Instantiate(powerAttribute);
							ptak.powerAttribute = clone;
							ptak.powerType = this.powerType;
							// Shield lasts 15 seconds, god mode 10; PtakLogic.Update removes the
							// attribute once Time.time passes this.
							ptak.powerTimeout = Time.time + (powerType == PowerType.SHIELD ? 15 : 10);
							clone.transform.parent = coll.transform;
							Vector3 v = Vector3.zero;
							v.z = clone.transform.position.z; // To camera or not to camera.
							clone.transform.localPosition = v;
							clone.transform.localScale = ptak.ptakType > 1 ? Vector3.one * 0.8f : Vector3.one * 1.1f;
							soundManager.Play(powerType == PowerType.SHIELD ? soundManager.onShield : soundManager.onQuad);
						}
						else
						{
							doTheKill = false;
						}
						break;
					case PowerType.SLOWMOTION:
						// PtakiLogic.Update checks for exactly 0.5 and multiplies its steering
						// speeds by 1.95 while it holds.
						Time.timeScale = 0.5f;
						soundManager.Play(soundManager.onFlash);
						delay(2.5f, true, ()=> Time.timeScale = 1);
						break;
				}

				if (doTheKill)
				{
					iTween.Stop(gameObject);
					killed = true;
					Destroy(transform.gameObject, 2);
					iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 0.5f));
					iTween.PunchScale(gameObject, iTween.Hash("amount", Vector3.one * 1.1f, "time", 0.5f));
				}
			}
		}
	}
}
