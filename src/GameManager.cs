using UnityEngine;
using System;

/// <summary>
/// Runs the current level as a chain of LevelStates: the first one is named by the level's
/// gameType, and each state that comes back from UpdateState takes over and gets Init.
/// </summary>
public class GameManager : MonoBehaviour {

	public LevelInController levelInController;
	public LevelOutController levelOutController;
	public UIManager uiManager;
	public CutsceneManager cutsceneManager;

	public Transform player;
	public Transform target;
	public Camera gameCamera;
	public Transform minimap;

	public bool gameStarted;
	public bool gameLoaded;

	public event Action onZoomOut;

	private LevelState _state;

	public LevelState state {
		get { return _state; }
	}

	void Update () {
		if (_state == null) {
			return;
		}
		LevelState current = _state;
		LevelState next = current.UpdateState(this);
		// A state that stopped or restarted the level meanwhile is not switched back in.
		if (_state == current && next != current) {
			SwitchTo(next);
		}
	}

	public void StartLevel () {
		LevelIn level = levelInController.GetCurrentLevel();
		gameStarted = false;
		gameLoaded = false;
		target = level.target;
		Debug.Log("GameManager > Level: " + level.info.id + " started as " + level.gameType);
		if (level.gameType == GameType.InvestigationRide || level.gameType == GameType.RescueRide) {
			SetUpRide(level);
		}
		SwitchTo(CreateState(level.gameType));
	}

	/// <summary>
	/// The ride levels start without CampaignPreload: the level out, its clues and the player are
	/// set up here. The investigation ride drives the level's vehicle from the start; the rescue
	/// ride's cutscene swaps it in for the lifeguard, who is hidden as after AccidentObservation.
	/// </summary>
	void SetUpRide (LevelIn level) {
		levelOutController.SelectLevel(level.info);
		gameCamera = Camera.main;
		minimap = NJGMap.instance.transform;
		levelOutController.GenerateSpawnsByParentType(SpawnType.Deco);
		levelOutController.GenerateSpawnsByParentType(SpawnType.Target);
		SetTarget(levelOutController.GetSpawnsByParentType(SpawnType.Target)[0]);
		if (level.gameType == GameType.InvestigationRide) {
			levelOutController.GenerateSpawnsByType(SpawnType.LookoutPoint);
			SetPlayer(levelOutController.GenerateSpawnByType(level.spawnController.GetPlayer, level.spawnController.GetPlayerType));
		}
		else {
			levelOutController.GenerateSpawnsByParentType(SpawnType.Lifeguard);
			SetPlayer(levelOutController.GetSpawnsByParentType(SpawnType.Lifeguard)[0]);
			player.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Back in the menu the level is over: the game camera, which cutscenes turn off, is on again
	/// for the next level, the running state is disposed and the level's player removed.
	/// </summary>
	public void StopLevel () {
		if (gameCamera != null) {
			gameCamera.gameObject.SetActive(true);
		}
		if (_state != null) {
			_state.SwitchState();
		}
		_state = null;
		if (player != null) {
			Destroy(player.gameObject);
		}
	}

	void SwitchTo (LevelState state) {
		_state = state;
		state.Init();
	}

	LevelState CreateState (GameType type) {
		switch (type) {
			case GameType.IntroPreload:        return new IntroPreload(this);
			case GameType.DayOutroPreload:     return new DayOutroPreload(this);
			case GameType.EveningOutroPreload: return new EveningOutroPreload(this);
			case GameType.Intro:               return new Intro(this);
			case GameType.InvestigationRide:   return new InvestigationRideCutscene(this);
			case GameType.RescueRide:          return new RescueTripCutscene(this);
			default:                           return new CampaignPreload(this);
		}
	}

	public void SetPlayer (Transform spawn) {
		player = spawn;
		Debug.Log("GameManager > player: " + spawn.name);
	}

	public void SetTarget (Transform spawn) {
		target = spawn;
		Debug.Log("GameManager > target: " + spawn.name);
	}

	/// <summary>
	/// gameLoaded stays false until the cutscene ends (at once when the level has none of that type).
	/// </summary>
	public void StartCutsceneByType (CutsceneType type) {
		gameLoaded = false;
		cutsceneManager.Play(type, GameLoaded);
	}

	public void GameLoaded () {
		gameLoaded = true;
	}

	/// <summary>
	/// The briefing's start button.
	/// </summary>
	public void StartGame () {
		gameStarted = true;
	}

	/// <summary>
	/// The zoom-out button.
	/// </summary>
	public void ZoomOut () {
		if (onZoomOut != null) {
			onZoomOut();
		}
	}

	public void OnReturnToMenu () {
		GameRoot.SetStateByType(StateEnum.MenuState);
		Dispose();
	}

	public void Dispose () {
		StopLevel();
		gameStarted = false;
		gameLoaded = false;
		levelInController.Dispose();
		Debug.Log("GameManager > level disposed");
	}

	public void ShowBriefing ()            { uiManager.ShowScreen(ToggleUIObjectsEnum.Briefing); }
	public void ShowInvestigationScreen () { uiManager.ShowScreen(ToggleUIObjectsEnum.Investigation); }
	public void ShowEmptyScreen ()         { uiManager.ShowScreen(ToggleUIObjectsEnum.Empty); }
	public void ShowGameHUD ()             { uiManager.ShowScreen(ToggleUIObjectsEnum.GameHUD); }
	public void ShowGameOver ()            { uiManager.ShowScreen(ToggleUIObjectsEnum.GameOver); }
	public void ShowDashboard ()           { uiManager.ShowScreen(ToggleUIObjectsEnum.Dashboard); }

	public void HideCarSelectButton ()               { uiManager.Switch(ToggleUIObjectsEnum.CarSelectButton, false); }
	public void SwitchTimer (bool state)             { uiManager.Switch(ToggleUIObjectsEnum.Timer, state); }
	public void SwitchOutlawWarning (bool state)     { uiManager.Switch(ToggleUIObjectsEnum.OutlawWarning, state); }
	public void SwitchOutlawCounter (bool state)     { uiManager.Switch(ToggleUIObjectsEnum.OutlawCounter, state); }

	public void UpdateTimer (string time)            { uiManager.timerLabel.text = time; }
	public void UpdateHealth (float health)          { uiManager.healthLabel.text = Mathf.CeilToInt(health).ToString(); }
	public void SetMissionDesciription (string text) { uiManager.missionLabel.text = text; }
	public void SetFailReason (string reason)        { uiManager.failReasonLabel.text = reason; }
	public void SetOutlawCounter (string time)       { uiManager.outlawCounterLabel.text = time; }
}
