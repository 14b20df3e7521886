/*
 * Builds the rescue game's menu as static objects under one Menu root: settings toggles and a
 * slider, a two-car showroom and two local achievements. It then drives that menu from host
 * commands. Build must run before Command or Status, because both read the static fields it fills.
 * Command checks that the menu is showing for the commands that touch its widgets, applies the
 * change and then runs one frame. restart destroys the whole tree and builds it again, while
 * PlayerPrefs keep their values.
 */
using System;
using UnityEngine;

/// <summary>
/// What the rescue game's menu holds: settings, showroom and achievements. RescueScene builds it with the scene.
/// PlayerPrefs outlive the menu objects, so `restart` rebuilds the menu as the game's next run would find it.
/// </summary>
public static class MenuParts
{
	/// <summary>
	/// Replaced on every Build, so anything holding the old object, such as GameRoot.menu, has to
	/// be updated after a restart.
	/// </summary>
	public static GameObject root;
	public static SettingsController settings;
	public static ShowroomSelector showroom;
	public static LeaderboardManager board;
	/// <summary>
	/// Reset by each Build and set only when the board raises AchievementInit; until then Status
	/// prints none loaded.
	/// </summary>
	public static bool achievementsLoaded;

	public static void Build()
	{
		root = new GameObject("Menu");
		BuildSettings();
		BuildShowroom();
		BuildAchievements();
	}

	/// <summary>
	/// Creates a child object and returns the component added to it; unlike the scenes' Make, the
	/// object is active from the start.
	/// </summary>
	static T Add<T>(string name, Transform parent) where T : Component
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		return g.AddComponent<T>();
	}

	/// <summary>The toggles as the scene saves them: sound on, buttons off until the first run turns them on.</summary>
	static void BuildSettings()
	{
		settings = Add<SettingsController>("Settings", root.transform);
		Transform t = settings.transform;
		settings.soundToggle = Add<ToggleButton>("SoundToggle", t);
		// Only the sound toggle is set on; the accelerometer and buttons toggles keep their
		// defaults.
		settings.soundToggle.toggled = true;
		settings.accelToggle = Add<ToggleButton>("AccelToggle", t);
		settings.buttonsToggle = Add<ToggleButton>("ButtonsToggle", t);
		settings.sensivitySlider = Add<UISlider>("SensitivitySlider", t);
		settings.sensivitySlider.value = 0.5f;
		// The accelerometer and buttons toggles share one ToggleGroup, as the two input modes.
		Add<ToggleGroup>("InputGroup", t).group = new[] { settings.accelToggle, settings.buttonsToggle };
	}

	static void BuildShowroom()
	{
		showroom = Add<ShowroomSelector>("Showroom", root.transform);
		Car("Jeep", SpawnType.Jeep, false, 100);
		Car("Boat", SpawnType.Boat, true, 80);
		// Init runs after both cars exist as children, so it sees the Jeep (unlocked, 100 hp) and
		// the Boat (locked, 80 hp).
		showroom.Init();
	}

	static void Car(string name, SpawnType type, bool locked, int hp)
	{
		UpgradeUnitImposter unit = Add<UpgradeUnitImposter>(name, showroom.transform);
		unit.gameObject.AddComponent<CarStats>();
		unit.gameObject.AddComponent<MeshRenderer>();
		unit.type = type;
		unit.locked = locked;
		unit.baseHp = hp;
	}

	static void BuildAchievements()
	{
		board = Add<LeaderboardManager>("Achievements", root.transform);
		board.localAchievements = new[] {
			Unit(AchievementType.DaytimeLevels, "daytime_levels", PlayerPrefsExt.PrefKeys.daytimeLevelsComplete),
			Unit(AchievementType.EveningLevels, "evening_levels", PlayerPrefsExt.PrefKeys.eveningLevelsComplete)
		};
		achievementsLoaded = false;
		board.AuthEvent += () => Debug.Log("Menu > signed in as " + Social.localUser.userName);
		board.AchievementInit += () => achievementsLoaded = true;
		board.LeaderboardLoadEvent += () => Debug.Log("Menu > leaderboard loaded");
	}

	static AchievementUnit Unit(AchievementType type, string id, PlayerPrefsExt.PrefKeys key)
	{
		// Named after the enum value, e.g. DaytimeLevels, with an unlocker child named
		// UnlockDaytimeLevels.
		AchievementUnit unit = Add<AchievementUnit>(type.ToString(), board.transform);
		unit.type = type;
		unit.displayName = type.ToString();
		unit.AndroidIDFree = id;
		unit.count = 3;
		unit.linkedPrefKey = key;
		// Load runs last, after type, count and linked pref key are set, so it loads with them.
		unit.Load();
		Add<AchievementUnlocker>("Unlock" + type, unit.transform).type = type;
		return unit;
	}

	/// <summary>The menu's buttons; false when the command is not one of them.</summary>
	public static bool Command(string[] w)
	{
		// Only slider, showroom and restart need the menu visible; achievement and pref also work
		// while it is hidden.
		if (Array.IndexOf(new[] { "slider", "showroom", "restart" }, w[0]) >= 0 && !root.activeInHierarchy)
			throw new InvalidOperationException("the menu is hidden: click MenuButton first");
		switch (w[0])
		{
			case "slider":
				// The invariant culture expects a dot as the decimal sign, as in 0.75; text that
				// is not a number throws FormatException.
				settings.sensivitySlider.value = float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture);
				break;
			case "showroom":
				if (w[1] == "upgrade")
					showroom.Upgrade();
				else if (w[1] == "next" || w[1] == "prev")
					showroom.FocusNext(w[1] == "next");
				else
					throw new ArgumentException("say next, prev or upgrade");
				break;
			case "achievement":
				// The name is matched ignoring case, so daytimelevels steps the DaytimeLevels
				// achievement.
				board.GetLocalAchievement((AchievementType)Enum.Parse(typeof(AchievementType), w[1], true)).Step();
				break;
			case "pref":
				// Returns before the shared frame below, so a pref change runs no frame.
				PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
				return true;
			case "restart":
				// Unity destroys the object at the end of the frame, so one frame runs before
				// Build makes the new root.
				UnityEngine.Object.Destroy(root);
				Scene.Frames(1);
				Build();
				break;
			default:
				// An unknown command runs no frame and reports false.
				return false;
		}
		// One frame lets the menu's components react before the next command is read.
		Scene.Frames(1);
		return true;
	}

	public static void Status()
	{
		Console.WriteLine("settings: sound " + OnOff(settings.sounds) + ", input " + (settings.virtualInput ? "buttons" : "accelerometer")
			+ ", sensitivity " + settings.Sensivity + ", audio " + (AudioListener.pause ? "paused" : "playing"));
		Console.WriteLine("  toggles: sound " + OnOff(settings.soundToggle.toggled) + ", accelerometer " + OnOff(settings.accelToggle.toggled)
			+ ", buttons " + OnOff(settings.buttonsToggle.toggled) + "; stored: sounds " + PlayerPrefs.GetInt(GameParameters.SOUNDS)
			+ ", virtual input " + PlayerPrefs.GetInt(GameParameters.VIRTUALINPUT) + ", sensitivity " + PlayerPrefs.GetFloat(GameParameters.SENSIVITY));
		Console.WriteLine("showroom: " + showroom.GetSelectedCarType + (showroom.GetLockedStatus ? " (locked)" : "") + "; stored: "
			+ PlayerPrefs.GetString("carName") + ", hp " + PlayerPrefs.GetInt("selectedCarHitPoints") + ", level "
			+ PlayerPrefs.GetInt("selectedCarLevel") + ", upgrade cost " + PlayerPrefs.GetInt("selectedCarUpgradeCost"));
		// Each achievement adds ", Type progress/count", followed by complete once it is done.
		string units = "";
		foreach (AchievementUnit u in board.localAchievements)
			units += ", " + u.type + " " + u.progress + "/" + u.count + (u.complete ? " complete" : "");
		Console.WriteLine("achievements: " + board.AchivementsCount + " in all, "
			+ (achievementsLoaded ? board.AchivementsCompleted + " completed" : "none loaded") + units);
	}

	static string OnOff(bool on)
	{
		return on ? "on" : "off";
	}
}
