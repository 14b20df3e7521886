/*
 * A short hand-over into InvestigationTrip. The constructor clears the screen, points the camera
 * at the player in a close front view and makes the weather follow the player. Because the
 * constructor already sets _complete to true, the first UpdateState pushes the player's rigidbody
 * down and returns a new InvestigationTrip.
 */
using UnityEngine;

public class InvestigationRideCutscene : LevelState {

	float _duration;
	bool _complete;
	Timer _cutsceneTimer;
	GameObject _character;
	
	public InvestigationRideCutscene (GameManager input) {
		_duration = 2;
		input.ShowEmptyScreen();
		SetUpCamera(input.player);
		SetupWeather(input);
		_complete = true;
	}
	public override void Init () {
		base.Init ();

	}


	public override LevelState UpdateState (GameManager input) {	

		if (_complete) {
			// A downward force of 10 on the player's rigidbody; RescueTripCutscene uses 50 for the
			// same step.
			input.player.GetComponent<Rigidbody>().AddForce(Vector3.up * -10);
			LevelState newState = new InvestigationTrip(input);
			Dispose ();
			return newState;
		}
		else {
			_cutsceneTimer.Tick();
		}
		return this;
	}
	void SetUpCutsceneTimer () {
		_cutsceneTimer = new Timer();		
		_cutsceneTimer.onTimeUp += new Timer.TimeUpDelegate(CutsceneEnd);
		_cutsceneTimer.SetTimeLimit = _duration;
		_cutsceneTimer.StartTimer();
	}

	/// <summary>
	/// The GoatCamera component sits on the parent of Camera.main, not on the camera itself.
	/// </summary>
	void SetUpCamera (Transform target) {
	    GoatCamera gCam = Camera.main.transform.parent.GetComponent<GoatCamera>();
		gCam.target = target;
		gCam.mode = GoatCameraMode.FrontViewClose;
	}

	void SetupWeather (GameManager input) {
		WeatherManager.instance.SetTarget = input.player.gameObject;
	}

	/// <summary>
	/// Places the driver 10 units to the player's right, brings the driver door to that height, and
	/// walks the driver to the door linearly over _duration seconds.
	/// </summary>
	void PlaceIdleCharacter (GameManager input) {
		Vector3 playerPos = input.player.position;
		playerPos += input.player.right * 10;
		Transform driverDoor = input.player.GetComponent<Truck>().driverDoor;
		driverDoor.position = new Vector3(driverDoor.position.x, playerPos.y, driverDoor.position.z);
		_character = GameObject.Instantiate(input.player.GetComponent<Truck>().driver) as GameObject;
		_character.transform.position = playerPos;

		_character.GetComponent<DriverBehavior>().SetSpeed(1);
		_character.transform.LookAt(driverDoor);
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
