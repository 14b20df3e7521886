/*
 * Plays the fire room through FireScene's typed commands. It checks the round timer, the item
 * selector, putting the flame out by spraying, and the dashboard that ends a round. Open resets
 * the engine, builds the chosen room and runs one frame before any command. Flame returns the
 * first of the fire's particle helpers, and the rate checks measure against it.
 */
using System;
using UnityEngine;
using Xunit;

// The fire room's jobs, typed as a player would, then the rules they rest on.
public class FireTests
{
	static FireScene Open(Rooms room = Rooms.ClassA)
	{
		EngineHost.Reset();
		FireScene s = new FireScene(room);
		s.Build();
		Scene.Frames(1);
		return s;
	}

	static ParticleHelper Flame(FireScene s)
	{
		return s.fire.particles[0];
	}

	[Fact]
	public void RoundTimesOutOnTheDashboard()
	{
		FireScene s = Open();
		// At 0.02 s a frame, 100 frames take 2 s off a one-minute round, shown as 00:58, and 3000
		// frames use it all up. The dashboard then reports the full minute spent and freezes play
		// by setting timeScale to 0.
		s.Run("frames 100");
		Assert.Equal("00:58", s.ui.timerText.text);
		Assert.False(s.dashboard.gameObject.activeSelf);
		s.Run("frames 2900");
		Assert.Equal("00:00", s.ui.timerText.text);
		Assert.True(s.dashboard.gameObject.activeInHierarchy);
		Assert.Equal(new[] { "A", "01:00", "Нет" }, new[] { s.dashboard.fireClass.text, s.dashboard.timeSpend.text, s.dashboard.extinguished.text });
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void KeysPickOneItemAtATime()
	{
		FireScene s = Open();
		s.Run("key Alpha3 down");
		s.Run("key Alpha3 up");
		Assert.Equal(new[] { false, false, true, false }, Array.ConvertAll(s.selector.items, i => i.activeSelf));
		// Alpha5 asks for a fifth entry in a four-item array, so the selector throws and the third
		// item stays the one shown.
		Assert.Contains("IndexOutOfRangeException: ItemSelector > Picking item index out of range", Typed.Run(s, "key Alpha5 down"));
		Assert.True(s.selector.items[2].activeSelf);
	}

	[Fact]
	public void SprayingPutsTheFireOut()
	{
		FireScene s = Open();
		GameObject item = s.selector.items[0];
		ParticleEmitter steam = item.GetComponentInChildren<ParticleEmitter>();
		// While the button is held the item sits at (0, 1.5, -1.75). Each 0.02 s frame lowers the
		// flame's maximum emission at 12 per second from 50 and its light range at 1.2 per second
		// from 6. The fire audio's volume tracks emission divided by 50.
		s.Run("mouse 400 300");
		s.Run("button 0 down");
		s.Run("frames 49");
		Assert.Equal(new Vector3(0, 1.5f, -1.75f), item.transform.position);
		Assert.True(steam.emit);
		Assert.True(item.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(50 - 12 * 0.02f * 49, Flame(s).part.maxEmission, 2);
		Assert.Equal(6 - 1.2f * 0.02f * 49, Flame(s).light.range, 2);
		Assert.Equal(Flame(s).part.maxEmission / 50, s.fireAudio.GetComponent<AudioSource>().volume, 2);
		s.Run("button 0 up");
		Assert.False(steam.emit);
		Assert.False(item.GetComponent<AudioSource>().isPlaying);
		// After the release, ten frames add only one more frame of decrease, 50 in all rather than
		// 59, so the spray's effect trails the button by one frame.
		s.Run("frames 10");
		Assert.Equal(50 - 12 * 0.02f * 50, Flame(s).part.maxEmission, 2);
		s.Run("button 0 down");
		s.Run("frames 200");
		Assert.All(s.fire.particles, p => Assert.False(p.stillWork));
		Assert.Equal(new[] { "A", "00:04", "Да" }, new[] { s.dashboard.fireClass.text, s.dashboard.timeSpend.text, s.dashboard.extinguished.text });
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void RandomRoomButtonAsksForTheRoomsScene()
	{
		FireScene s = Open();
		// The chosen room is stored by name under Room, and the requested level number equals that
		// enum value, which lies between 1 and 3.
		s.Run("click RandomRoom");
		Rooms room = Enum.Parse<Rooms>(PlayerPrefs.GetString("Room"));
		Assert.InRange((int)room, 1, 3);
		Assert.Equal((int)room, Application.loadedLevelRequested);
	}

	[Theory]
	[InlineData(Rooms.ClassA, "Alpha1", 1f)]
	[InlineData(Rooms.ClassA, "Alpha2", 1.5f)]
	[InlineData(Rooms.ClassA, "Alpha4", 0f)]
	[InlineData(Rooms.ClassB, "Alpha1", 0f)]
	[InlineData(Rooms.ClassC, "Alpha4", 1f)]
	public void FireShrinksAtTheRateItListsForTheExtinguisher(Rooms room, string key, float rate)
	{
		FireScene s = Open(room);
		s.Run("key " + key + " down");
		s.Run("mouse 400 300");
		s.Run("button 0 down");
		s.Run("frames 50");
		ParticleHelper flame = Flame(s);
		Assert.Equal(50 - flame.emissionDecreaseRate * rate * 0.02f * 50, flame.part.maxEmission, 2);
		Assert.Equal(6 - flame.lightRangeDecreaseRate * rate * 0.02f * 50, flame.light.range, 2);
	}

	[Theory]
	[InlineData(Rooms.ClassA, "A")]
	[InlineData(Rooms.ClassB, "B")]
	[InlineData(Rooms.ClassC, "C")]
	public void DashboardNamesTheFireClass(Rooms room, string label)
	{
		FireScene s = Open(room);
		// SwitchDash opens the dashboard without ending a round, only so that the class label can
		// be read.
		UIController.instance.SwitchDash(true);
		Assert.Equal(label, s.dashboard.fireClass.text);
	}
}
