/*
 * Builds a fire-drill room out of plain GameObjects and prints its state when asked. Build first
 * places the camera and floor. BuildFire then creates the fire, so the GameController and the
 * player's World can be handed it, and after that come the UI and the four extinguishers made by
 * Item. Every object goes through Make, which keeps it inactive and queues it, and the queue is
 * switched on only at the end of Build, so components first run with their fields already set.
 * Status reads the same fields back to standard output; the scene adds no commands of its own.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A fire room as its Unity scene holds it: the main camera, GameController and the UI, one fire of the room's class
/// with the rates it lists, the player's extinguishers (keys 1-4) and the random room button.
/// </summary>
public class FireScene : Scene
{
	/// <summary>The extinguishers each fire class lists, with their rates; the ones it leaves out do nothing.</summary>
	public static readonly Dictionary<Rooms, ExtinguisherHelper[]> Rates = new Dictionary<Rooms, ExtinguisherHelper[]>
	{
		{ Rooms.ClassA, new[] { Rate(Extinguishers.Water, 1f), Rate(Extinguishers.Air, 1.5f), Rate(Extinguishers.Powder, 1f) } },
		{ Rooms.ClassB, new[] { Rate(Extinguishers.Air, 1.5f), Rate(Extinguishers.Powder, 1f), Rate(Extinguishers.Carbon, 0.5f) } },
		{ Rooms.ClassC, new[] { Rate(Extinguishers.Powder, 1.5f), Rate(Extinguishers.Carbon, 1f) } },
	};

	/// <summary>
	/// Fixed at construction; it picks the Fire subclass, the row of Rates the fire gets and the
	/// GameController's fire type.
	/// </summary>
	public readonly Rooms room;
	public GameController game;
	public UIController ui;
	public Dashboard dashboard;
	public Fire fire;
	public FireAudio fireAudio;
	public ItemSelector selector;
	public RandomSceneChanger changer;

	/// <summary>
	/// Objects to switch on at the end of Build; those made with active false are left out and stay
	/// inactive.
	/// </summary>
	readonly List<GameObject> _active = new List<GameObject>();

	/// <summary>
	/// With no room given, the scene is a class A room.
	/// </summary>
	public FireScene() : this(Rooms.ClassA)
	{
	}

	public FireScene(Rooms room)
	{
		this.room = room;
	}

	static ExtinguisherHelper Rate(Extinguishers type, float rate)
	{
		return new ExtinguisherHelper { extinguisher = type, extinguishRate = rate };
	}

	/// <summary>A new object, kept inactive until Build has set its fields, as a scene is loaded.</summary>
	GameObject Make(string name, Transform parent, Vector3 localPosition, bool active = true)
	{
		// Starting inactive means no component runs before Build has filled its fields; the list
		// records which objects Build will activate, so one made with active false, such as the
		// Dashboard, stays hidden.
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		if (active)
			_active.Add(go);
		return go;
	}

	static AudioClip Clip(string name)
	{
		// 44100 samples at 44100 Hz on one channel make a silent clip one second long.
		return AudioClip.Create(name, 44100, 1, 44100, false);
	}

	public override void Build()
	{
		EngineHost.SetScreen(800, 600);
		GameObject cam = Make("Main Camera", null, new Vector3(0, 1.5f, -8));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();

		GameObject floor = Make("Floor", null, new Vector3(0, -0.05f, 0));
		floor.AddComponent<BoxCollider>().size = new Vector3(20, 0.1f, 20);

		// The fire is built before the GameController and the player's World because both are
		// given the fire field that BuildFire sets.
		BuildFire();

		GameObject controller = Make("GameController", null, Vector3.zero);
		game = controller.AddComponent<GameController>();
		game.timeLimit = 60;
		game.fireType = room;
		game.fire = fire;

		GameObject uiRoot = Make("UI Root", null, Vector3.zero);
		ui = uiRoot.AddComponent<UIController>();
		ui.timerText = Make("Timer", uiRoot.transform, Vector3.zero).AddComponent<UILabel>();
		// Made with active false, the dashboard is skipped by the loop at the end of Build; its
		// three labels are activated but stay inactive in the hierarchy beneath it.
		GameObject dash = Make("Dashboard", uiRoot.transform, Vector3.zero, false);
		dashboard = dash.AddComponent<Dashboard>();
		dashboard.fireClass = Make("FireClass", dash.transform, Vector3.zero).AddComponent<UILabel>();
		dashboard.timeSpend = Make("TimeSpend", dash.transform, Vector3.zero).AddComponent<UILabel>();
		dashboard.extinguished = Make("Extinguished", dash.transform, Vector3.zero).AddComponent<UILabel>();
		ui.dashboard = dash;
		changer = Make("RandomRoom", uiRoot.transform, Vector3.zero).AddComponent<RandomSceneChanger>();
		changer.scenesRange = 4;

		GameObject player = Make("Player", null, new Vector3(0, 1, -5));
		player.AddComponent<Controls>();
		selector = player.AddComponent<ItemSelector>();
		selector.items = new[]
		{
			Item<EWater>(player, "Water", Extinguishers.Water, true, true),
			Item<EAir>(player, "Air", Extinguishers.Air, false, false),
			Item<EPowder>(player, "Powder", Extinguishers.Powder, true, false),
			Item<ECarbon>(player, "Carbon", Extinguishers.Carbon, true, false),
		};
		World world = player.AddComponent<World>();
		// items[0] is Water, the only extinguisher made active, so the World starts with the one
		// the player is holding.
		world.extinguisher = selector.items[0];
		world.fire = fire;

		// Activated in creation order, once every field has been set.
		foreach (GameObject go in _active)
			go.SetActive(true);
	}

	void BuildFire()
	{
		GameObject root = Make("Fire", null, new Vector3(0, 1, 0));
		// Class B gets FireB, class C gets FireC, and every other room gets FireA.
		fire = room == Rooms.ClassB ? root.AddComponent<FireB>() : room == Rooms.ClassC ? (Fire)root.AddComponent<FireC>() : root.AddComponent<FireA>();
		root.AddComponent<BoxCollider>().size = new Vector3(1.5f, 2, 1.5f);
		// A room with no entry in Rates makes this indexer throw KeyNotFoundException.
		fire.extinguishers = Rates[room];
		fire.particles = new[] { Flame(root, "Flame1", 0, 2, 6), Flame(root, "Flame2", 0.3f, 1.5f, 4) };

		GameObject embers = Make("Embers", root.transform, new Vector3(0, -0.8f, 0));
		FireBehavior behavior = root.AddComponent<FireBehavior>();
		behavior.fireEmitter = embers.AddComponent<ParticleEmitter>();
		behavior.fireAnimator = embers.AddComponent<ParticleAnimator>();
		behavior.fireLight = embers.AddComponent<Light>();
		// Fire power and light strength start at their maxima.
		behavior.firePower = behavior.maxFirePower = 0.5f;
		behavior.lightStrength = behavior.maxLightStrength = 2;
		behavior.minFireParticlesCount = 5;
		behavior.maxFireParticlesCount = 10;

		AudioSource audio = root.AddComponent<AudioSource>();
		audio.clip = Clip("fire");
		audio.loop = true;
		fireAudio = root.AddComponent<FireAudio>();
		// The fire audio is given Flame1's emitter, the first of the two flames.
		fireAudio.densityDonor = fire.particles[0].part;
	}

	ParticleHelper Flame(GameObject fireRoot, string name, float x, float size, float range)
	{
		GameObject go = Make(name, fireRoot.transform, new Vector3(x, 0, 0));
		go.transform.rotation = Quaternion.Euler(-90, 0, 0);
		ParticleHelper helper = new ParticleHelper { part = go.AddComponent<ParticleEmitter>(), light = go.AddComponent<Light>() };
		// Emission is pinned at 50 on both ends, and the same 50 is stored as the helper's
		// maximum.
		helper.part.minEmission = helper.part.maxEmission = helper.maxEmission = 50;
		helper.emissionDecreaseRate = 12;
		helper.part.minSize = helper.part.maxSize = helper.maxSize = size;
		// Minimum size is a tenth of the size, and the size and range decrease rates are a fifth:
		// Flame1 (size 2, range 6) gets 0.2, 0.4 and 1.2, and Flame2 (1.5, 4) gets 0.15, 0.3 and
		// 0.8.
		helper.minSize = size / 10;
		helper.sizeDecreaseRate = size / 5;
		helper.light.range = helper.maxLightRange = range;
		helper.minLightRange = 0.5f;
		helper.lightRangeDecreaseRate = range / 5;
		helper.light.intensity = helper.maxLightIntensity = 2;
		helper.minLightIntensity = 0.2f;
		helper.lightIntensityDecreaseRate = 0.4f;
		return helper;
	}

	/// <summary>An extinguisher the player holds: its mover, its sounds, and the steam (E* and its emitter) in front.</summary>
	GameObject Item<T>(GameObject player, string name, Extinguishers type, bool movement, bool active) where T : Extinguisher
	{
		// Only items passed active true are switched on by Build; of the four that is Water alone,
		// so the others start hidden.
		GameObject item = Make(name, player.transform, Vector3.zero, active);
		GameObject steamObject = Make("Steam", item.transform, Vector3.zero);
		ParticleEmitter emitter = steamObject.AddComponent<ParticleEmitter>();
		// The steam emitter starts off, and Status reports steam off until it is turned on.
		emitter.emit = false;
		T steam = steamObject.AddComponent<T>();
		steam.extinguishType = type;
		steam.factor = 1;
		// Two silent one-second clips, named for picking up and for spraying.
		item.AddComponent<SoundPlayer>().sounds = new List<AudioClip> { Clip(name + " pick"), Clip(name + " spray") };
		// Water, Powder and Carbon pass movement true and get ExtinguisherMovement; Air gets
		// ExtinguisherBehavior with its offset and distances.
		if (movement)
		{
			ExtinguisherMovement mover = item.AddComponent<ExtinguisherMovement>();
			mover.steam = steam;
			mover.positionOffset = new Vector3(0, 0, -1);
		}
		else
		{
			ExtinguisherBehavior mover = item.AddComponent<ExtinguisherBehavior>();
			mover._steam = steam;
			mover.heightOffset = 0.5f;
			mover.readyDistance = 1.5f;
			mover.shootDistance = 1;
		}
		return item;
	}

	protected override bool Command(string[] words)
	{
		// Returns false for every command, so this scene handles none itself.
		return false;
	}

	static string F(float value)
	{
		// Two decimals in the invariant culture, so 1.5 prints as 1.50 whatever the machine's
		// locale.
		return value.ToString("0.00", CultureInfo.InvariantCulture);
	}

	public override void Status()
	{
		Console.WriteLine("timer " + ui.timerText.text + ", timeScale " + F(Time.timeScale));
		// The dashboard was made inactive, so this reads hidden until something activates it.
		if (dashboard.gameObject.activeInHierarchy)
			Console.WriteLine("dashboard shown: class " + dashboard.fireClass.text + ", time " + dashboard.timeSpend.text + ", extinguished " + dashboard.extinguished.text);
		else
			Console.WriteLine("dashboard hidden");
		foreach (GameObject item in selector.items)
		{
			// Inactive extinguishers are skipped, so only the ones switched on are listed.
			if (!item.activeSelf)
				continue;
			// The Extinguisher sits on the item's Steam child, next to the emitter that is read
			// below.
			Extinguisher steam = item.GetComponentInChildren<Extinguisher>();
			Vector3 p = item.transform.position;
			Console.WriteLine("item " + item.name + " at (" + F(p.x) + ", " + F(p.y) + ", " + F(p.z) + "), steam "
				+ (steam.GetComponent<ParticleEmitter>().emit ? "on" : "off") + ", sound " + (item.GetComponent<AudioSource>().isPlaying ? "playing" : "off"));
		}
		// Each flame prints its emission, size and light ranges, and is marked out once it no
		// longer works.
		foreach (ParticleHelper p in fire.particles)
			Console.WriteLine(p.part.name + ": emission " + F(p.part.minEmission) + "-" + F(p.part.maxEmission) + ", size " + F(p.part.minSize) + "-"
				+ F(p.part.maxSize) + ", light range " + F(p.light.range) + " intensity " + F(p.light.intensity) + (p.stillWork ? "" : ", out"));
		// The volume comes from the AudioSource added to the fire root in BuildFire.
		Console.WriteLine("fire audio volume " + F(fireAudio.GetComponent<AudioSource>().volume));
		Console.WriteLine("room pref '" + PlayerPrefs.GetString(Param.ROOM, "") + "', scene asked " + Application.loadedLevelRequested);
	}
}
