/*
 * Runs destroyables through the engine host's stepped physics and checks what each contact leaves
 * behind. A truck smashes snow or a collectable, a collector takes a bonus without removing the
 * object, and a player scores by standing in a trigger. A crate with hit points dies and is
 * resurrected, and a speed pad boosts only trucks. Each test starts from EngineHost.Reset and
 * builds its bodies with Box. It then steps frames and reads the results from the ScoreController
 * singleton, the Effects pool or the objects themselves.
 */
using PathologicalGames;
using UnityEngine;
using Xunit;

// Destruction and pickups through the stand-in's physics: a truck, a collector or a player meets a destroyable.
public class DestructionTests
{
	/// <summary>
	/// Builds a named cube collider with the given edge, centred at (0, 0, z). A nonzero speed also
	/// adds a gravity-free Rigidbody moving along +z, so a body at z = -2 with speed 6 drives into
	/// a target at the origin.
	/// </summary>
	static GameObject Box(string name, float z, float size, float speed)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(0, 0, z);
		go.AddComponent<BoxCollider>().size = Vector3.one * size;
		if (speed != 0) { Rigidbody rb = go.AddComponent<Rigidbody>(); rb.useGravity = false; rb.velocity = new Vector3(0, 0, speed); }
		return go;
	}

	/// <summary>
	/// Creates the ScoreController before the target, so ScoreController.instance already exists
	/// when a hit scores. Box adds no Rigidbody at speed 0, so the Rigidbody configured here comes
	/// with the Destroyable component.
	/// </summary>
	static T Target<T>(float hitPoints) where T : Destroyable
	{
		EngineHost.Reset();
		new GameObject("Score").AddComponent<ScoreController>();
		T d = Box("Target", 0, 1, 0).AddComponent<T>();
		d.GetComponent<Rigidbody>().useGravity = false;
		d.hitPoints = hitPoints;
		return d;
	}

	/// <summary>
	/// Stops early once the watched object is destroyed, because Unity's bool conversion of a
	/// destroyed Object is false.
	/// </summary>
	static void RunWhile(Object alive, int frames)
	{
		for (int i = 0; i < frames && alive; i++) EngineHost.Step();
	}

	[Fact]
	public void TruckSmashesSnowIntoEffectSoundAndEvent()
	{
		SnowDestruction snow = Target<SnowDestruction>(5);
		// The effect template hangs under an inactive holder, so only the copy spawned into the
		// Effects pool is visible.
		GameObject holder = new GameObject("Prefabs");
		holder.SetActive(false);
		snow.effect = new GameObject("Puff");
		snow.effect.transform.parent = holder.transform;
		snow.sound = AudioClip.Create("crash", 4410, 1, 44100, false);
		Vector3 at = Vector3.zero;
		int events = 0;
		snow.DestroyEvent += t => { events++; at = t.position; };
		Box("Truck", -2, 1, 6).AddComponent<Truck>();
		RunWhile(snow, 20);
		Assert.True(snow == null);
		Assert.Equal(1, events);
		Transform puff = PoolManager.Pools["Effects"].transform.GetChild(0);
		Assert.Equal("Puff", puff.name);
		// Raised above the object by twice its height.
		Assert.Equal(at + Vector3.up * 2, puff.position);
		// The crash clip is 4410 samples at 44100 Hz, which is 0.1 s. Ten more steps outlast it,
		// after which its DestroyAfterPlayback object has removed itself.
		Assert.True(Object.FindObjectsOfType<DestroyAfterPlayback>()[0].GetComponent<AudioSource>().isPlaying);
		EngineHost.Step(10);
		Assert.Empty(Object.FindObjectsOfType<DestroyAfterPlayback>());
	}

	/// <summary>
	/// The truck strikes at speed 6. A target with 10 hit points survives with 4 and scores
	/// nothing, while one with 5 is destroyed and credits its 30 points to the Car type.
	/// </summary>
	[Theory]
	[InlineData(5f, true, 30)]
	[InlineData(10f, false, 0)]
	public void ImpactSpeedCostsHitPoints(float hitPoints, bool destroyed, int points)
	{
		CollectableDestruction target = Target<CollectableDestruction>(hitPoints);
		target.points = 30;
		target.type = ScoringObjectType.Car;
		Box("Truck", -2, 1, 6).AddComponent<Truck>();
		RunWhile(target, 20);
		Assert.Equal(destroyed, target == null);
		Assert.Equal(points, ScoreController.instance.PointsByType(ScoringObjectType.Car));
		if (!destroyed) Assert.Equal(4f, target.hitPoints, 3);
	}

	[Fact]
	public void CollectorTakesTheBonusAndLeavesTheObject()
	{
		// No points are set here, so the Bonus tally's 50 comes from the snow's own settings. The
		// event fires once even though the object stays.
		SnowDestruction snow = Target<SnowDestruction>(1);
		int events = 0;
		snow.DestroyEvent += t => events++;
		Box("Collector", -2, 1, 6).AddComponent<Collector>();
		EngineHost.Step(20);
		Assert.True(snow != null);
		Assert.Equal(1, events);
		ScoreController score = ScoreController.instance;
		Assert.Equal(new[] { 1, 50 }, new[] { score.CountObjectsByType(ScoringObjectType.Bonus), score.PointsByType(ScoringObjectType.Bonus) });
	}

	/// <summary>
	/// A 4-unit trigger spans x from -2 to 2. At x = 2.3 the player's box still overlaps that edge,
	/// but its centre lies outside and nothing scores. Multiple use scores on 9 of 10 steps and
	/// keeps the collider enabled, a single use scores once and disables it, and a disabled Player
	/// scores nothing.
	/// </summary>
	[Theory]
	[InlineData(0f, false, true, 1)]
	[InlineData(0f, true, true, 9)]
	[InlineData(2.3f, false, true, 0)]
	[InlineData(0f, false, false, 0)]
	public void PlayerInsideTheTriggerScores(float x, bool multipleUse, bool playerEnabled, int scores)
	{
		CollectableDestruction target = Target<CollectableDestruction>(10);
		target.GetComponent<BoxCollider>().size = Vector3.one * 4;
		target.GetComponent<Collider>().isTrigger = true;
		target.gameObject.AddComponent<MeshRenderer>();
		target.multipleUse = multipleUse;
		target.type = ScoringObjectType.Checkpoint;
		GameObject player = Box("Player", 0, 1, 0);
		player.transform.position = new Vector3(x, 0, 0);
		player.AddComponent<Player>().enabled = playerEnabled;
		EngineHost.Step(10);
		Assert.Equal(scores, ScoreController.instance.CountObjectsByType(ScoringObjectType.Checkpoint));
		Assert.Equal(multipleUse || scores == 0, target.GetComponent<Collider>().enabled);
	}

	/// <summary>
	/// Damage below hp leaves the crate alive. The fatal blow fires onObjectDestroyed once and
	/// leaves hp at 0 rather than negative, and later damage adds no death until Resurrect restores
	/// the starting 3.
	/// </summary>
	[Fact]
	public void DestroyableObjectDiesOnceUntilResurrected()
	{
		EngineHost.Reset();
		DestroyableObject crate = new GameObject("Crate").AddComponent<DestroyableObject>();
		crate.hp = 3;
		int deaths = 0;
		crate.onObjectDestroyed += (o, source) => deaths++;
		EngineHost.Step();
		crate.ApplyDamage(2, null);
		Assert.Equal(0, deaths);
		crate.ApplyDamage(5, null);
		crate.ApplyDamage(1, null);
		Assert.Equal(new[] { 1, 0 }, new[] { deaths, crate.hp });
		crate.Resurrect();
		Assert.Equal(3, crate.hp);
		crate.ApplyDamage(3, null);
		Assert.Equal(2, deaths);
	}

	/// <summary>
	/// A pad with multiplier 50 turns a truck's speed of 5 into 6, while a plain car keeps 5. The
	/// boost therefore applies only to Truck bodies and is not the speed times the multiplier.
	/// </summary>
	[Theory]
	[InlineData(true, 6f)]
	[InlineData(false, 5f)]
	public void SpeedUpPushesTrucksAlongThePad(bool truck, float speed)
	{
		EngineHost.Reset();
		GameObject pad = Box("Pad", 0, 1, 0);
		pad.AddComponent<SpeedUp>().multiplier = 50;
		pad.GetComponent<Collider>().isTrigger = true;
		GameObject car = Box("Car", -2, 1, 5);
		if (truck) car.AddComponent<Truck>();
		EngineHost.Step(30);
		Assert.Equal(speed, car.GetComponent<Rigidbody>().velocity.z, 3);
	}
}
