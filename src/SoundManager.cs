/*
 * Plays the game's sound effects through AudioSource components that Start looks up by object
 * name. Every playback is gated by soundOn, which starts false until TurnOn sets it. PlayHit picks
 * its clip from the birds PtakiLogic still holds. Ground impacts are rate-limited: PlayGround
 * plays up to three per frame directly and leaves any surplus for Update to play back one at a
 * time.
 */
using UnityEngine;

public class SoundManager : MyMono {

	public AudioSource onHit1;
	public AudioSource onHit2;
	public AudioSource onTransition;
	public AudioSource onSpawn;
	public AudioSource onWave;
	public AudioSource onFigure;
	public AudioSource onGameOver;
	AudioSource [] onGround;
	public AudioSource onWing;
	public AudioSource onPentagram;
	public AudioSource onQuadHit;
	public AudioSource onShieldHit;
	public AudioSource onShield;
	public AudioSource onFlash;
	public AudioSource onQuad;
	public AudioSource onClone;
	public AudioSource onRunOut;
	public AudioSource onPoint;

	AudioSource onTalk;
	public AudioSource onClick;
	public AudioSource onWipeOut;

	/// <summary>
	/// Earliest Time.time at which PlayTalk may play again.
	/// </summary>
	float onTalkLaftTime;
	public void TurnOn (bool on) {
		soundOn = on;
	}

	int groundIndex;
	int groundFrame;
	int groundCount;
	float groundTime;
	float nextGroundTime;
	PtakiLogic ptaki;
	bool soundOn;
	
	void Start() {
		ptaki = Find<PtakiLogic>("ptaki");
		onHit1 = Find<AudioSource>("onHit1");
		onHit2 = Find<AudioSource>("onHit2");
		onSpawn = Find<AudioSource>("onSpawn");
		onGround = new AudioSource [] {
			Find<AudioSource>("onGround1"),
			Find<AudioSource>("onGround2"),
			Find<AudioSource>("onGround3")
		};
		onTransition = Find<AudioSource>("onTransition");
		onGameOver = Find<AudioSource>("onGameOver");
		onWing = Find<AudioSource>("onWing");
		onPentagram = Find<AudioSource>("onPentagram");
		onQuadHit = Find<AudioSource>("onQuadHit");
		onShieldHit = Find<AudioSource>("onShieldHit");
		onRunOut = Find<AudioSource>("onRunOut");
		onShield = Find<AudioSource>("onShield");
		onFlash = Find<AudioSource>("onFlash");
		onQuad = Find<AudioSource>("onQuad");
		onClone = Find<AudioSource>("onClone");
		onPoint = Find<AudioSource>("onPoint");
		onTalk = Find<AudioSource>("onTalk");
		onClick = Find<AudioSource>("onClick");
		onWave = Find<AudioSource>("onWave");
	}

	public void PlayDelayed (AudioSource source, float time) {
		if (!soundOn)
			return;
		source.PlayDelayed(time);
	}

	public void Play (AudioSource source) {
		if (!soundOn)
			return;
		source.Play();
	}

	/// <summary>
	/// Plays at most once per second: a call at t=10 moves the gate to 11, so calls before then are
	/// dropped, not queued.
	/// </summary>
	public void PlayTalk (float delay) {
		if (soundOn && onTalkLaftTime < Time.time) {onTalkLaftTime = Time.time + 1f;
			onTalk.PlayDelayed(delay);
		}
	}

	public void PlayWing (float delay) {
		if (soundOn)
			onWing.PlayDelayed(delay);
	}

	public void PlayPentagram (float delay = 0) {
		if (soundOn)
			onPentagram.PlayDelayed(delay);
	}

	public void PlayQuadHit (float delay = 0) {
		if (soundOn)
			onQuadHit.PlayDelayed(delay);
	}

	public void PlayTransition (float delay) {
		if (soundOn)
			onTransition.PlayDelayed(delay);
	}

	public void PlayGameOver () {
		if (soundOn)
			onGameOver.PlayDelayed(0.6f);
	}

	public void PlayHit() {
		if (!soundOn)
			return;
		// onHit2 plays only once ptaki.birds is empty; otherwise onHit1 plays.
		if (ptaki.birds.Count == 0) {
			onHit2.Play();
		} else {
			onHit1.Play();
		}
	}

	public void PlaySpawn() {
		if (soundOn)
			onSpawn.Play();
	}

	public void PlayClick() {
		if (soundOn)
			onClick.Play();
	}

	void Update () {
		if (!soundOn || ptaki.gameState == PtakiLogic.GameState.GAME_OVER)
			return;
		// Plays the surplus PlayGround counted, one per Update and at most one per 0.01 s, within
		// the 0.05 s window, while the count is 4 or more. Six calls in one frame leave a count of
		// 6, which yields three deferred plays (at 6, 5 and 4). A PlayGround call in a later frame
		// resets the count to 1 and drops what is left.
		if (groundTime > Time.time && nextGroundTime < Time.time && groundCount >= 4) {
			groundCount --;
			onGround [groundIndex ++ % onGround.Length].Play();
			nextGroundTime = Time.time + 0.01f;
		}
	}

	public void PlayGround () {
		if (!soundOn || ptaki.gameState == PtakiLogic.GameState.GAME_OVER)
			return;
		// The first call in a new frame resets the count. Calls 2 and 3 in the same frame still
		// play at once, and call 4 and later only open the window that Update drains.
		if (groundFrame != Time.frameCount) {
			groundCount = 1;
			groundFrame = Time.frameCount;
		} else {
			if ((++ groundCount) >= 4) {
				groundTime = Time.time + 0.05f;
				return;
			}
		} 
		// groundIndex cycles through the three ground sources in turn.
		onGround [groundIndex ++ % onGround.Length].Play();
	}
}
