    /*
     * Plays a short boarding scene before RescueTrip. The constructor hides the old player's
     * minimap marker, spawns the level's player vehicle, places its driver beside it walking to
     * the door, and starts a timer of the same _duration. When the timer calls CutsceneEnd, the
     * driver is removed and _complete is set. The next UpdateState then pushes the player's
     * rigidbody down and returns RescueTrip.
     */
    using UnityEngine;

public class RescueTripCutscene : LevelState {

	bool _complete;
	Timer _cutsceneTimer;
	GameObject _character;

	float _duration = 2;
	
	public RescueTripCutscene (GameManager input) {
		input.ShowEmptyScreen();
		// This runs before SwitchPlayerVehicle, so it clears the marker on the outgoing player,
		// not the new one.
		DisableMiniMapMarkers(input);
		SwitchPlayerVehicle(input);
		PlaceIdleCharacter(input);
		SetUpTimer();
		SetUpCamera(input.player);
		SetUpCameraMode(input);
		WeatherManager.instance.SetTarget = input.player.gameObject;		
	}
	public override void Init () {
		base.Init ();
				
	}
	public override LevelState UpdateState (GameManager input) {
		if (_complete) {
			input.player.GetComponent<Rigidbody>().AddForce(Vector3.up * -50);
			LevelState newState = new RescueTrip(input);
			Dispose ();
			return newState;
		}
		else {
			_cutsceneTimer.Tick();
		}

		return this;
	}

	void SwitchPlayerVehicle (GameManager input) {
		Transform playerPrefab = input.levelOutController.GenerateSpawnByType(input.levelInController.GetCurrentLevel().spawnController.GetPlayer, input.levelInController.GetCurrentLevel().spawnController.GetPlayerType);
		input.SetPlayer(playerPrefab);
		// The new player's MobileControllerAdapter is turned off here, and this state never turns
		// it back on.
		input.player.GetComponent<MobileControllerAdapter>().enabled = false;
	}
	void SetUpTimer () {
		_cutsceneTimer = new Timer();		
		_cutsceneTimer.onTimeUp += new Timer.TimeUpDelegate(CutsceneEnd);
		_cutsceneTimer.SetTimeLimit = _duration;
		_cutsceneTimer.StartTimer();
	}
	void DisableMiniMapMarkers (GameManager input) {
		input.player.GetComponent<NJGMapItem>().type = 0;
	}
	void SetUpCamera (Transform target) {
	    Camera.main.transform.parent.GetComponent<GoatCamera>().target = target;
	}

	void SetUpCameraMode (GameManager input) {
		SpawnType playerType = input.levelInController.GetCurrentLevel().spawnController.GetPlayerType;
	}
	void PlaceIdleCharacter (GameManager input) {
		Vector3 playerPos = input.player.position;
		playerPos += input.player.right * 10;
		Transform driverDoor = input.player.GetComponent<Truck>().driverDoor;
		driverDoor.position = new Vector3(driverDoor.position.x, playerPos.y, driverDoor.position.z);
		Vector3 groundPos = Vector3.zero;
		Ray ray = new Ray(playerPos, Vector3.down);
		RaycastHit hit;
		// Casts 10 units down from the spot beside the truck. With no hit, groundPos stays zero,
		// so the driver and door go to height 0. Example: a player at (0,5,0) with right vector
		// (1,0,0) gives (10,5,0), and a hit at y 2 places the driver at (10,2,0).
		if (Physics.Raycast(ray, out hit, 10.0f)) {
			groundPos = hit.point;

		}
		playerPos = new Vector3(playerPos.x, groundPos.y, playerPos.z);
		driverDoor.position = new Vector3(driverDoor.position.x, groundPos.y, driverDoor.position.z);
		_character = GameObject.Instantiate(input.player.GetComponent<Truck>().driver) as GameObject;
		_character.transform.position = playerPos;
		
		_character.GetComponent<DriverBehavior>().SetSpeed(1);
		_character.transform.LookAt(driverDoor);
		// The walk uses the same _duration as the timer, so the walk and the cutscene end
		// together.
		iTween.MoveTo(_character, iTween.Hash ("position", driverDoor, "time", _duration, "easeType", iTween.EaseType.linear));
	}
	void CutsceneEnd() {
		_complete = true;
		_cutsceneTimer.Reset();
		GameObject.Destroy(_character);
	}
	protected override void Dispose () {
	}
}
