/*
 * Runs the flock and the game around it: a list of PtakLogic birds parented to this rotating
 * object, a GameState machine, a score counter and stored records. ResetGame creates a fresh
 * Figures and the first bird, and outside the tutorial it starts waves. StartPlaying then enables
 * timed spawns and power-ups. Update spawns birds, checks figures 0.25 seconds after the flock
 * changes, counts the shown score up to the real one and steers rotation from input. KillPtak can
 * end the game, and GameOver saves records through MyPrefs and reports them to OnStats.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PtakiLogic : MyMono  {

	private Figures figures;
	public List<PtakLogic> birds = new List<PtakLogic>();
	public GameState gameState;
	public GameObject[] wzorcePtakow; 
	public int 			currentBirdIndex;
	public float 		changeSpeed				 = 0.5f;
	public float 		destinationSpeed		 = 75;
	public float 		idleDestinationSpeed	 = 25;
	public float 		horizontal;
	StartLogic			startLogic = null;
	PointRotate			pointRorate = null;
	WaveManager			waveManager;
	public Color 		deathColor;
	public Color 		currentThemeColor;
	public int 		 	distributionDistance 	= 15;
	bool 			  	changeSign				= false;
	public bool 		idleTime				= false;
	public bool 		keyPressed 				= false;
	public bool 		keyLeftPressed			= false;
	public float 		pressPower				= 0;
	float 				dirSign					= 1;
	int 			 	points					= 0; // Pokazywane.
	int 			 	currentPoints			= 0; // Aktualne
	float 			 	lastPoint				= 0;
	public bool 		revertDirection			= false;
	public GUIText 		pointsText				= null;
	public float 		newBirdFrequency		= 10; // Co ile sekund powinien spaweniowac nowy cirel.
	public float 		nextBird				= 0; // Po ilu sekundach ma pokazac nowy cirel.
	TextManager		 	waveInfo;
	TextManager		 	title;
	TextManager		 	casualties;
	TextManager		 	highscore;
	FigurePoints	 	figurePoints;
	protected MuzaManager muzman;
	PowerUpManager	 	powerUpManager = null;


	public int casualtiesNo = 0;
	public int najWyn = 0;
	public int najFig = 0;
	public int najPta = 0;
	TextManager			figureInfo;
	TextManager			figureExample;
	MetaPoints			casualtiesMeta;
	MetaPoints			birdsMeta;
	MetaPoints			figuresMeta;
	OnStats				stats;
	public MyPrefs.PrefVal osioFig;
	public MyPrefs.PrefVal wszyFig;
	bool				najPtaCh = false;
	bool				najFigCh = false;

	/// <summary>
	/// 0 means no check pending; otherwise Update calls CheckFigures once after this Time.time.
	/// </summary>
	float 				checkBirdsFigureTime = 0;
	string 				najWynTab 			 = "najWyn";
	string 				najPtaTab 			 = "najPta";
	string 				najFigTab 			 = "najFig";
	string 				osioFigTab 			 = "osioFig";
	string 				wszyFigTab 			 = "wszyFig";
	public SoundManager	soundManager;
	TextManager			figuresChecker;
	TextManager 		the		= null;
	TextManager 	 	dodgers = null;
	
	public enum GameState
	{
		WELCOME_SCREEN,
		RESETING,
		GAME_OVER,
		PLAYING,
		TUTORIAL
	};
	
	
	private class Ptak
	{
		public Ptak(PtakLogic ptak)
		{
			this.ptak = ptak;
			// eulerAngles.z runs from 0 to 360 and is folded into -180..180, so 270 becomes -90.
			degree = (int)ptak.transform.parent.transform.rotation.eulerAngles.z;
			if (degree > 180)
				degree -= 360;
			else if (degree < -180)
				degree += 360;
			originalDegree = degree;
		}
		
		public int originalDegree = 0;
		public int degree = 0;
		public PtakLogic ptak;
	}
	
	void Awake()
	{
		the = Find<TextManager>("the");
		dodgers = Find<TextManager>("dodgers");
		soundManager = Find<SoundManager>("soundFx");
		stats = Find<OnStats>("stats");
		figuresChecker = Find<TextManager>("figuresChecker");
		casualtiesMeta = Find<MetaPoints>("casualties_icon");
		birdsMeta = Find<MetaPoints>("birds_icon");
		figuresMeta = Find<MetaPoints>("figures_icon");
		figurePoints = Find<FigurePoints>("figurePoints");
		figureInfo = Find<TextManager>("figureInfo");
		figureExample = Find<TextManager>("figureExample");
		muzman = Find<MuzaManager>("music");
		powerUpManager = Find<PowerUpManager>();
		gameState = GameState.WELCOME_SCREEN;
		pointRorate = GetComponent<PointRotate>();
		waveManager = GetComponent<WaveManager>();
		startLogic = Find<StartLogic>("start2");
		waveInfo = Find<TextManager>("wave");
		casualties = Find<TextManager>("casualties");

		title = Find<TextManager>("title");
		highscore = Find<TextManager>("highscore");
		pointsText = Find<GUIText>("points");
		najWyn = MyPrefs.GetInt(najWynTab, 0);
		najPta = MyPrefs.GetInt(najPtaTab, 0);
		najFig = MyPrefs.GetInt(najFigTab, 0);
		osioFig = MyPrefs.GetVal(osioFigTab, 0);
		wszyFig = MyPrefs.GetVal(wszyFigTab, 0);
		// The inspector value is entered positive and negated once here, so the idle target in
		// Update is dirSign times a negative speed.
		idleDestinationSpeed = -1 * idleDestinationSpeed;
	}

	public void TurnSoundFX(bool turnOn, bool instant)
	{
		soundManager.TurnOn(turnOn);
	}
	
	public void KillBirds()
	{
		if (birds.Count != 0)
		{
			checkBirdsFigureTime = 0;
			// Birds are only faded and scheduled for destruction here; the list is cleared after
			// the loop, not during it.
			foreach(PtakLogic bird in birds)
			{
				bird.working = false;
				Destroy(bird.transform.parent.transform.gameObject, 2);
				iTween.FadeTo(bird.gameObject, iTween.Hash("alpha", 0, "time", 0.5f));
			}
			birds.Clear();
		}
	}

	public void KillPtak(PtakLogic bird)
	{
		birds.Remove(bird);
		// Removing before the count check lets the last death trigger game over; only a game being
		// played ends in one, so the tutorial, a quick game over and the welcome screen do not.
		birdsMeta.SetPoints(birds.Count);
		casualtiesNo++;
		casualtiesMeta.SetPoints(casualtiesNo);
		Destroy(bird.transform.parent.transform.gameObject, 2);
		bird.working = false;
		soundManager.PlayHit();
		iTween.MoveTo(bird.gameObject, iTween.Hash("x", 0, "y", 0, "time", 2));
		iTween.FadeTo(bird.gameObject, iTween.Hash("alpha", 0, "time", 1));
		if (birds.Count == 0)
		{
			checkBirdsFigureTime = 0;
			if (gameState == GameState.PLAYING)
				GameOver(GameState.GAME_OVER);
		} else if (bird.birdAge + 0.25f <= Time.time)
		{
			// Only a bird alive for at least 0.25 seconds schedules a new figure check; birdAge
			// stays 0 for a bird still flying in.
			checkBirdsFigureTime = Time.time + 0.25f;
		}
	}
	
	public void AddPtak(GameObject ptak)
	{
		PtakLogic p = ptak.GetComponentInChildren<PtakLogic>();
		AddPtak(p.ptakType, ptak.transform);
	}

	public void AddPtak()
	{
		// Cycles the templates: with three, successive calls use 0, 1, 2, 0 and so on; ResetGame
		// resets the index to 0.
		AddPtak(currentBirdIndex++ % wzorcePtakow.Length, null);
	}

	public void BonusPoints(int points)
	{
		soundManager.PlayDelayed(soundManager.onPoint, 0.3f);
		AddPoints(points, false);
		figurePoints.SetPoints("+" + points);
	}
	
	public void AddPtak(int whichOne, Transform startPos)
	{
		GameObject ptak = (GameObject)Instantiate(wzorcePtakow[whichOne]);
		ptak.transform.parent = null;
		soundManager.PlaySpawn();
		Floating floating = ptak.GetComponentInChildren<Floating>();
		floating.floatingEnabled = false;
		PtakLogic ptakLogic = ptak.GetComponentInChildren<PtakLogic>();

		if (startPos == null)
		{
			// The bird starts 3.75 units higher and slides into place in 1.5 seconds; iTween then
			// calls EnableBird, which runs fun.
			iTween.MoveFrom(ptak, iTween.Hash("y", 3.75, "time", 1.5f, "easetype", iTween.EaseType.easeInOutSine, "oncompletetarget", ptakLogic.gameObject, "oncomplete",
			                              "EnableBird"));
		}
		else
		{
			ptak.transform.position = startPos.position;
			ptak.transform.rotation = startPos.rotation;
		}
		// Counted at once, before it is working, so the record and the bird counter include birds
		// still flying in.
		birds.Add(ptakLogic);
		if (birds.Count > najPta)
		{
			najPta = birds.Count;
			najPtaCh = true;
		}
		birdsMeta.SetPoints(birds.Count);

		// Parenting to this object makes the bird turn with PointRotate; the figure check follows
		// 0.25 seconds later.
		delayFunc fun = () => {
				ptakLogic.ChangeDirection(dirSign);
				ptakLogic.working = true;
				ptakLogic.birdAge = Time.time;
				ptak.transform.parent = transform;
				floating.floatingEnabled = true;
				checkBirdsFigureTime = Time.time + 0.25f;
			};
		if (startPos == null)
		{
			ptakLogic.funToCall = fun;
		}
		else
		{
			fun();
		}
	}
	
	public void CheckFigures()
	{
		Figures.Figure f = figures.CheckTheFigure(birds);
		if (f != null)
		{
			// A repeated figure scores half, by integer division: 7 points become 3.
			int points = f.uniqueFigure ? f.points() : f.points() / 2;
			BonusPoints(points);
			figureInfo.FlashText(f.uniqueFigure ? "First " + f.name() : f.name(), 5f);
			figureExample.FlashText(figures.visualize(), 5f);
			figuresMeta.SetPoints(figures.combinationCount);

			// Every figure seen sets the all-figures flag.
			if (figures.uniqueIndex.Count == figures.possibilites.Length)
			{
				wszyFig.set(1);
			}
			figuresChecker.FlashText(figures.checkFullfillness(), 2.5f);
			osioFig.sum(f.mask);

			if (figures.combinationCount > najFig)
			{
				najFig = figures.combinationCount;
				najFigCh = true;
			}
		}
	}
	
	public void AddPoints(int point, bool multiple = false)
	{
		if (multiple)
		{
			// Every living bird multiplies the award: 10 points with 3 birds adds 30.
			this.points += birds.Count * point;
		}
		else
		{
			this.points += point;
		}
	}
	
	public void SetGameOverText(bool showAd)
	{
		soundManager.PlayGameOver();
		waveInfo.FlashText("GAME OVER", -1);
	}
	
	public void HideTextInfo()
	{
		figureInfo.ClearText();
		figureExample.ClearText();
		figuresChecker.ClearText();

		the.ClearText();
		dodgers.ClearText();
	}
	
	public void ClearGame()
	{
		HideTextInfo();
		powerUpManager.TurnPowerUps(false);
		KillBirds();
		// Retagged obstacles no longer match the Obstacle tag that birds and power-ups test, and
		// ClearGarbage then removes them.
		foreach(GameObject garbage in waveManager.obstacles)
		{
			garbage.tag = "Garbage";
		}
		waveManager.ClearGarbage();
		gameState = GameState.WELCOME_SCREEN;
		startLogic.SwitchToWelcomeMode();
		HideHud();
	}
	
	public void HideHud()
	{
		if (casualties != null)
			casualties.ClearText();
		the.ClearText();
		dodgers.ClearText();
		waveInfo.ClearText();
		highscore.ClearText();

		casualtiesMeta.SetPoints(0);
		figuresMeta.SetPoints(0);
		birdsMeta.SetPoints(0);
	}
	
	public void StartPlaying()
	{
		nextBird = Time.time + newBirdFrequency;
		powerUpManager.TurnPowerUps(true);
		gameState = GameState.PLAYING;
	}

	public void QuickGameOver(GameState nextGameState)
	{
		// Set before the kills below, so when nextGameState is not PLAYING the last KillPtak does
		// not call GameOver.
		gameState = nextGameState;
		powerUpManager.TurnPowerUps(false);
		waveManager.StopWaves();
		figureInfo.ClearText();
		figureExample.ClearText();

		if (birds.Count != 0)
		{
			// A copy is looped because KillPtak removes from birds, and changing a List during
			// foreach throws.
			foreach (PtakLogic bird in new List<PtakLogic>(birds))
			{
				KillPtak(bird);
			}
		}
		
		foreach(GameObject garbage in waveManager.obstacles)
		{
			garbage.tag = "Garbage";
		}
	}
	
	public void GameOver(GameState nextGameState)
	{
		startLogic.Show(false);
		startLogic.SetColor(currentThemeColor = deathColor);
		waveManager.StopWaves();
		gameState = nextGameState;
		powerUpManager.TurnPowerUps(false);
		SetGameOverText(gameState == GameState.GAME_OVER);
		// Records are stored only on a real game over; each change flag is cleared as its value is
		// saved.
		if (gameState == GameState.GAME_OVER)
		{
			bool newNajPta = false;
			if (najPtaCh)
			{
				najPtaCh = false;
				newNajPta = true;
				MyPrefs.SetInt(najPtaTab, najPta);
			}
			bool newNajFig = false;
			if (najFigCh)
			{
				najFigCh = false;
				newNajFig = true;
				MyPrefs.SetInt(najFigTab, najFig);
			}
			bool newNajWyn = false;
			if (points > najWyn)
			{
				najWyn = points;
				newNajWyn = true;
				MyPrefs.SetInt(najWynTab, najWyn);
			}
			highscore.FlashText(newNajWyn ? "You've set a new record!" : "High Score: " + najWyn, -1f);

			if (newNajWyn || newNajPta || newNajFig)
			{
				stats.SendScoreToLeaderboard();
			}

			if (osioFig.hasChanged() || !osioFig.isConfirmed())
			{
				stats.SendAchivements(osioFig, osioFig.getConfirmed(), figures.possibilites.GetEnumerator());
			}
			if (wszyFig.hasChanged() || !wszyFig.isConfirmed())
			{
				stats.StoreAllFigs(wszyFig);
			}
		}
		the.ClearText();
		dodgers.ClearText();
		figureInfo.ClearText();
		figureExample.ClearText();

		if (casualties != null)
		{
			casualties.FlashText("Casualties: " + casualtiesNo, -1f);
		}
		if (birds.Count != 0)
		{
			foreach(PtakLogic bird in new List<PtakLogic>(birds))
			{
				KillPtak(bird);
			}
		}
		foreach(GameObject garbage in waveManager.obstacles)
		{
			garbage.tag = "Garbage";
		}
	}
	
	public void ResetGame(GameState nextGameState)
	{
		// Only runs from GAME_OVER, WELCOME_SCREEN or TUTORIAL; a call while PLAYING or RESETING
		// does nothing.
		if (gameState != GameState.GAME_OVER && gameState != GameState.WELCOME_SCREEN && gameState != GameState.TUTORIAL)
			return;
		// figures is created only here, so CheckFigures and GameOver need ResetGame to have run
		// first.
		figures = new Figures();
		title.ClearText();
		startLogic.SetColor(currentThemeColor = startLogic.ResetThemeColor());
		gameState = nextGameState;
		waveInfo.ClearText();
		if (casualties != null)
		{
			casualties.ClearText();
		}
		highscore.ClearText();
		najPtaCh = false;
		najFigCh = false;
		casualtiesMeta.SetPoints(0);
		figuresMeta.SetPoints(0);
		birdsMeta.SetPoints(0);
		checkBirdsFigureTime = 0;
		casualtiesNo = 0;
		currentBirdIndex = 0;
		points = 0;
		currentPoints = points;
		pointsText.text = points.ToString();
		AddPtak();
		// 0 disables timed spawns until StartPlaying sets the first one newBirdFrequency seconds
		// ahead.
		nextBird = 0;
		waveManager.ClearGarbage();
		if (gameState != GameState.TUTORIAL)
		{
			waveManager.StartWaves();
			startLogic.ShowControlTip(true);
		}
		GC.Collect();
	}
	
	void Update ()
	{
		if (gameState == GameState.PLAYING)
		{
			if (nextBird != 0 && nextBird < Time.time)
			{
				AddPtak();
				nextBird = Time.time + newBirdFrequency;
			}
		}
		if (gameState == GameState.PLAYING || gameState == GameState.TUTORIAL)
		{
			if (checkBirdsFigureTime != 0 && checkBirdsFigureTime < Time.time)
			{
				checkBirdsFigureTime = 0;
				CheckFigures();
			}
		}
		if (currentPoints < points)
		{
			if (lastPoint < Time.time)
			{
				int diff = points - currentPoints;
				// Counting speeds up when far behind: within 50 while playing it steps every 0.05
				// seconds, otherwise every 0.01, and over 100 behind each step adds 5. From 20
				// toward 130, it climbs 5 every 0.01 seconds.
				lastPoint = Time.time + (gameState == GameState.PLAYING && diff < 50 ? 0.05f : 0.01f);
				// Comparing quotients before and after the step catches a crossed multiple even
				// with steps of 5: with changeThemeEvery 100, going from 98 to 103 gives 0 then 1
				// and changes the theme.
				int a = currentPoints / startLogic.changeThemeEvery;
				currentPoints++;
				if (diff > 100)
				{
					currentPoints += 4;
				}
				int b = currentPoints / startLogic.changeThemeEvery;
				if (gameState != GameState.GAME_OVER && b != a)
					startLogic.SetColor(currentThemeColor = startLogic.GetNextThemeColor());
				pointsText.text = currentPoints.ToString();
			}
		}
		
		float cSpeed = changeSpeed;
		float dSpeed = destinationSpeed;
		// Matches the slow-motion power-up, which sets timeScale to exactly 0.5.
		if (Time.timeScale == 0.5f) {
			cSpeed *= 1.95f;
			dSpeed *= 1.95f;
		}

		// Example with idleDestinationSpeed -25 and dSpeed 75: a left press at pressPower 0.5
		// eases toward Max(-25, 37.5) = 37.5, a right press toward -37.5, and no press toward
		// dirSign times -25.
		if (keyPressed && !idleTime) {
			if (keyLeftPressed) {
				horizontal = Mathf.Lerp(horizontal, Mathf.Max(idleDestinationSpeed, pressPower * dSpeed), Time.deltaTime * cSpeed);
			} else {
				horizontal = Mathf.Lerp(horizontal, -1 * Mathf.Max(idleDestinationSpeed, dSpeed * pressPower), Time.deltaTime * cSpeed);
			}
		}
		else {
			horizontal = Mathf.Lerp(horizontal, dirSign * idleDestinationSpeed, Time.deltaTime * cSpeed);
		}
		pointRorate.rotateSpeed = (revertDirection ? -1 : 1) * horizontal;
		// dirSign follows the last movement: negative horizontal gives 1 and positive gives -1.
		// The idle target then keeps that sign, so the flock drifts on the way it last turned.
		if (horizontal < 0 && dirSign != 1)
		{
			changeSign = true;
			dirSign = 1f;
		}
		else if (horizontal > 0 && dirSign != -1) 
		{
			changeSign = true;
			dirSign = -1f;
		}
		if (changeSign)
		{
			changeSign = false;
			foreach(PtakLogic p in birds)
			{
				p.ChangeDirection(dirSign);
			}
		}
	}
	
	/// <summary>
	/// Spreads the birds so neighbours sit at least distributionDistance degrees apart, then eases
	/// each toward its new angle with SetChange.
	/// </summary>
	public void DistributePtaki()
	{
		List<Ptak> ptaki = new List<Ptak>();
		foreach(PtakLogic p in birds)
		{
			ptaki.Add(new Ptak(p));
		}
		ptaki.Sort(delegate(Ptak x, Ptak y) {
			return x.degree - y.degree;
		});
		bool stable = true;
		// stable is set whenever a pass moves a bird, and the loop runs until a pass moves none.
		// With distance 15 and birds at 0 and 10, the first is pushed by 15 - 10 = 5 to -5; the
		// second then sees 15 and stays.
		while (stable) {
			stable = false;
			for (int i = 0; i < ptaki.Count; ++i) {
				Ptak p = ptaki[i];
				Ptak left = (i == 0) ? null : ptaki[i - 1];
				Ptak right = (i == ptaki.Count - 1) ? null : ptaki[i + 1];
				int diff = 0;
				int diff2;
				if (left != null && (diff2 = regularDiff(p.degree, left.degree)) < distributionDistance) {
					diff += distributionDistance - diff2;
				}
				if (right != null && (diff2 = regularDiff(right.degree, p.degree)) < distributionDistance) {
					diff -= distributionDistance - diff2;
				}
				if (diff != 0) {
					p.degree += diff;
					stable = true;
				}
			}
		}
		// The first and last birds in the sorted list are never compared with each other, so the
		// spread does not wrap around ±180.
		foreach (Ptak p in ptaki) {
			p.ptak.SetChange(p.degree - p.originalDegree);
		}
	}

	int regularDiff(int left, int right)
	{
		int diff = Mathf.Abs(left - right);
		return diff;
	}
}
