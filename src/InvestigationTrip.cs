/*
 * Runs the timed drive toward the lookout point. The constructor shows the HUD, sets the target,
 * minimap, third-person camera and level timer, and subscribes to score events. Each UpdateState
 * checks, in order, player health, the time-up flag and the checkpoint flag, and on a hit disposes
 * and hands over to Failure or AccidentObservation. Otherwise it refreshes HUD health and the
 * countdown and ticks the level timer. The timer callback and the score handler only set flags, so
 * every state change happens inside UpdateState.
 */
using UnityEngine;


public class InvestigationTrip : LevelState {
	Transform _player;

	Timer _CBChatterTimer;
	Timer _freeRideTimer;
	Timer _outlawTimer;

    bool _checkpointReached;
	bool _timeUp;

	public InvestigationTrip (GameManager input) {
		input.ShowGameHUD();
		input.SetMissionDesciription(Descriptions.LOOKOUT);
		_player = input.player;
        SetupTarget(input);
		SetUpMinimapMarkers (input);			
		SetUpCamera(_player);
        SetUpLevelTimer(input);
		
		GameRoot.Ads.ShowMissionStartAds();
		ScoreController.instance.scoreIncEvent += new ScoreController.ScoreIncHandler(OnCheckpointReached);
        Debug.Log("InvestigationRide > loaded");
	}
	public override void Init () {
		base.Init();
	}
    
	public override LevelState UpdateState (GameManager input) {	

		// Health is checked first, so a player at zero health fails even if the checkpoint flag is
		// also set on that call.
		if (input.player.GetComponent<Player>().health <= 0) {	
			Dispose();
			input.SetFailReason("You took too much damage");
			return new Failure(input);
		}		
		if (_timeUp) {
			Dispose();			
			input.SetFailReason("Time is up");
			return new Failure(input);
		}
        if (_checkpointReached) {
			Dispose ();			
			return new AccidentObservation(input);
		}

        input.UpdateHealth(_player.GetComponent<Player>().health);
        input.UpdateTimer(Timer.TimeStatusInString(_freeRideTimer.GetTimeRest));  

   
		input.uiManager.SwitchSteerArrows(SettingsController.instance.virtualInput);

        // The flag checks above have already run, so a flag set by the timer callback during this
        // tick takes effect on the next UpdateState call.
        _freeRideTimer.Tick();
   
		return this;
	}
	
	void PlayAmbientSound () {
		GameRoot.Sound.PlayChatter();
		SetUpChatterTimer();
	}	
	/// <summary>
	/// PlayAmbientSound calls this again on each expiry, so the chatter repeats as a chain of fresh
	/// 30-limit timers.
	/// </summary>
	void SetUpChatterTimer () {
		_CBChatterTimer = new Timer();
		_CBChatterTimer.StartTimer();
		_CBChatterTimer.SetTimeLimit = 30;
		_CBChatterTimer.onTimeUp += new Timer.TimeUpDelegate (PlayAmbientSound);
	}	
    void SetUpLevelTimer (GameManager input) {
        _freeRideTimer = new Timer();
        _freeRideTimer.StartTimer();
        _freeRideTimer.SetTimeLimit = input.levelInController.GetCurrentLevel().info.timeLimit;
		_freeRideTimer.onTimeUp += new Timer.TimeUpDelegate (LevelTimeIsUp);
	}
	Timer SetUpTimer (float limit, System.Action callback) {
		Timer newTimer = new Timer();
		newTimer.StartTimer();
		newTimer.SetTimeLimit = limit;
		return newTimer;
	}


	/// <summary>
	/// Caps spawned traffic by difficulty: Easy 7, Medium 12, Hard 15, and 10 for any other value.
	/// The spawner centres on the player.
	/// </summary>
	void SetupNavigationAI (GameManager input) {
		input.levelOutController.carSpawner.gameObject.SetActive(true);
        int count = 10;
        switch(input.levelInController.GetCurrentLevel().info.difficult) {
            case DifficultType.Easy:   count = 7; 
                break;
            case DifficultType.Medium: count = 12;
                break;
            case DifficultType.Hard:   count = 15;
                break;
        }        
        input.levelOutController.carSpawner.maxSpawnAmount = count;
		input.levelOutController.carSpawner.spawnCenter = input.player;
	}	

    void SetupDefaultTarget (GameManager input) {
        SpawnType spawnType = SpawnType.LookoutPoint;
        Transform spawn     = input.levelOutController.GetSpawnByType(spawnType);
		input.SetTarget(spawn);
	}
	/// <summary>
	/// Exempts the target's collider and the player spawn area's collider from outlaw detection,
	/// then routes the monitor's events to the HUD warning, the counter and the score penalty.
	/// </summary>
	void SetupTrafficOutlawMonitor (GameManager input) {
		TrafficOutlawMonitor.instance.target = input.player;		
		TrafficOutlawMonitor.instance.AddExceptionArea(input.target.GetComponent<Collider>());
		TrafficOutlawMonitor.instance.AddExceptionArea(input.levelOutController.GetCurrentLevel.factory.GetSpawnAreaByType(input.levelInController.GetCurrentLevel().spawnController.GetPlayerType).GetComponent<Collider>());

		TrafficOutlawMonitor.instance.StartOutlawEvent += new TrafficOutlawMonitor.TrafficOutlaw(StartPlayerIsOutlaw);
		TrafficOutlawMonitor.instance.CountdownOutlawEvent += new TrafficOutlawMonitor.CountdownOutlaw(CountdownStayPlayerIsOutlaw);
		TrafficOutlawMonitor.instance.OutlawEvent += new TrafficOutlawMonitor.TrafficOutlaw(StayOutlawScorePenalty);
		TrafficOutlawMonitor.instance.BackToEvent += new TrafficOutlawMonitor.TrafficOutlaw(StopPlayerOutlaw);
	}

	void StartPlayerIsOutlaw () {
		GameRoot.Game.SwitchOutlawWarning(true);
		GameRoot.Game.SwitchOutlawCounter(true);
    }
	void CountdownStayPlayerIsOutlaw (float period) {

		GameRoot.Game.SetOutlawCounter(Timer.TimeStatusInString(period));
	}
	/// <summary>
	/// Hides the countdown and subtracts a TrafficOutlaw entry worth 50. Success later reads
	/// TrafficOutlaw points when it totals the score.
	/// </summary>
	void StayOutlawScorePenalty () {
		GameRoot.Game.SwitchOutlawCounter(false);
		ScoringData data = new ScoringData(50, ScoringObjectType.TrafficOutlaw);
		ScoreController.instance.SubsPoints(data);

    }
    void StopPlayerOutlaw () {
		GameRoot.Game.SwitchOutlawWarning(false);
		GameRoot.Game.SwitchOutlawCounter(false);
	}
	void LevelTimeIsUp () {
        _timeUp = true;
	}
    void SetupTarget (GameManager input) {
        SpawnType spawnType = SpawnType.LookoutPoint;
        Transform spawn     = input.levelOutController.GetSpawnByType(spawnType);
		input.SetTarget(spawn);
	}
	void SetUpCamera (Transform target) {
	    GoatCamera gCam = Camera.main.transform.parent.GetComponent<GoatCamera>();
		gCam.target = target;
		gCam.mode = GoatCameraMode.ThirdPersonClose;
	}
	void SetUpMinimapMarkers (GameManager input) {
		input.minimap.gameObject.SetActive(true);
		NJGMap.instance.GenerateMap();
		NJGMap.instance.miniMap.target = input.player;
		NJGMap.instance.miniMap.rotateWithPlayer = true;
		// Sets map item type 2 on the target and 1 on the player; RescueTripCutscene later sets
		// the player's type to 0.
		input.target.GetComponent<NJGMapItem>().type = 2;
		input.player.GetComponent<NJGMapItem>().type = 1;
 		MinimapCamera.instance.target = input.player;
	}
	/// <summary>
	/// Only Checkpoint scoring events set the flag; every other score type is ignored.
	/// </summary>
	public void OnCheckpointReached(ScoringObjectType scoreType) {
        if (scoreType == ScoringObjectType.Checkpoint) {
		   _checkpointReached = true;
        }
	}

	protected override void Dispose () {
        // Success reads this stored elapsed time back as timeSpent to decide the time bonus.
        PlayerPrefsExt.SetFloat(PlayerPrefsExt.PrefKeys.timeSpent, _freeRideTimer.GetCurrentTime);
		_CBChatterTimer = null;
		_freeRideTimer = null;
		_player = null;
        _checkpointReached = false;
        _timeUp = false;
		// Removing a new delegate for the same instance method detaches the one added in the
		// constructor, since delegates compare equal by target and method.
		ScoreController.instance.scoreIncEvent -= new ScoreController.ScoreIncHandler(OnCheckpointReached);
		// Clears any outlaw warning and counter left on screen when leaving this state.
		StopPlayerOutlaw();
    }
}
