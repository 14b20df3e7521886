/*
 * Builds a water trigger beside a beach and checks what depends on FloatInWater: a swimmer
 * switching camera modes between water and land, a dive check that counts only the centre, a
 * ripple made on the surface, and a boat whose drive, surface layer and sounds follow its
 * floating. Open resets the engine, so each test calls it before making anything else. Its camera
 * rig is the GoatCamera whose mode the swimmer test reads. Boat runs 50 steps so the boat has
 * settled before a test drives it.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// WaterVolume's trigger -> FloatInWater -> the swimmer's modes and the boat's drive and sounds.
public class WaterTests
{
	// Water fills x, z in [-2, 2] up to y = 2; the beach (layer Ground) runs on from z = 2, its top at y = 0.8.
	static GameObject Open()
	{
		EngineHost.Reset();
		EngineHost.SetLayerName(8, "Ground");
		Camera cam = new GameObject("camera").AddComponent<Camera>();
		cam.tag = "MainCamera";
		cam.transform.parent = new GameObject("rig").AddComponent<GoatCamera>().transform;
		// Centre z 6 with depth 8 makes the beach span z 2 to 10, directly after the water's edge.
		Box("beach", 8, new Vector3(0, 0.3f, 6), new Vector3(4, 1, 8));
		GameObject water = Box("water", 4, new Vector3(0, 1, 0), new Vector3(4, 2, 4));
		// The water must be a trigger, and its layer 4 is the floating case of the dive theory.
		water.GetComponent<Collider>().isTrigger = true;
		return water.AddComponent<WaterVolume>().gameObject;
	}

	static GameObject Box(string name, int layer, Vector3 position, Vector3 size)
	{
		GameObject g = new GameObject(name);
		g.layer = layer;
		g.transform.position = position;
		g.AddComponent<BoxCollider>().size = size;
		return g;
	}

	static FloatInWater Buoy(Vector3 at)
	{
		FloatInWater f = Box("buoy", 0, at, Vector3.one).AddComponent<FloatInWater>();
		// Kinematic, so the buoy moves only where the test puts it. The Rigidbody comes with
		// FloatInWater, since none is added here.
		f.GetComponent<Rigidbody>().isKinematic = true;
		return f;
	}

	[Fact]
	public void SwimmerFloatsThenWalksOutOntoTheBeach()
	{
		Open();
		GoatCamera rig = Object.FindObjectsOfType<GoatCamera>()[0];
		GameObject d = new GameObject("diver");
		d.transform.position = new Vector3(0, 3.5f, 0);
		d.AddComponent<CapsuleCollider>();
		d.AddComponent<AnimHashIDs>();
		// The controller brings FloatInWater, Animator and Player along, which the lines below
		// fetch without adding them.
		d.AddComponent<HumanoidCharacterController>().groundLayer = PhysicLayers.Ground;
		d.GetComponent<FloatInWater>().waterLevel = 2;
		Animator anim = d.GetComponent<Animator>();
		EngineHost.Step(150);
		Assert.Equal(GoatCameraMode.ThirdPersonCloseSwim, rig.mode);
		Assert.Equal(2, anim.GetFloat("WaterLevel"));
		Assert.InRange(d.transform.position.y, 1.8f, 2.2f);
		// Moving along +z takes the diver out of the water and up onto the beach.
		d.GetComponent<Player>().movement = new Vector2(0, 1);
		EngineHost.Step(150);
		Assert.Equal(GoatCameraMode.ThirdPersonClose, rig.mode);
		Assert.True(anim.GetBool("Grounded"));
		Assert.InRange(d.transform.position.z, 4, 7);
	}

	[Theory]
	[InlineData(4, true)]
	[InlineData(0, false)]
	public void DiveCheckFloatsOnlyWithTheCentreInAWaterLayerTrigger(int layer, bool floats)
	{
		Open().layer = layer;
		// The 1 m cube's bottom, at 1.8, dips below the surface at 2, but its centre at 2.3 does
		// not, so with checkDive it still counts as out of the water.
		FloatInWater f = Buoy(new Vector3(0, 2.3f, 0));
		f.checkDive = true;
		EngineHost.Step();
		Assert.False(f.isInWater);
		f.transform.position = new Vector3(0, 1.5f, 0);
		EngineHost.Step();
		Assert.Equal(floats, f.isInWater);
		// Angular drag is 9 while floating and 0.05 otherwise.
		Assert.Equal(floats ? 9 : 0.05f, f.GetComponent<Rigidbody>().angularDrag);
		f.transform.position = new Vector3(0, 2.3f, 0);
		EngineHost.Step();
		Assert.False(f.isInWater);
	}

	[Fact]
	public void RippleMarksTheSurfaceForItsLifetime()
	{
		Open();
		FloatInWater f = Buoy(new Vector3(1, 2.3f, 1));
		f.rippleEffectInWater = true;
		f.idleRippleProbability = 0;
		f.rippleLifetime = 0.1f;
		// The prefab field is private, so reflection sets it.
		typeof(FloatInWater).GetField("rippleEffectPrefab", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, new GameObject("ripple"));
		EngineHost.Step();
		// The ripple takes the buoy's x and z and sits at y 2.1, just above the surface.
		Assert.Equal(new Vector3(1, 2.1f, 1), Scene.Find("ripple(Clone)").transform.position);
		EngineHost.Step(6);
		Assert.Throws<System.ArgumentException>(() => Scene.Find("ripple(Clone)"));
	}

	// A boat on calm water (no sway), with its engine and crash sounds.
	static FloatVehicleDrive Boat()
	{
		GameObject b = new GameObject("boat");
		b.transform.position = new Vector3(0, 2.3f, -1.5f);
		CapsuleCollider hull = b.AddComponent<CapsuleCollider>();
		hull.height = 0.4f;
		hull.radius = 0.2f;
		FloatInWater f = b.AddComponent<FloatInWater>();
		f.upDownOffsetStrength = f.forwardBackOffsetStrength = f.leftRightOffsetStrength = 0;
		b.AddComponent<Player>();
		FloatVehicleDrive drive = b.AddComponent<FloatVehicleDrive>();
		drive.skimEffectPrefab = new GameObject("skim").AddComponent<ParticleSystem>().gameObject;
		drive.engineTransform = b.transform;
		drive.interractionLayers = new[] { new InterractionLayer { layer = PhysicLayers.Water } };
		VehicleSoundController sound = b.AddComponent<VehicleSoundController>();
		sound.volumeEngineThrottleSound = 0.5f;
		sound.volumeEngineNoThrottleSound = sound.volumeCrashLowSpeedSound = 1;
		EngineHost.Step(50);
		return drive;
	}

	// Sources: engine throttle, engine idle, low crash, high crash, scrape, surface noise.
	static AudioSource Source(FloatVehicleDrive boat, int i)
	{
		return boat.GetComponentsInChildren<AudioSource>()[i];
	}

	[Fact]
	public void BoatDrivesOnlyWhileFloatingAndKnowsItsSurface()
	{
		Open();
		FloatVehicleDrive boat = Boat();
		Assert.Equal(PhysicLayers.Water, boat.currentSurfaceLayer.layer);
		boat.GetComponent<Player>().movement = new Vector2(0, 1);
		EngineHost.Step(26);
		// 26 steps of full throttle carry the boat 1 m, from z -1.5 to -0.5. The throttle source
		// is then at 0.6 and the idle source is silent.
		Assert.Equal(-0.5f, boat.transform.position.z, 3);
		Assert.Equal(new[] { 0.6f, 0f }, new[] { Source(boat, 0).volume, Source(boat, 1).volume });
		// Thrown upward, the boat leaves the water. Its z stays fixed while it is airborne, and
		// its surface layer is Unknown until it lands again.
		boat.GetComponent<Rigidbody>().velocity = new Vector3(0, 6, 0);
		EngineHost.Step(3);
		float z = boat.transform.position.z;
		EngineHost.Step(10);
		Assert.Equal(z, boat.transform.position.z);
		Assert.Equal(PhysicLayers.Unknown, boat.currentSurfaceLayer.layer);
		boat.GetComponent<Player>().movement = Vector2.zero;
		EngineHost.Step(100);
		Assert.Equal(PhysicLayers.Water, boat.currentSurfaceLayer.layer);
	}

	[Theory]
	[InlineData(1, true, 1)]
	[InlineData(0.5f, false, 0.45f)]
	public void CrashVolumeFollowsTheImpactSpeed(float throttle, bool loud, float low)
	{
		Open();
		Box("pier", 0, new Vector3(0, 2, 1.5f), new Vector3(4, 2, 1));
		FloatVehicleDrive boat = Boat();
		boat.GetComponent<Player>().movement = new Vector2(0, throttle);
		// Driven at 2 * throttle^2 m/s, the bow meets the pier 2.3 m ahead; a crash sounds for a second.
		EngineHost.Step((int)(60 / throttle / throttle) + 10);
		Assert.Equal(loud, Source(boat, 3).isPlaying);
		Assert.True(Source(boat, 2).isPlaying);
		Assert.Equal(low, Source(boat, 2).volume, 2);
	}

	[Fact]
	public void SurfaceNoiseFollowsTheSurfaceUnderTheHull()
	{
		Open();
		FloatVehicleDrive boat = Boat();
		// Ground is added as a second layer so the surface noise can switch when the hull is over
		// sand.
		boat.interractionLayers = new[] { boat.interractionLayers[0], new InterractionLayer { layer = PhysicLayers.Ground } };
		VehicleSoundController sound = boat.GetComponent<VehicleSoundController>();
		sound.waterSurfaceSound = AudioClip.Create("water", 1, 1, 1, false);
		sound.sandSurfaceSound = AudioClip.Create("sand", 1, 1, 1, false);
		sound.volumeWaterSurfaceSound = sound.volumeSandSurfaceSound = 0.5f;
		boat.GetComponent<Player>().movement = new Vector2(0, 1);
		EngineHost.Step(2);
		Assert.Equal("water", Source(boat, 5).clip.name);
		Assert.Equal(0.6f, Source(boat, 5).volume, 3);
		// At z 4 the beach top is at 0.8, so the hull at 0.9 rests just above sand. The clip
		// changes while the volume stays 0.6.
		boat.GetComponent<Rigidbody>().MovePosition(new Vector3(0, 0.9f, 4));
		EngineHost.Step(2);
		Assert.Equal("sand", Source(boat, 5).clip.name);
		Assert.Equal(0.6f, Source(boat, 5).volume, 3);
	}
}
