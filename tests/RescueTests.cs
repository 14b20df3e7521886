/*
 * Plays the rescue game through RescueScene's typed commands, one level per test. It checks the
 * game state machine, the camera rig, the UI screens, saved progress and scores. The helpers name
 * the current state by its class, look up a level's info by id, and tell whether a UI screen is
 * showing. A further helper drops a rock onto the player to deal damage. A level starts with the
 * level command and advances through frames, waits, clicks and answers.
 */
using System;
using UnityEngine;
using Xunit;

// The rescue game played from typed commands on the example's scene, one test a job; then the rules they rest on.
public class RescueTests
{
	static RescueScene Open()
	{
		RescueScene s = new RescueScene();
		s.Build();
		return s;
	}

	static string State(RescueScene s)
	{
		// A null state means no level is running.
		return s.game.state == null ? null : s.game.state.GetType().Name;
	}

	static LevelInfo Info(RescueScene s, int id)
	{
		// An id missing from the level list makes Array.Find return null, and reading info from it
		// then throws.
		return Array.Find(s.game.levelInController.levels, l => l.info.id == id).info;
	}

	static bool Shown(RescueScene s, ToggleUIObjectsEnum type)
	{
		// Checks activeInHierarchy, so a screen counts as shown only while its on-state object and
		// all of its parents are active.
		return Array.Find(s.ui.Screens, t => t.screenType == type).stateOn.activeInHierarchy;
	}

	/// <summary>A rock thrown down onto the player: one impact of about 120.</summary>
	static void Hit(Transform player)
	{
		GameObject rock = new GameObject("Rock");
		// From 2.4 above the player at 120 downward, the rock strikes within a step or two.
		rock.transform.position = player.position + Vector3.up * 2.4f;
		rock.AddComponent<BoxCollider>();
		rock.AddComponent<Rigidbody>().velocity = Vector3.down * 120;
	}

	[Theory]
	[InlineData(0, "Intro")]
	[InlineData(1, "CampaignPreload")]
	[InlineData(2, "InvestigationTrip")]
	[InlineData(3, "RescueTripCutscene")]
	[InlineData(4, "IntroPreload")]
	[InlineData(5, "DayOutroPreload")]
	[InlineData(11, "EveningOutroPreload")]
	public void LevelCommandStartsTheStateItsGameTypeNames(int id, string state)
	{
		// Each id opens the named state and becomes the current level, and starting any of them
		// hides the menu.
		RescueScene s = Open();
		Typed.Run(s, "level " + id);
		Assert.Equal(state, State(s));
		Assert.Equal(id, s.game.levelInController.GetCurrentLevel().info.id);
		Assert.False(s.root.menu.activeSelf);
	}

	[Fact]
	public void WrongCommandsPrintAnErrorAndTheProgramGoesOn()
	{
		RescueScene s = Open();
		// Five of the six lines fail: an unknown level, an answer with no level running, a click
		// on nothing, an unknown word, and level 1 sent while level 2 runs. Only level 2 takes
		// effect.
		string output = Typed.Run(s, "level 7", "answer Maybe", "click Nowhere", "jump", "level 2", "level 1");
		Assert.Equal(5, output.Split("error:").Length - 1);
		Assert.Equal("InvestigationTrip", State(s));
	}

	[Fact]
	public void CampaignLevelGoesFromBriefingThroughTheCluesToSuccess()
	{
		RescueScene s = Open();
		Typed.Run(s, "level 1");
		Assert.Equal("CampaignPreload", State(s));
		Assert.Null(Camera.main);
		// The campaign preload runs with no main camera. A press and release of the mouse button
		// moves on to the briefing, and after start a 2.2 s wait reaches accident observation with
		// the player hidden.
		Typed.Run(s, "button 0 down", "button 0 up");
		Assert.Equal("Briefing", State(s));
		Assert.True(Shown(s, ToggleUIObjectsEnum.Briefing));
		Typed.Run(s, "start");
		Scene.Wait(2.2f);
		Assert.Equal("AccidentObservation", State(s));
		Assert.False(s.game.player.gameObject.activeSelf);

		// A clue marker's first click closes the rig on its spawned debris and shows its
		// description, with the move button hidden. A second click returns to lookout. The move
		// button appears once the victim is seen, and only one marker stays selected.
		Typed.Run(s, "click DebrisMarker");
		Assert.Equal(GoatCameraMode.ClueClose, s.rig.mode);
		Assert.Equal("Debris(Clone)", s.rig.target.name);
		Assert.Equal("A broken surfboard lies on the sand", s.ui.descriptionLabel.text);
		Assert.False(s.ui.makeMoveButton.gameObject.activeSelf);
		Typed.Run(s, "click DebrisMarker");
		Assert.Equal(GoatCameraMode.Lookout, s.rig.mode);
		Typed.Run(s, "click VictimMarker");
		Assert.True(s.ui.makeMoveButton.gameObject.activeInHierarchy);
		Typed.Run(s, "click DebrisMarker");
		Assert.Single(UnityEngine.Object.FindObjectsOfType<GoatCameraTarget>(), m => m.selected);
		Typed.Run(s, "zoomout");
		Assert.Equal(GoatCameraMode.Lookout, s.rig.mode);
		Assert.False(s.ui.descriptionPanel.gameObject.activeSelf);

		// Answering Boat starts the rescue trip, and zooming out aims the rig at the player.
		// Throttle for 400 frames reaches success with 1333 points, which is 333 + 1000 with no
		// penalties. Level 1 is completed, level 2 opened, and the win clip plays over the
		// dashboard.
		Typed.Run(s, "answer Boat");
		Assert.Equal("RescueTrip", State(s));
		Typed.Run(s, "zoomout");
		Assert.Same(s.game.player, s.rig.target);
		Typed.Run(s, "axis Throttle 1", "frames 400");
		Assert.Equal("Success", State(s));
		Assert.Equal(1333, PlayerPrefs.GetInt("totalScorePoints"));
		Assert.Equal(CourseStatus.complete, SaveLoader.LoadLevelStatus(1));
		Assert.Equal(CourseStatus.available, SaveLoader.LoadLevelStatus(2));
		Assert.True(Shown(s, ToggleUIObjectsEnum.Dashboard));
		Assert.Equal("win", s.sound.effectSource.clip.name);
		Assert.True(s.sound.effectSource.isPlaying);
	}

	[Fact]
	public void InvestigationRideDrivesToTheCheckpointThenObservesTheAccident()
	{
		RescueScene s = Open();
		Typed.Run(s, "level 2", "frames 1");
		Assert.Equal("InvestigationTrip", State(s));
		Assert.Equal("RescueBoat(Clone)", s.game.player.name);
		Assert.True(Shown(s, ToggleUIObjectsEnum.GameHUD));
		Assert.Equal(Descriptions.LOOKOUT, s.ui.missionLabel.text);
		// The pattern allows a countdown from 01:00 to 02:59.
		Assert.Matches("^0[12]:[0-5][0-9]$", s.ui.timerLabel.text);
		Assert.Equal("100", s.ui.healthLabel.text);
		Assert.True(NJGMap.instance.gameObject.activeInHierarchy);
		Typed.Run(s, "axis Throttle 1", "frames 150");
		Assert.Equal("AccidentObservation", State(s));
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<GoatCameraTarget>().Length);
	}

	[Fact]
	public void RescueRideSwapsTheBoatInWithoutInputThenItDrives()
	{
		RescueScene s = Open();
		// The boat arrives on level 3 with its adapter disabled, so throttle does nothing yet.
		// After 20 frames it is near z = 13, with the driver between 0.5 and 8.5 from its door.
		// After 2.2 s the driver is gone and throttle carries the boat past z = 16.
		Typed.Run(s, "level 3", "axis Throttle 1", "frames 20");
		Transform boat = s.game.player;
		Assert.Equal("RescueBoat(Clone)", boat.name);
		Assert.False(boat.GetComponent<MobileControllerAdapter>().enabled);
		Assert.InRange(boat.position.z, 12.7f, 13.3f);
		Transform driver = Scene.Find("Driver(Clone)").transform;
		Assert.InRange(Vector3.Distance(driver.position, boat.GetComponent<Truck>().driverDoor.position), 0.5f, 8.5f);
		Scene.Wait(2.2f);
		Assert.Equal("RescueTrip", State(s));
		Assert.True(driver == null);
		Typed.Run(s, "frames 50");
		Assert.True(boat.position.z > 16);
	}

	[Fact]
	public void EachLevelLightsOnlyItsTimeOfDay()
	{
		RescueScene s = Open();
		TimeOfDay[] times = s.game.levelOutController.timeOfDay;
		// Level 11 lights only the second light and level 1 only the first. The button press ends
		// level 11 before level 1 is asked for.
		Typed.Run(s, "level 11");
		Assert.Equal(new[] { false, true }, Array.ConvertAll(times, t => t.directionalLight.gameObject.activeSelf));
		Typed.Run(s, "button 0 down", "button 0 up", "level 1");
		Assert.Equal(new[] { true, false }, Array.ConvertAll(times, t => t.directionalLight.gameObject.activeSelf));
	}

	[Theory]
	[InlineData(false, false)]
	[InlineData(false, true)]
	[InlineData(true, false)]
	[InlineData(true, true)]
	public void TripsFailWhenTimeIsUpOrHealthIsGone(bool rescue, bool damage)
	{
		RescueScene s = Open();
		// Without damage the limit drops to 0.2 s and a 0.3 s wait runs it out. The rescue case
		// lowers it only after the investigation leg, just before the answer starts the rescue
		// trip. With damage, one rock empties health.
		if (!rescue && !damage)
			Info(s, 2).timeLimit = 0.2f;
		Typed.Run(s, "level 2");
		if (rescue)
		{
			Typed.Run(s, "axis Throttle 1", "frames 150", "axis Throttle 0");
			if (!damage)
				Info(s, 2).timeLimit = 0.2f;
			Typed.Run(s, "answer Boat");
			Assert.Equal("RescueTrip", State(s));
		}
		if (damage)
			Hit(s.game.player);
		else
			Scene.Wait(0.3f);
		Typed.Run(s, "frames 2");
		Assert.Equal("Failure", State(s));
		Assert.Equal(damage ? "You took too much damage" : "Time is up", s.ui.failReasonLabel.text);
		Assert.True(Shown(s, ToggleUIObjectsEnum.GameOver));
		Assert.Equal("fail", s.sound.effectSource.clip.name);
	}

	[Fact]
	public void SuccessScoresFromTheControllersPenaltiesAndKeepsALaterLevelsStatus()
	{
		RescueScene s = Open();
		// Level 3 is marked complete first, to show that level 2's success does not overwrite a
		// later level. One car hit for 200 and a 50-point outlaw penalty are also stored in their
		// own keys.
		SaveLoader.SaveLevelStatus(3, CourseStatus.complete);
		Typed.Run(s, "level 2", "axis Throttle 1", "frames 150", "answer Boat");
		ScoreController.instance.AddPoints(new ScoringData(200, ScoringObjectType.Car));
		ScoreController.instance.SubsPoints(new ScoringData(50, ScoringObjectType.TrafficOutlaw));
		Typed.Run(s, "frames 200");
		Assert.Equal("Success", State(s));
		Assert.Equal(333 + 1000 - 250, PlayerPrefs.GetInt("totalScorePoints"));
		Assert.Equal(1083, PlayerPrefs.GetInt("Level2Points"));
		Assert.Equal(new[] { 1, 200, 50 }, new[] { PlayerPrefs.GetInt("carsHit"), PlayerPrefs.GetInt("carsHitPoints"), PlayerPrefs.GetInt("trafficOutlaw") });
		Assert.Equal(CourseStatus.complete, SaveLoader.LoadLevelStatus(2));
		Assert.Equal(CourseStatus.complete, SaveLoader.LoadLevelStatus(3));
	}

	[Theory]
	[InlineData(0, "firstStart", "touch", true)]
	[InlineData(4, "firstStart", "button 0 down", false)]
	[InlineData(5, "daytimeLevelsComplete", "frames 210", false)]
	[InlineData(11, "eveningLevelsComplete", "button 0 down", false)]
	[InlineData(199, "firstStart", null, true)]
	[InlineData(299, "daytimeLevelsComplete", null, true)]
	[InlineData(399, "eveningLevelsComplete", null, true)]
	public void CutsceneAndEndLevelsSaveTheirFlagThenReturnToTheMenu(int id, string flag, string skip, bool complete)
	{
		RescueScene s = Open();
		PlayerPrefsExt.PrefKeys key = (PlayerPrefsExt.PrefKeys)Enum.Parse(typeof(PlayerPrefsExt.PrefKeys), flag);
		Typed.Run(s, "level " + id);
		if (skip != null)
		{
			Assert.False(PlayerPrefsExt.GetBool(key, false));
			Assert.False(s.root.menu.activeSelf);
			// A stationary touch is enough to skip the intro. The cutscenes skipped by other input
			// save their flag but leave their status unavailable, while the end levels 199, 299
			// and 399 need no input.
			if (skip == "touch")
				EngineHost.SetTouches(new Touch { fingerId = 0, phase = TouchPhase.Stationary });
			Typed.Run(s, skip == "touch" ? "frames 1" : skip);
		}
		Assert.True(PlayerPrefsExt.GetBool(key, false));
		Assert.Equal(complete ? CourseStatus.complete : CourseStatus.unavailable, SaveLoader.LoadLevelStatus(id));
		Assert.True(s.root.menu.activeSelf);
		Assert.Null(s.game.state);
		Assert.NotNull(Camera.main);
	}

	[Fact]
	public void MenuButtonEndsTheLevelSoTheNextStartsClean()
	{
		RescueScene s = Open();
		Typed.Run(s, "level 2", "axis Throttle 1", "frames 150", "axis Throttle 0");
		Assert.Equal("AccidentObservation", State(s));
		Transform boat = s.game.player;
		// Leaving by the menu button destroys the boat and the camera targets and clears the
		// state. A second run of level 2 therefore spawns exactly two targets again, and the
		// victim click centres the rig on the first target spawn.
		Typed.Run(s, "click MenuButton");
		Assert.True(s.root.menu.activeSelf);
		Assert.Null(s.game.state);
		Assert.True(boat == null);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<GoatCameraTarget>());
		Typed.Run(s, "level 2", "axis Throttle 1", "frames 150", "click VictimMarker");
		Assert.Equal("AccidentObservation", State(s));
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<GoatCameraTarget>().Length);
		Assert.Equal(GoatCameraMode.ClueClose, s.rig.mode);
		Assert.Same(s.game.levelOutController.GetSpawnsByParentType(SpawnType.Target)[0], s.rig.target);
	}
}
