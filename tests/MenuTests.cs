/*
 * Drives the rescue game's menu through typed commands. It checks what the settings, the car
 * showroom and achievements store in PlayerPrefs, and what survives a restart. Menu is a thin
 * Scene that hands building, commands and status to MenuParts, whose static fields the tests read.
 * Open resets the engine, builds, and runs one frame before any command.
 */
using System;
using UnityEngine;
using Xunit;

// The rescue game's menu, typed as a player would: settings, showroom, achievements; then the rules they rest on.
public class MenuTests
{
	sealed class Menu : Scene
	{
		public override void Build() { MenuParts.Build(); }
		protected override bool Command(string[] words) { return MenuParts.Command(words); }
		public override void Status() { MenuParts.Status(); }
	}

	static Menu Open()
	{
		EngineHost.Reset();
		Menu m = new Menu();
		m.Build();
		Scene.Frames(1);
		return m;
	}

	[Fact]
	public void TogglesAndSliderAreStoredAndSoundPauses()
	{
		Menu m = Open();
		// Each click flips a toggle from its default. Turning sound off pauses the AudioListener
		// and stores 0. Turning the accelerometer on turns the buttons toggle off and stores
		// virtual input as 0. The slider value is stored as the sensitivity.
		m.Run("click SoundToggle");
		m.Run("click AccelToggle");
		m.Run("slider 0.8");
		SettingsController s = MenuParts.settings;
		Assert.Equal(new[] { false, true, false }, new[] { s.soundToggle.toggled, s.accelToggle.toggled, s.buttonsToggle.toggled });
		Assert.True(AudioListener.pause);
		Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt(GameParameters.SOUNDS), PlayerPrefs.GetInt(GameParameters.VIRTUALINPUT) });
		Assert.Equal(0.8f, PlayerPrefs.GetFloat(GameParameters.SENSIVITY));
	}

	[Theory]
	[InlineData("frames 1", true)]
	[InlineData("click AccelToggle", false)]
	public void InvestigationTripSteerArrowsFollowTheInputChoice(string line, bool arrows)
	{
		// The first line either just runs a frame or switches to the accelerometer. Level 2 then
		// shows its steer arrows only when on-screen buttons are still chosen.
		RescueScene s = new RescueScene();
		s.Build();
		s.Run(line);
		s.Run("level 2");
		s.Run("frames 1");
		Assert.Equal(arrows, Array.Find(s.ui.Screens, t => t.screenType == ToggleUIObjectsEnum.SteerArrows).toggled);
	}

	[Fact]
	public void ShowroomUnlocksStoresAndUpgradesTheSelectedCar()
	{
		Menu m = Open();
		// The next car starts locked. Setting its preference to 1 and then moving away and back
		// re-reads it as unlocked, and the upgrade stores that car's name and upgraded stats.
		m.Run("showroom next");
		Assert.True(MenuParts.showroom.GetLockedStatus);
		m.Run("pref Boat 1");
		m.Run("showroom prev");
		m.Run("showroom next");
		m.Run("showroom upgrade");
		Assert.False(MenuParts.showroom.GetLockedStatus);
		Assert.Equal("Boat", PlayerPrefs.GetString("carName"));
		Assert.Equal(new[] { 100, 2, 1440 }, new[] { PlayerPrefs.GetInt("selectedCarHitPoints"),
			PlayerPrefs.GetInt("selectedCarLevel"), PlayerPrefs.GetInt("selectedCarUpgradeCost") });
	}

	[Fact]
	public void SignsInAndUnlockerAppliesTheAchievement()
	{
		EngineHost.Reset();
		Menu m = new Menu();
		m.Build();
		int raised = 0;
		// Handlers are attached before the first frame so that none of its events are missed. That
		// frame raises two events, and applying the unlocker raises one more.
		MenuParts.board.AuthEvent += () => raised++;
		MenuParts.board.LeaderboardLoadEvent += () => raised++;
		MenuParts.board.AchievementInit += () => raised++;
		Scene.Frames(1);
		Assert.Equal(2, raised);
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("Achivement unlocker > unlocked EveningLevels", Typed.Run(m, "click UnlockEveningLevels"));
		Assert.Equal(3, raised);
		Assert.True(MenuParts.board.GetLocalAchievement(AchievementType.EveningLevels).complete);
		Assert.Equal(new[] { 2, 1 }, new[] { MenuParts.board.AchivementsCount, MenuParts.board.AchivementsCompleted });
	}

	[Fact]
	public void FirstRunStoresDefaultsLaterRunLoadsTheStoredValues()
	{
		// On a first run the defaults are stored: sound on, accelerometer off, buttons on and
		// sensitivity 0.5. The restart then loads the changed values instead, and the paused
		// listener follows the stored sound setting.
		Menu m = Open();
		SettingsController s = MenuParts.settings;
		Assert.Equal(1, PlayerPrefs.GetInt(GameParameters.FIRSTRUN));
		Assert.Equal(new[] { true, false, true }, new[] { s.soundToggle.toggled, s.accelToggle.toggled, s.buttonsToggle.toggled });
		Assert.Equal(0.5f, PlayerPrefs.GetFloat(GameParameters.SENSIVITY));
		m.Run("click SoundToggle");
		m.Run("click AccelToggle");
		m.Run("slider 0.3");
		m.Run("restart");
		s = MenuParts.settings;
		Assert.Equal(new[] { false, true, false }, new[] { s.soundToggle.toggled, s.accelToggle.toggled, s.buttonsToggle.toggled });
		Assert.Equal(0.3f, s.sensivitySlider.value);
		Assert.False(s.virtualInput);
		Assert.True(AudioListener.pause);
	}

	[Theory]
	[InlineData(0, 1200)]
	[InlineData(1, 1440)]
	[InlineData(3, 2073)]
	public void UpgradeRaisesLevelAndCostByAFifth(int upgrades, int cost)
	{
		Menu m = Open();
		for (int i = 0; i < upgrades; i++)
			m.Run("showroom upgrade");
		Assert.Equal(new[] { upgrades + 1, 100 + 20 * upgrades, cost }, new[] { PlayerPrefs.GetInt("selectedCarLevel"),
			PlayerPrefs.GetInt("selectedCarHitPoints"), PlayerPrefs.GetInt("selectedCarUpgradeCost") });
	}

	[Theory]
	[InlineData("prev", "Boat")]
	[InlineData("next next", "Jeep")]
	public void ShowroomWrapsAtBothEnds(string moves, string car)
	{
		// Stepping back from the starting car and stepping forward twice both end on a stored
		// name. carName always matches the showroom's selected type, even on the still-locked
		// Boat.
		Menu m = Open();
		foreach (string move in moves.Split(' '))
			m.Run("showroom " + move);
		Assert.Equal(car, PlayerPrefs.GetString("carName"));
		Assert.Equal(car, MenuParts.showroom.GetSelectedCarType.ToString());
	}

	[Fact]
	public void UnlockerAppliesOnceThenRejects()
	{
		Menu m = Open();
		// Clicking the same unlocker twice logs the unlock first and the rejection after it.
		string log = Typed.Run(m, "click UnlockDaytimeLevels", "click UnlockDaytimeLevels");
		Assert.Contains("unlocked DaytimeLevels", log);
		Assert.True(log.IndexOf("unlocked DaytimeLevels") < log.IndexOf("rejected DaytimeLevels"));
	}

	[Fact]
	public void OnlyACompletedAchievementOutlivesARestart()
	{
		// Two steps leave the achievement incomplete, and the restart resets that progress to 0.
		// Three steps complete it, and completion survives the next restart.
		Menu m = Open();
		m.Run("achievement DaytimeLevels");
		m.Run("achievement DaytimeLevels");
		m.Run("restart");
		AchievementUnit unit = MenuParts.board.GetLocalAchievement(AchievementType.DaytimeLevels);
		Assert.Equal(0, unit.progress);
		for (int i = 0; i < 3; i++)
			m.Run("achievement DaytimeLevels");
		m.Run("restart");
		Assert.True(MenuParts.board.GetLocalAchievement(AchievementType.DaytimeLevels).complete);
	}
}
