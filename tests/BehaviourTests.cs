/*
 * Exercises game behaviours through EngineHost: each scene test resets it, builds objects,
 * advances a set number of frames with Step, then checks positions, activity, labels or callbacks.
 * Objects are often built switched off with Off and turned on only after their fields are filled,
 * and Child hangs parts beneath them. Timer is the exception: it is made with new and ticked by
 * hand against real elapsed time. The frame counts in the assertions agree with steps of 0.02 s,
 * fifty to the second.
 */
using System;
using System.Threading;
using CinemaDirector;
using UnityEngine;
using Xunit;
using FollowType = iTweenPathFollower.FollowType;

// The small behaviours, set up as a scene loads them (fields in place before they wake) and run frame by frame.
public class BehaviourTests
{
	/// <summary>
	/// Components added to the returned object do not wake until the test calls SetActive(true).
	/// </summary>
	static GameObject Off(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Parents through transform.parent, which keeps world placement; fresh objects at the origin
	/// therefore stay put.
	/// </summary>
	static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	[Fact]
	public void TimerRaisesTimeUpOnceAndKeepsTheTimeRun()
	{
		// Timer is a plain object ticked by hand, so it reads real elapsed time rather than
		// stepped frames.
		Timer timer = new Timer();
		int ups = 0;
		timer.onTimeUp += () => ups++;
		timer.SetTimeLimit = 0.05f;
		timer.StartTimer();
		timer.Tick();
		Assert.True(ups == 0 && timer.GetTimeRest > 0);
		// 80 ms of real time passes the 0.05 s limit; the second Tick checks that onTimeUp is not
		// raised again.
		Thread.Sleep(80);
		timer.Tick();
		timer.Tick();
		float run = timer.GetCurrentTime;
		Assert.True(ups == 1 && run >= 0.05f && timer.GetTimeRest == 0);
		// Once time is up the run time is frozen: another 20 ms changes nothing until Reset.
		Thread.Sleep(20);
		Assert.Equal(run, timer.GetCurrentTime);
		timer.Reset();
		Assert.Equal(0f, timer.GetCurrentTime);
	}

	[Theory]
	[InlineData(59.99f, "00:59")]
	[InlineData(125f, "02:05")]
	public void TimeReadsAsMinutesAndSeconds(float seconds, string text)
	{
		// 59.99 gives 00:59, so seconds are cut off rather than rounded; 125 s reads as 2 min 5 s.
		Assert.Equal(text, Timer.TimeStatusInString(seconds));
	}

	[Fact]
	public void TimeoutsDespawnAndDisableInGameTime()
	{
		EngineHost.Reset();
		GameObject gone = new GameObject("Gone");
		gone.AddComponent<DespawnAfterTimeout>().despawnTimeout = 0.1f;
		GameObject hidden = Off("Hidden");
		hidden.AddComponent<DisableAfterTimeout>().timeout = 0.1f;
		hidden.SetActive(true);
		// At 0.02 s a step, four steps are 0.08 s, short of the 0.1 s timeouts; four more make
		// 0.16 s, past both.
		EngineHost.Step(4);
		Assert.True(gone && hidden.activeSelf);
		EngineHost.Step(4);
		Assert.True(!gone && !hidden.activeSelf);
		// Switching back on restarts the timeout: 4 steps (0.08 s) leave it on, 2 more (0.12 s)
		// turn it off.
		hidden.SetActive(true);
		EngineHost.Step(4);
		Assert.True(hidden.activeSelf);
		EngineHost.Step(2);
		Assert.False(hidden.activeSelf);
	}

	[Fact]
	public void RotatorSpinsAtItsSpeed()
	{
		EngineHost.Reset();
		GameObjectRotator r = new GameObject("Fan").AddComponent<GameObjectRotator>();
		r.speed = 90;
		r.axis = Vector3.up;
		// A quarter turn about up at 90 per second over 50 steps of 0.02 s takes forward (0,0,1)
		// to right (1,0,0).
		EngineHost.Step(50);
		Assert.True(Vector3.Distance(Vector3.right, r.transform.forward) < 1e-3f);
	}

	[Theory]
	[InlineData(FollowType.Speed, 17f, 3f, 4f, 3.5f)]
	[InlineData(FollowType.Time, 2f, 2.55f, 3.4f, 0f)]
	public void PathFollowerTakesItsTimeFromSpeedAndLength(FollowType type, float value, float x, float y, float z)
	{
		EngineHost.Reset();
		iTweenPath path = new GameObject("Path").AddComponent<iTweenPath>();
		// Segments of length 5 and 12 make a 17-unit path, so speed 17 means 1 s in total, and
		// time 2 means 2 s.
		path.nodes.AddRange(new[] { Vector3.zero, new Vector3(3, 4, 0), new Vector3(3, 4, 12) });
		iTweenPathFollower f = new GameObject("Boat").AddComponent<iTweenPathFollower>();
		f.pathRef = path;
		f.followType = type;
		f.followSpeed = f.followTime = value;
		f.easing = iTween.EaseType.linear;
		// After 0.5 s: by speed, 8.5 of 17 units, 3.5 into the second segment, gives (3,4,3.5); by
		// time, a quarter, 4.25 units, 0.85 along the first segment, gives (2.55,3.4,0).
		EngineHost.Step(25);
		Assert.True(Vector3.Distance(new Vector3(x, y, z), f.transform.position) < 1e-3f);
	}

	[Theory]
	[InlineData(true, 1, true)]
	[InlineData(true, 2, false)]
	[InlineData(false, 1, false)]
	public void RandomizeMaterialFillsItsSlotOrSwitchesOff(bool renderer, int index, bool active)
	{
		EngineHost.Reset();
		Func<Material> make = () => new Material((Shader)null);
		Material[] choice = { make(), make() };
		GameObject car = Off("Car");
		GameObject body = Child("Body", car);
		// The materials sit on a child renderer while RandomizeMaterial is on the parent, so it
		// must look below itself; index 2 lies past the two slots.
		if (renderer) body.AddComponent<MeshRenderer>().materials = new[] { make(), make() };
		RandomizeMaterial rm = car.AddComponent<RandomizeMaterial>();
		rm.materials = choice;
		rm.materialIndex = index;
		car.SetActive(true);
		// With no renderer or an index out of range, the object switches itself off instead of
		// filling a slot.
		Assert.Equal(active, car.activeSelf);
		if (active) Assert.Contains(body.GetComponent<Renderer>().materials[1], choice);
	}

	[Theory]
	[InlineData(true, true, true)]
	[InlineData(true, false, false)]
	[InlineData(false, true, false)]
	[InlineData(false, false, true)]
	public void PlatformSpecificShowsOnItsPlatform(bool onPlatform, bool show, bool active)
	{
		EngineHost.Reset();
		GameObject go = Off("Button");
		PlatformSpecific p = go.AddComponent<PlatformSpecific>();
		p.platform = onPlatform ? Application.platform : RuntimePlatform.IPhonePlayer;
		p.show = show;
		// The object ends up active exactly when being on the platform equals show, as the four
		// rows give.
		go.SetActive(true);
		Assert.Equal(active, go.activeSelf);
	}

	[Theory]
	[InlineData(typeof(HideInFree), false)]
	[InlineData(typeof(HideInPro), true)]
	public void EditionMarksHideOrKeep(Type mark, bool active)
	{
		EngineHost.Reset();
		GameObject go = Off("Pro only");
		// The results show the tests run as the free edition: HideInFree switches the object off,
		// HideInPro leaves it on.
		go.AddComponent(mark);
		go.SetActive(true);
		Assert.Equal(active, go.activeSelf);
	}

	[Fact]
	public void FollowLinkClickAsksTheEngineToOpenTheStore()
	{
		EngineHost.Reset();
		GameObject go = new GameObject("Buy");
		go.AddComponent<FollowLink>();
		// One step lets the component wake before the click; RequireReceiver demands a handler for
		// OnClick.
		EngineHost.Step();
		go.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.lastOpenedURL);
	}

	[Fact]
	public void FpsReachesTheDebugHud()
	{
		EngineHost.Reset();
		GameObject hud = Off("HUD");
		hud.AddComponent<DebugHUD>().label = hud.AddComponent<UILabel>();
		hud.SetActive(true);
		hud.AddComponent<HUDFPS>();
		DebugHUD.Log("Joystick", "axis: 0.00");
		// The logged line comes first and the FPS line after it; 50.00 matches fifty steps a
		// second.
		EngineHost.Step(26);
		Assert.Equal("axis: 0.00\n50.00 FPS", hud.GetComponent<UILabel>().text);
	}

	[Fact]
	public void ProgressBarShowsTheBoundValue()
	{
		EngineHost.Reset();
		Player player = new GameObject("Player").AddComponent<Player>();
		BindValueToProgressBar bar = new GameObject("Health").AddComponent<BindValueToProgressBar>();
		bar.source = new PropertyReference { target = player, name = "health" };
		player.health = 42;
		// The bound property is read on a step, so the value set just before shows on the slider.
		EngineHost.Step();
		Assert.Equal(42f, bar.GetComponent<UISlider>().value);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TrooperStartsAimingOrIdle(bool aim)
	{
		EngineHost.Reset();
		GameObject go = new GameObject("Trooper");
		Animator animator = go.AddComponent<Animator>();
		go.AddComponent<TrooperBehavior>().aim = aim;
		// After one step Aim follows the field and Idle is its opposite.
		EngineHost.Step();
		Assert.Equal(new[] { aim, !aim }, new[] { animator.GetBool("Aim"), animator.GetBool("Idle") });
	}

	[Theory]
	[InlineData("", CutsceneType.Accident, 0, 1)]
	[InlineData("pause", CutsceneType.Accident, 0, 0)]
	[InlineData("skip", CutsceneType.Accident, 1, 1)]
	[InlineData("mouse", CutsceneType.Accident, 1, 1)]
	[InlineData("", CutsceneType.Intro, 1, 1)]
	public void CutsceneCallsBackWhenItEnds(string act, CutsceneType type, int early, int late)
	{
		EngineHost.Reset();
		GameObject prefab = Child("Accident", Off("Prefabs"));
		// The prefab sits under an inactive parent, so FindObjectsOfType at the end does not count
		// its Cutscene; only a played copy counts.
		Child("Director", prefab).AddComponent<Cutscene>().duration = 0.1f;
		CutsceneManager m = new GameObject("Cutscenes").AddComponent<CutsceneManager>();
		m.cutscenes = new[] { new CutsceneInfo { type = CutsceneType.Accident, cutscene = prefab } };
		int calls = 0;
		// The 0.1 s cutscene ends within the 0.24 s of 12 steps; pause holds it so no call comes,
		// skip or mouse button 0 down ends it within the first 0.04 s, and Intro, which has no
		// entry, calls back by the first check.
		m.Play(type, () => calls++);
		if (act == "pause") m.Pause();
		if (act == "skip") m.Skip();
		EngineHost.SetMouseButton(0, act == "mouse");
		EngineHost.Step(2);
		Assert.Equal(early, calls);
		EngineHost.Step(10);
		Assert.Equal(late, calls);
		// A copy remains only when the callback never came, as in the paused row.
		Assert.Equal(1 - late, UnityEngine.Object.FindObjectsOfType<Cutscene>().Length);
	}

	[Fact]
	public void WorldSwapsExtinguishersAndFires()
	{
		EngineHost.Reset();
		World world = new GameObject("World").AddComponent<World>();
		GameObject air = new GameObject("Air"), water = new GameObject("Water");
		// Setting the same extinguisher twice keeps it on; a new one switches the old off, and
		// null is ignored, leaving water in place.
		world.SetExtingusher(air);
		world.SetExtingusher(air);
		Assert.True(air.activeSelf);
		world.SetExtingusher(water);
		world.SetExtingusher(null);
		Assert.True(world.extinguisher == water && !air.activeSelf && water.activeSelf);
		Fire fire = Off("Fire").AddComponent<FireA>();
		// SetFire keeps the very instance given, even one on an inactive object.
		world.SetFire(fire);
		Assert.Same(fire, world.fire);
	}
}
