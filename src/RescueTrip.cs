/*
 * Builds the rescue drive in its constructor: it shows the HUD, turns on the player and its
 * virtual-input adapter, picks the goal, points the minimap and camera at the player and starts
 * the level timer. Two callbacks, the timer's onTimeUp and ScoreController's scoreIncEvent, only
 * set flags. UpdateState reads those flags each frame and returns a Failure or a Success. Before
 * it does, it calls Dispose, which removes the score handler and saves the time spent.
 */
using UnityEngine;

/// <summary>
/// Timed drive to the target: goes to Failure on zero health or time up, and to Success when the
/// target's CollectableDestruction is scored.
/// </summary>
public class RescueTrip : LevelState {
	Transform _player;
	CollectableDestruction _goal;
	Timer _rescueTimer;

	bool _targetCollected;
	bool _timeUp;

	public RescueTrip (GameManager input) {
		input.ShowGameHUD();
		input.SetMissionDesciription(Descriptions.RESCUE);
		input.SwitchTimer(true);
		_player = input.player;
		SetUpPlayer(input);
		SetUpTarget(input);
		SetUpMinimap(input);
		SetUpCamera(_player);
		SetUpLevelTimer(input);

		// Dispose removes this handler again; a new delegate for the same method and instance
		// compares equal, so the unsubscribe works.
		ScoreController.instance.scoreIncEvent += new ScoreController.ScoreIncHandler(OnTargetCollected);
		Debug.Log("RescueTrip > loaded");
	}
	public override void Init () {
		base.Init();
	}

	public override LevelState UpdateState (GameManager input) {
		// Damage is checked before time and success, so a frame with zero health and time up
		// reports the damage.
		if (_player.GetComponent<Player>().health <= 0) {
			Dispose();
			input.SetFailReason("You took too much damage");
			return new Failure(input);
		}
		if (_timeUp) {
			Dispose();
			input.SetFailReason("Time is up");
			return new Failure(input);
		}
		if (_targetCollected) {
			Dispose();
			return new Success(input);
		}

		input.UpdateHealth(_player.GetComponent<Player>().health);
		input.UpdateTimer(Timer.TimeStatusInString(_rescueTimer.GetTimeRest));
		input.uiManager.SwitchSteerArrows(SettingsController.instance.virtualInput);
		_rescueTimer.Tick();

		return this;
	}

	void SetUpPlayer (GameManager input) {
		_player.gameObject.SetActive(true);
		MobileControllerAdapter adapter = _player.GetComponent<MobileControllerAdapter>();
		if (adapter != null) {
			adapter.enabled = true;
		}
	}
	/// <summary>
	/// The first target spawn, as CampaignPreload chose it, with its CollectableDestruction back on.
	/// </summary>
	void SetUpTarget (GameManager input) {
		input.SetTarget(input.levelOutController.GetSpawnsByParentType(SpawnType.Target)[0]);
		_goal = input.target.GetComponentInChildren<CollectableDestruction>();
		_goal.Switch(true);
	}
	void SetUpMinimap (GameManager input) {
		input.minimap.gameObject.SetActive(true);
		NJGMap.instance.miniMap.target = _player;
		MinimapCamera.instance.target = _player;
	}
	void SetUpCamera (Transform target) {
		GoatCamera gCam = Camera.main.transform.parent.GetComponent<GoatCamera>();
		gCam.target = target;
		gCam.mode = GoatCameraMode.ThirdPersonClose;
	}
	void SetUpLevelTimer (GameManager input) {
		_rescueTimer = new Timer();
		_rescueTimer.StartTimer();
		_rescueTimer.SetTimeLimit = input.levelInController.GetCurrentLevel().info.timeLimit;
		_rescueTimer.onTimeUp += new Timer.TimeUpDelegate(LevelTimeIsUp);
	}
	void LevelTimeIsUp () {
		_timeUp = true;
	}
	void OnTargetCollected (ScoringObjectType scoreType) {
		// Matches by type alone, so scoring any object of the goal's type counts as the rescue.
		if (scoreType == _goal.type) {
			_targetCollected = true;
		}
	}

	protected override void Dispose () {
		// This writes through to PlayerPrefs; it does not flush to disk here.
		PlayerPrefsExt.SetFloat(PlayerPrefsExt.PrefKeys.timeSpent, _rescueTimer.GetCurrentTime);
		ScoreController.instance.scoreIncEvent -= new ScoreController.ScoreIncHandler(OnTargetCollected);
		_targetCollected = false;
		_timeUp = false;
	}
}
