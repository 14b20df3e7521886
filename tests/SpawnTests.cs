/*
 * Checks spawn areas, factories and collections only through their public calls: placement at an
 * area's position, lookup by type, release, destruction and fading. Area resets the engine's
 * shared state, so each test calls it before making anything else. The collection test makes no
 * area, so it resets on its own. Factory marks every given area as a Victim area, so every lookup
 * except the deliberate misses uses SpawnType.Victim.
 */
using UnityEngine;
using Xunit;

// Factories place prefabs in their areas; collections pick the prefabs by type.
public class SpawnTests
{
	static T Area<T>(float x) where T : SpawnArea
	{
		EngineHost.Reset();
		GameObject a = new GameObject("area");
		a.transform.position = new Vector3(x, 0, 0);
		return a.AddComponent<T>();
	}

	static F Factory<F>(params SpawnArea[] areas) where F : Factory
	{
		F f = new GameObject(typeof(F).Name).AddComponent<F>();
		f.areas = System.Array.ConvertAll(areas, a => new AreaInfo { spawnType = SpawnType.Victim, area = a });
		return f;
	}

	// A prefab out of the way, with a visible body under its root.
	static Transform Prefab(string name)
	{
		Transform p = new GameObject(name).transform;
		// Parked at x = 100, so a spawn found at an area's x = 5 can only have been placed there.
		p.position = new Vector3(100, 0, 0);
		new GameObject("body").AddComponent<MeshRenderer>().transform.parent = p;
		return p;
	}

	[Fact]
	public void SpawnedTargetIsFoundThenFadesAway()
	{
		SpawnArea area = Area<SpawnArea>(5);
		SpawnFactory f = Factory<SpawnFactory>(area);
		Transform t = f.SpawnByType(Prefab("victim"), SpawnType.Victim);
		Assert.Equal(new Vector3(5, 0, 0), t.position);
		Assert.Same(t, f.GetSpawnByType(SpawnType.Victim));
		// SmoothDispose frees the area at once, so GetSpawn is null, while the spawned object
		// stays in the scene to fade.
		area.SmoothDispose();
		Assert.Null(area.GetSpawn);
		Renderer body = t.GetComponentInChildren<Renderer>();
		// After 45 steps the alpha is between 0.5 and 0.6, and by 95 steps the body is destroyed.
		// Unity's == treats a destroyed object as null, which Assert.Null would not detect.
		EngineHost.Step(45);
		Assert.InRange(body.material.color.a, 0.5f, 0.6f);
		EngineHost.Step(50);
		Assert.True(body == null);
	}

	[Fact]
	public void FactoryMissesAndDisposals()
	{
		// Declarators run left to right, so b is made after Area has reset the engine, and it
		// stays at the origin.
		SpawnArea a = Area<SpawnArea>(0), b = new GameObject("b").AddComponent<SpawnArea>();
		SpawnFactory f = Factory<SpawnFactory>(a, b);
		Assert.Null(f.GetSpawnByType(SpawnType.Boat));
		Assert.Null(f.SpawnByType(null, SpawnType.Victim));
		// One prefab fills both Victim areas, and the list comes back in the order of the
		// factory's areas.
		f.MultiSpawnsByType(new[] { Prefab("victim").gameObject }, SpawnType.Victim);
		Assert.Equal(new[] { a.GetSpawn, b.GetSpawn }, f.GetSpawnsByType(SpawnType.Victim));
		Transform left = b.GetSpawn, gone = a.GetSpawn;
		// DisposeExactSpawn frees b but leaves its object alive. DisposeByType then destroys a's
		// spawn, which only shows after a step.
		f.DisposeExactSpawn(left);
		f.DisposeByType(SpawnType.Victim);
		EngineHost.Step();
		Assert.True(gone == null && left != null && b.GetSpawn == null);
		FactoryController fc = new GameObject("fc").AddComponent<FactoryController>();
		fc.playerFactory = Factory<PlayerFactory>(a);
		Transform jeep = fc.playerFactory.SpawnByType(Prefab("jeep"), SpawnType.Victim);
		// With a null prefab, GeneratePlayerByType returns the player factory's existing spawn of
		// that type, and nothing once the controller is disposed.
		Assert.Same(jeep, fc.GeneratePlayerByType(null, SpawnType.Victim));
		fc.Dispose();
		Assert.Null(fc.GeneratePlayerByType(null, SpawnType.Victim));
	}

	[Fact]
	public void CollectedItemIsNotPlacedAgain()
	{
		SpawnAreaDisposable area = Area<SpawnAreaDisposable>(0);
		area.id = Collectables.Shell;
		Transform prefab = Prefab("shell");
		prefab.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		prefab.gameObject.AddComponent<CollectableItem>();
		Transform shell = area.Spawn(prefab);
		GameObject diver = new GameObject("diver");
		diver.AddComponent<BoxCollider>();
		diver.AddComponent<Rigidbody>().useGravity = false;
		diver.AddComponent<Player>();
		EngineHost.Step();
		Assert.True(shell == null);
		// After the item is collected, the area places an object named "Shell", matching the id
		// set above, and it has no CollectableItem.
		Transform again = area.Spawn(prefab);
		Assert.Equal("Shell", again.name);
		Assert.Null(again.GetComponent<CollectableItem>());
	}

	[Fact]
	public void FactoryFindsTheItemADisposableAreaPlaced()
	{
		SpawnAreaDisposable area = Area<SpawnAreaDisposable>(0);
		Transform prefab = Prefab("shell");
		prefab.gameObject.AddComponent<CollectableItem>();
		SpawnFactory f = Factory<SpawnFactory>(area);
		Transform shell = f.SpawnByType(prefab, SpawnType.Victim);
		Assert.Same(shell, f.GetSpawnByType(SpawnType.Victim));
		Assert.Equal(new[] { shell }, f.GetSpawnsByType(SpawnType.Victim));
		f.Dispose();
		Assert.Null(area.GetSpawn);
	}

	static SpawnCollection Collection(SpawnType type, params SpawnCollection[] children)
	{
		// Each collection names its object after its type and lists itself as its only prefab, so
		// the name of a returned prefab tells which collection answered.
		SpawnCollection c = new GameObject(type.ToString()).AddComponent<SpawnCollection>();
		c.type = type;
		c.prefabs = new[] { c.gameObject };
		c.childCollection = children;
		return c;
	}

	[Fact]
	public void CollectionFindsPrefabsAndChildTypesDepthFirst()
	{
		EngineHost.Reset();
		SpawnCollection root = Collection(SpawnType.Lifeguard, Collection(SpawnType.Deco, Collection(SpawnType.Debris)),
			Collection(SpawnType.Target, Collection(SpawnType.Victim), Collection(SpawnType.LookoutPoint)));
		// Victim is found under Target, and lastRequestedCollection is left at Target, the parent
		// holding the match, not at the root.
		Assert.Equal("Victim", root.GetSpawns(SpawnType.Victim)[0].name);
		Assert.Equal(SpawnType.Target, root.lastRequestedCollection.type);
		Assert.Null(root.GetSpawns(SpawnType.Boat));
		Assert.Equal(new[] { SpawnType.Victim, SpawnType.LookoutPoint }, root.GetChildTypes(SpawnType.Target));
		Assert.Empty(root.GetChildTypes(SpawnType.Boat));
	}
}
