/*
 * Builds the rescue game's scene for the host and serves its commands and status. Build resets the
 * engine host and lays out the ground, the water and the rocks below them. It then adds the camera
 * rig, minimap, weather, sound, cutscenes and UI, and last of all GameRoot, with GameManager and
 * the level controllers that take the managers built before them. Objects made through Make start
 * inactive and are all switched on together near the end of Build. Prefabs hang under an inactive
 * Prefabs root, so only their spawned copies run. Command handles level, start, zoomout and answer
 * and passes everything else to MenuParts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using CinemaDirector;
using Marker3DOptions;
using UnityEngine;

/// <summary>
/// The rescue game's scene as Unity would load it: GameRoot and GameManager, the level lists of both sides, the UI,
/// the camera rig, weather, minimap, sounds, cutscenes and the prefabs the level states spawn. The lifeguard walks
/// from the shore (z 0) into the water (z 10 on) and swims to the victim (z 30); the rescue boat waits at z 13 and
/// the lookout point with the investigation ride's checkpoint floats at z 21. Shore and water sit on a cliff: what
/// falls off (the shore ends at z -20, the water at z 40) hits the rocks 600 below. Art is a blank placeholder.
/// </summary>
public class RescueScene : Scene
{
	/// <summary>
	/// Index of the ground layer; Build registers the Ground name for it and puts the Ground and
	/// Rocks objects on it.
	/// </summary>
	public const int GroundLayer = 8;
	public GameRoot root;
	public GameManager game;
	public UIManager ui;
	public SoundManager sound;
	public CutsceneManager cutscenes;
	public GoatCamera rig;

	/// <summary>
	/// Objects that Build activates at its end; those made with on false, the screen on-states and
	/// the daylight lights, stay inactive.
	/// </summary>
	readonly List<GameObject> _made = new List<GameObject>();
	/// <summary>
	/// Inactive parent of every prefab; it is created at the start of Build, before any Prefab
	/// call.
	/// </summary>
	Transform _prefabs;

	/// <summary>A new object, kept inactive until Build has set every field, as a scene is loaded.</summary>
	GameObject Make(string name, Transform parent, float x, float y, float z, bool on = true)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		if (on)
			_made.Add(go);
		return go;
	}

	/// <summary>A prefab: an asset, under an object that never runs, so only its copies do.</summary>
	GameObject Prefab(string name)
	{
		// Prefabs are queued for activation too, but under the inactive root they stay inactive in
		// the hierarchy.
		return Make(name, _prefabs, 0, 0, 0);
	}

	static AudioClip Clip(string name, float seconds)
	{
		// The sample count is seconds times 44100, cut to an int, so a 2.5-second clip has 110250
		// samples.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	static void Box(GameObject go, float x, float y, float z, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
	}

	public override void Build()
	{
		// The host is reset and its screen and layer name set before any object is made.
		EngineHost.Reset();
		EngineHost.SetScreen(800, 600);
		EngineHost.SetLayerName(GroundLayer, PhysicLayers.Ground.ToString());
		_prefabs = new GameObject("Prefabs").transform;
		_prefabs.gameObject.SetActive(false);

		// Centre y -0.5 and height 1 put the ground's top at 0; centre z -5 and depth 30 make it
		// span z -20 to 10.
		GameObject ground = Make("Ground", null, 0, -0.5f, -5);
		ground.layer = GroundLayer;
		Box(ground, 40, 1, 30, false);
		// A trigger box from z 10 to 40 and from y -5.5 to -0.5, so its surface matches the
		// waterLevel -0.5 of the floating prefabs.
		GameObject water = Make("Water", null, 0, -3, 25);
		// The water layer is looked up by name, rather than being registered with SetLayerName as
		// the ground layer is.
		water.layer = LayerMask.NameToLayer(PhysicLayers.Water.ToString());
		Box(water, 40, 5, 30, true);
		water.AddComponent<WaterVolume>();
		// Centre -610 and height 20 put the rocks' top at y -600, and at 400 wide they lie under
		// both ground and water.
		GameObject rocks = Make("Rocks", null, 0, -610, 0);
		rocks.layer = GroundLayer;
		Box(rocks, 400, 20, 400, false);
		Make("KeyboardInput", null, 0, 0, 0).AddComponent<KeyboardController>();

		rig = Make("CameraRig", null, 0, 10, -10).AddComponent<GoatCamera>();
		rig.modeOffsets = new[] { new Vector3(0, 3, -6), new Vector3(0, 15, -25), new Vector3(0, 12, -20), new Vector3(0, 3, -6),
			new Vector3(0, 2, -5), new Vector3(0, 2, 6), new Vector3(0, 8, -12) };
		GameObject cam = Make("Main Camera", rig.transform, 0, 0, 0);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().farClipPlane = 600;
		Make("Minimap", null, 0, 0, 0).AddComponent<NJGMap>();
		Make("MinimapCamera", null, 0, 100, 0).AddComponent<MinimapCamera>().gameObject.AddComponent<Camera>();
		Make("ScoreController", null, 0, 0, 0).AddComponent<ScoreController>();
		BuildWeather();
		BuildSound();
		BuildCutscenes();
		BuildUI();

		GameObject rootObject = Make("GameRoot", null, 0, 0, 0);
		root = rootObject.AddComponent<GameRoot>();
		root.sound = sound;
		root.ads = Make("Ads", rootObject.transform, 0, 0, 0).AddComponent<AdsManager>();
		// GameManager takes the UI and cutscene managers built above, and BuildLevels follows
		// because it sets the game's level controllers.
		game = root.game = Make("GameManager", rootObject.transform, 0, 0, 0).AddComponent<GameManager>();
		game.uiManager = ui;
		game.cutsceneManager = cutscenes;
		BuildLevels();

		// Switched on only after every field is set, so no component starts half-configured.
		foreach (GameObject go in _made)
			go.SetActive(true);
		// The menu is built after the scene's objects are active, and GameRoot is pointed at its
		// root.
		MenuParts.Build();
		root.menu = MenuParts.root;
		// One frame lets the activated components start before the first command is read.
		Frames(1);
	}

	void BuildWeather()
	{
		// The rain prefab is a particle system with precipitation behaviour, used as the rainy
		// weather's only visual effect.
		GameObject rain = Prefab("Rain");
		rain.AddComponent<ParticleSystem>();
		rain.AddComponent<PrecipitationBehavior>();
		GameObject weathers = Make("WeatherManager", null, 0, 0, 0);
		Weather clear = Make("Clear", weathers.transform, 0, 0, 0).AddComponent<Weather>();
		// Clear weather gets empty effect arrays rather than null.
		clear.visualEffects = new VisualEffect[0];
		clear.soundEffects = new SoundEffect[0];
		Weather rainy = Make("Rainy", weathers.transform, 0, 0, 0).AddComponent<Weather>();
		rainy.type = WeatherType.Rain;
		rainy.visualEffects = new[] { new VisualEffect { effect = rain } };
		rainy.soundEffects = new[] { new SoundEffect { effect = Clip("rain", 10), volume = 0.5f } };
		// The manager's list holds clear first, then rainy.
		weathers.AddComponent<WeatherManager>().weathers = new[] { clear, rainy };
	}

	void BuildSound()
	{
		GameObject go = Make("SoundManager", null, 0, 0, 0);
		sound = go.AddComponent<SoundManager>();
		AudioSource[] sources = new AudioSource[4];
		for (int i = 0; i < 4; i++)
			sources[i] = Make(new[] { "Ambient", "Music", "Effects", "Chatter" }[i], go.transform, 0, 0, 0).AddComponent<AudioSource>();
		sound.ambientSource = sources[0];
		sound.musicSource = sources[1];
		sound.effectSource = sources[2];
		sound.chatterSource = sources[3];
		sound.ambient = Clip("surf", 20);
		sound.music = Clip("theme", 60);
		sound.fail = Clip("fail", 3);
		sound.win = Clip("win", 3);
		sound.chatter = new[] { Clip("radio1", 2), Clip("radio2", 2) };
	}

	/// <summary>CutsceneManager's cutscenes have the Cutscene on the prefab's first child, the Intro level's on its root.</summary>
	void BuildCutscenes()
	{
		cutscenes = Make("CutsceneManager", null, 0, 0, 0).AddComponent<CutsceneManager>();
		List<CutsceneInfo> list = new List<CutsceneInfo>();
		// Each type gets its own holder prefab with a Timeline child carrying a four-second
		// Cutscene.
		foreach (CutsceneType type in new[] { CutsceneType.Intro, CutsceneType.Accident, CutsceneType.Outro })
		{
			GameObject holder = Prefab(type + "Cutscene");
			Make(type + "Timeline", holder.transform, 0, 0, 0).AddComponent<Cutscene>().duration = 4;
			list.Add(new CutsceneInfo { type = type, cutscene = holder });
		}
		cutscenes.cutscenes = list.ToArray();
	}

	ToggleObject MakeScreen(ToggleUIObjectsEnum type, Transform parent)
	{
		GameObject go = Make(type.ToString(), parent, 0, 0, 0);
		ToggleObject screen = go.AddComponent<ToggleObject>();
		screen.screenType = type;
		// Made with on false, the on-state is kept out of the activation list, so every screen's
		// content starts hidden; labels under it are active themselves but inactive in the
		// hierarchy.
		screen.stateOn = Make(type + "On", go.transform, 0, 0, 0, false);
		return screen;
	}

	UILabel Label(string name, ToggleObject screen)
	{
		return Make(name, screen.stateOn.transform, 0, 0, 0).AddComponent<UILabel>();
	}

	/// <summary>Screens[0] (the game HUD) takes the minimap, Screens[7] (the investigation screen) the clue markers.</summary>
	void BuildUI()
	{
		GameObject uiRoot = Make("UI Root", null, 0, 0, 0);
		ui = uiRoot.AddComponent<UIManager>();
		// Position matters: the lines below address screens by index (0 GameHUD, 3 GameOver, 5
		// Timer, 7 Investigation, 9 OutlawCounter), so reordering this array moves those labels.
		ToggleUIObjectsEnum[] order = { ToggleUIObjectsEnum.GameHUD, ToggleUIObjectsEnum.Briefing, ToggleUIObjectsEnum.Empty,
			ToggleUIObjectsEnum.GameOver, ToggleUIObjectsEnum.Dashboard, ToggleUIObjectsEnum.Timer, ToggleUIObjectsEnum.CarSelectButton,
			ToggleUIObjectsEnum.Investigation, ToggleUIObjectsEnum.OutlawWarning, ToggleUIObjectsEnum.OutlawCounter, ToggleUIObjectsEnum.SteerArrows };
		ui.Screens = Array.ConvertAll(order, type => MakeScreen(type, uiRoot.transform));
		ui.missionLabel = Label("MissionLabel", ui.Screens[0]);
		ui.healthLabel = Label("HealthLabel", ui.Screens[0]);
		ui.failReasonLabel = Label("FailReasonLabel", ui.Screens[3]);
		ui.timerLabel = Label("TimerLabel", ui.Screens[5]);
		ui.outlawCounterLabel = Label("OutlawCounterLabel", ui.Screens[9]);
		ui.descriptionPanel = Make("DescriptionPanel", ui.Screens[7].stateOn.transform, 0, 0, 0).AddComponent<UIWidget>();
		ui.descriptionLabel = Make("DescriptionLabel", ui.descriptionPanel.transform, 0, 0, 0).AddComponent<UILabel>();
		ui.makeMoveButton = Make("MoveButton", ui.Screens[7].stateOn.transform, 0, 0, 0).AddComponent<UIButton>();
		// The MenuButton object that Command's error messages tell the user to click.
		Make("MenuButton", uiRoot.transform, 0, 0, 0).AddComponent<SceneLoader>();
		// The clue marker prefab; Clickable and Status find marker copies through the
		// GoatCameraTarget added next.
		GameObject marker = Prefab("ClueMarker");
		ui.clueMarker = marker.AddComponent<Marker3D>();
		marker.AddComponent<GoatCameraTarget>();
	}

	void BuildLevels()
	{
		GameObject levelsIn = Make("LevelInController", null, 0, 0, 0);
		LevelInController input = game.levelInController = levelsIn.AddComponent<LevelInController>();
		// Arguments are evaluated before the call, so each child collection exists before its
		// parent and is reparented inside Collection; the tree is Spawns over Lifeguards, Targets,
		// Decos and Lookouts, with Guards, Victims and Debris one level lower.
		SpawnCollection all = Collection("Spawns", levelsIn.transform, SpawnType.Lifeguard, null,
			Collection("Lifeguards", null, SpawnType.Lifeguard, null, Collection("Guards", null, SpawnType.Guard, Lifeguard())),
			Collection("Targets", null, SpawnType.Target, null, Collection("Victims", null, SpawnType.Victim, Victim())),
			Collection("Decos", null, SpawnType.Deco, null, Collection("Debris", null, SpawnType.Debris, Debris())),
			Collection("Lookouts", null, SpawnType.LookoutPoint, Lookout()));
		input.mainSpawnsCollection = all;

		SpawnKeeperController keepers = Make("SpawnKeepers", levelsIn.transform, 0, 0, 0).AddComponent<SpawnKeeperController>();
		// childCollection[1] is Targets and its [0] is Victims, so the target keeper spawns the
		// Victim prefab.
		keepers.targetKeeper = Keeper("TargetKeeper", keepers.transform, SpawnType.Victim, all.childCollection[1].childCollection[0].prefabs[0]);
		keepers.playerKeeper = Keeper("PlayerKeeper", keepers.transform, SpawnType.Boat, RescueBoat());
		keepers.playerType = SpawnType.Boat;

		Factory factory = Make("Factory", null, 0, 0, 0).AddComponent<Factory>();
		// Areas are local to the factory: guard at z 0, debris at (-6, 0.5, 4), victim at z 30,
		// lookout at z 21 and boat at z 13. Index 2, the victim area, becomes every level's target
		// below.
		factory.areas = new[] { Area(factory, SpawnType.Guard, 0, 1, 0), Area(factory, SpawnType.Debris, -6, 0.5f, 4),
			Area(factory, SpawnType.Victim, 0, -0.5f, 30), Area(factory, SpawnType.LookoutPoint, 0, -0.5f, 21), Area(factory, SpawnType.Boat, 0, -0.5f, 13) };

		// Each row is id, name, game type and cutscene type; the casts in ConvertAll throw
		// InvalidCastException if a row holds other types.
		object[][] levels =
		{
			new object[] { 0, "Intro", GameType.Intro, CutsceneType.None },
			new object[] { 1, "Harbour", GameType.Campaign, CutsceneType.Accident },
			new object[] { 2, "Patrol", GameType.InvestigationRide, CutsceneType.None },
			new object[] { 3, "Boat rescue", GameType.RescueRide, CutsceneType.None },
			new object[] { 4, "Intro cutscene", GameType.IntroPreload, CutsceneType.Intro },
			new object[] { 5, "Day outro", GameType.DayOutroPreload, CutsceneType.Outro },
			new object[] { 11, "Evening outro", GameType.EveningOutroPreload, CutsceneType.Outro },
			new object[] { 199, "First start", GameType.Campaign, CutsceneType.None },
			new object[] { 299, "Daytime end", GameType.Campaign, CutsceneType.None },
			new object[] { 399, "Evening end", GameType.Campaign, CutsceneType.None },
		};
		// Every level below shares this one IntroMovie prefab as its cutscene transform.
		GameObject introCutscene = Prefab("IntroMovie");
		introCutscene.AddComponent<Cutscene>().duration = 4;
		// Only level 1 has rain and only level 3 has a limit of 15 instead of 120; every level is
		// Easy, expects the Boat answer and uses the same spawn keepers.
		input.levels = Array.ConvertAll(levels, l => new LevelIn
		{
			info = new LevelInfo { id = (int)l[0], name = (string)l[1], weather = (int)l[0] == 1 ? WeatherType.Rain : WeatherType.Clear,
				difficult = DifficultType.Easy, timeLimit = (int)l[0] == 3 ? 15 : 120 },
			gameType = (GameType)l[2], cutsceneType = (CutsceneType)l[3], cutscene = introCutscene.transform,
			target = factory.areas[2].area.transform, correctAnswer = new[] { AnswerType.Boat }, spawnController = keepers,
		});

		LevelOutController output = game.levelOutController = Make("LevelOutController", null, 0, 0, 0).AddComponent<LevelOutController>();
		output.levelInput = input;
		// One LevelOut per LevelIn, in the same order, sharing its LevelInfo object and the one
		// factory.
		output.levels = Array.ConvertAll(input.levels, l => new LevelOut { info = l.info, factory = factory });
		output.timeOfDay = new[] { Daylight(TimeOfDayType.daytime, "Sun", 1), Daylight(TimeOfDayType.evening, "Dusk", 0.3f) };
		output.pedestrianSpawner = Make("Pedestrians", null, 0, 0, 0).AddComponent<NavAISpawner>();
		output.carSpawner = Make("Cars", null, 0, 0, 0).AddComponent<NavAISpawner911>();
		// Both spawners share one empty prefab array.
		output.pedestrianSpawner.prefabs = output.carSpawner.prefabs = new GameObject[0];
	}

	SpawnCollection Collection(string name, Transform parent, SpawnType type, GameObject prefab, params SpawnCollection[] children)
	{
		SpawnCollection c = Make(name, parent, 0, 0, 0).AddComponent<SpawnCollection>();
		c.type = type;
		// A null prefab gives an empty array, as for the grouping collections.
		c.prefabs = prefab != null ? new[] { prefab } : new GameObject[0];
		c.childCollection = children;
		foreach (SpawnCollection child in children)
			child.transform.parent = c.transform;
		return c;
	}

	SpawnKeeper Keeper(string name, Transform parent, SpawnType type, GameObject prefab)
	{
		SpawnKeeper keeper = Make(name, parent, 0, 0, 0).AddComponent<SpawnKeeper>();
		// A single spawn with id 1, named after the prefab.
		keeper.spawns = new[] { new SpawnInfo { id = 1, name = prefab.name, spawnType = type, prefab = prefab.transform } };
		return keeper;
	}

	AreaInfo Area(Factory factory, SpawnType type, float x, float y, float z)
	{
		return new AreaInfo { spawnType = type, area = Make(type + "Area", factory.transform, x, y, z).AddComponent<SpawnArea>() };
	}

	TimeOfDay Daylight(TimeOfDayType type, string name, float intensity)
	{
		// Made with on false, so the light stays inactive after Build. Multiplying a Color scales
		// all four channels, so Dusk at 0.3 gets the sky colour (0.3, 0.3, 0.3, 0.3).
		Light light = Make(name, null, 0, 50, 0, false).AddComponent<Light>();
		light.intensity = intensity;
		return new TimeOfDay { type = type, skyColor = Color.white * intensity, equatorColor = Color.gray, groundColor = Color.gray, fogColor = Color.gray, directionalLight = light };
	}

	/// <summary>The walking and swimming lifeguard.</summary>
	GameObject Lifeguard()
	{
		GameObject go = Prefab("Lifeguard");
		go.AddComponent<CapsuleCollider>();
		HumanoidCharacterController walker = go.AddComponent<HumanoidCharacterController>();
		walker.moveSpeed = 4;
		walker.groundLayer = PhysicLayers.Ground;
		walker.waterLayer = PhysicLayers.Water;
		// The Rigidbody here and the FloatInWater below are read, not added, so they must already
		// be on the object after the components above; otherwise the access throws
		// NullReferenceException.
		go.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		go.AddComponent<MobileControllerAdapter>();
		go.AddComponent<AnimHashIDs>();
		go.AddComponent<NJGMapItem>();
		// -0.5 is the top surface of the water box.
		go.GetComponent<FloatInWater>().waterLevel = -0.5f;
		return go;
	}

	/// <summary>A clue with the marker's text; its child is what collecting or reaching it scores.</summary>
	GameObject Clue(string name, SpawnType type, string description, string collectable, int points, ScoringObjectType scoring)
	{
		GameObject go = Prefab(name);
		ClueInfo clue = go.AddComponent<ClueInfo>();
		clue.type = type;
		clue.description = description;
		go.AddComponent<NJGMapItem>();
		// Debris passes null and gets no scoring child; the Victim's Rescue child scores 100 as a
		// bonus and the Lookout's Checkpoint child scores 0.
		if (collectable != null)
		{
			GameObject child = Make(collectable, go.transform, 0, 0, 0);
			child.AddComponent<MeshRenderer>();
			Box(child, 3, 3, 3, true);
			CollectableDestruction goal = child.AddComponent<CollectableDestruction>();
			// The Rigidbody is read, not added, so it must exist once CollectableDestruction is
			// added; being kinematic, it is not moved by physics.
			child.GetComponent<Rigidbody>().isKinematic = true;
			goal.points = points;
			goal.type = scoring;
		}
		return go;
	}

	GameObject Victim() { return Clue("Victim", SpawnType.Target, "A swimmer waves for help far from the shore", "Rescue", 100, ScoringObjectType.Bonus); }

	GameObject Debris() { return Clue("Debris", SpawnType.Deco, "A broken surfboard lies on the sand", null, 0, ScoringObjectType.Bonus); }

	GameObject Lookout() { return Clue("LookoutPoint", SpawnType.LookoutPoint, "The lookout", "Checkpoint", 0, ScoringObjectType.Checkpoint); }

	/// <summary>The rescue boat: floats, drives on the water, and has a driver who walks to its door in the cutscene.</summary>
	GameObject RescueBoat()
	{
		GameObject go = Prefab("RescueBoat");
		CapsuleCollider hull = go.AddComponent<CapsuleCollider>();
		// Direction 2 is the z axis, giving a hull 4 long along the boat's forward axis with
		// radius 1.
		hull.direction = 2;
		hull.height = 4;
		hull.radius = 1;
		// Only rotation about y stays free, so the boat can turn but cannot pitch or roll.
		go.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		go.AddComponent<FloatInWater>().waterLevel = -0.5f;
		go.AddComponent<MobileControllerAdapter>();
		go.AddComponent<NJGMapItem>();
		Truck truck = go.AddComponent<Truck>();
		truck.driverDoor = Make("DriverDoor", go.transform, 1.2f, 0, 0.5f).transform;
		// The driver is its own prefab, not a child of the boat.
		truck.driver = Prefab("Driver");
		truck.driver.AddComponent<DriverBehavior>();
		FloatVehicleDrive drive = go.AddComponent<FloatVehicleDrive>();
		drive.moveSpeed = 4;
		// At z -2 the engine sits at the hull's rear end, half of the height of 4 behind the
		// centre.
		drive.engineTransform = Make("Engine", go.transform, 0, 0, -2).transform;
		drive.skimEffectPrefab = Prefab("Skim");
		drive.skimEffectPrefab.AddComponent<ParticleSystem>();
		drive.interractionLayers = new[] { new InterractionLayer { layer = PhysicLayers.Water }, new InterractionLayer { layer = PhysicLayers.Ground } };
		go.AddComponent<VehicleSoundController>();
		return go;
	}

	protected override bool Command(string[] w)
	{
		switch (w[0])
		{
			case "level":
				int id = int.Parse(w[1]);
				// The level id is checked before the menu, so an unknown id is reported even while
				// the menu is hidden.
				if (!Array.Exists(game.levelInController.levels, l => l.info.id == id))
					throw new ArgumentException("no level " + id);
				if (!root.menu.activeSelf)
					throw new InvalidOperationException("the level buttons are in the menu: click MenuButton first");
				root.StartLevel(id);
				break;
			case "start": game.StartGame(); break;
			case "zoomout": game.ZoomOut(); break;
			case "answer":
				AnswerType answer = (AnswerType)Enum.Parse(typeof(AnswerType), w[1], true);
				// Enum.Parse also accepts numbers, so answer 42 yields (AnswerType)42, which
				// IsDefined then rejects; names are matched ignoring case.
				if (!Enum.IsDefined(typeof(AnswerType), answer))
					throw new ArgumentException("no answer " + w[1]);
				ScoreController.instance.playerAnswer = answer;
				break;
			default:
				bool menu = MenuParts.Command(w);
				// restart replaces MenuParts.root, so GameRoot.menu is refreshed after every menu
				// command.
				root.menu = MenuParts.root;
				return menu;
		}
		// Each command handled here runs one frame before the next is read.
		Frames(1);
		return true;
	}

	static string F(Vector3 p)
	{
		// One decimal in the invariant culture, so (1.5, 0, 3) prints as (1.5, 0.0, 3.0).
		return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", p.x, p.y, p.z);
	}

	/// <summary>A clue marker goes by its clue's name, e.g. VictimMarker for Victim(Clone).</summary>
	static string MarkerName(GoatCameraTarget marker)
	{
		return marker.GetComponent<Marker3D>().targetTransform.name.Replace("(Clone)", "") + "Marker";
	}

	protected override GameObject Clickable(string name)
	{
		// Markers are matched before the base lookup, so a marker name wins over an object with
		// the same name.
		foreach (GoatCameraTarget marker in UnityEngine.Object.FindObjectsOfType<GoatCameraTarget>())
			if (MarkerName(marker) == name)
				return marker.gameObject;
		return base.Clickable(name);
	}

	public override void Status()
	{
		StringBuilder s = new StringBuilder();
		LevelIn level = game.levelInController.GetCurrentLevel();
		// While the menu shows, no level line is printed; a level with no state prints stopped.
		s.Append(root.menu.activeSelf ? "menu" : "level " + level.info.id + " " + (game.state != null ? game.state.GetType().Name : "stopped"));
		s.Append("; screens:");
		// Only the screens currently toggled on are listed.
		foreach (ToggleObject screen in ui.Screens)
			if (screen.toggled)
				s.Append(" " + screen.name);
		Console.WriteLine(s);
		Console.WriteLine("mission '" + ui.missionLabel.text + "', timer " + ui.timerLabel.text + ", health " + ui.healthLabel.text
			+ ", fail reason '" + ui.failReasonLabel.text + "'");
		// The panel sits under the Investigation screen's on-state, so its description prints only
		// while that state is active.
		if (ui.descriptionPanel.gameObject.activeInHierarchy)
			Console.WriteLine("description '" + ui.descriptionLabel.text + "'" + (ui.makeMoveButton.gameObject.activeSelf ? ", move button" : ""));
		s.Clear();
		foreach (GoatCameraTarget marker in UnityEngine.Object.FindObjectsOfType<GoatCameraTarget>())
			s.Append(" " + MarkerName(marker) + (marker.selected ? " (selected)" : ""));
		if (s.Length > 0)
			Console.WriteLine("markers:" + s);
		if (rig.target != null)
			Console.WriteLine("camera " + rig.mode + " on " + rig.target.name + (Camera.main == null ? ", off" : ""));
		if (game.player != null)
			Console.WriteLine("player " + game.player.name + (game.player.gameObject.activeInHierarchy ? " at " + F(game.player.position) : " hidden")
				+ ", health " + game.player.GetComponent<Player>().health.ToString("0", CultureInfo.InvariantCulture));
		s.Clear();
		s.Append("score " + PlayerPrefs.GetInt("totalScorePoints") + " (mission " + PlayerPrefs.GetInt("missionPoints") + ", time " + PlayerPrefs.GetInt("timeSpentPoints") + "); levels:");
		// Levels whose status is still unavailable are left out.
		foreach (LevelIn l in game.levelInController.levels)
			if (SaveLoader.LoadLevelStatus(l.info.id) != CourseStatus.unavailable)
				s.Append(" " + l.info.id + " " + SaveLoader.LoadLevelStatus(l.info.id));
		s.Append("; flags:");
		// Only flags that are set are printed; a missing key counts as false.
		foreach (PlayerPrefsExt.PrefKeys key in new[] { PlayerPrefsExt.PrefKeys.firstStart, PlayerPrefsExt.PrefKeys.daytimeLevelsComplete, PlayerPrefsExt.PrefKeys.eveningLevelsComplete })
			if (PlayerPrefsExt.GetBool(key, false))
				s.Append(" " + key);
		Console.WriteLine(s);
		// The effect clip's name prints only while it is playing.
		if (sound.effectSource.isPlaying)
			Console.WriteLine("sound " + sound.effectSource.clip.name);
		// Menu details are added only while the menu is showing.
		if (root.menu.activeSelf)
			MenuParts.Status();
	}
}
