/*
 * Builds a GameManager whose player stands at (1, 0, 0), a GameRoot linking it, and a
 * WeatherManager with one Weather per type, each given a drops effect and a one-second sound. The
 * tests check that playing a weather gives it children that follow the player or a set target.
 * They also check that playing another weather, or an unknown type, destroys those children.
 */
using UnityEngine;
using Xunit;

// WeatherManager picks a Weather; its VisualEffect puts precipitation on the player or target, its SoundEffect loops.
public class WeatherTests
{
	static WeatherManager Manager(params WeatherType[] types)
	{
		EngineHost.Reset();
		GameManager game = new GameObject("Game").AddComponent<GameManager>();
		game.player = new GameObject("Player").transform;
		game.player.position = new Vector3(1, 0, 0);
		GameRoot root = new GameObject("Root").AddComponent<GameRoot>();
		root.game = game;
		root.menu = new GameObject("Menu");
		GameObject holder = new GameObject("Prefabs");
		// The holder is inactive, so the drop templates under it never run. Only what playing puts
		// under a Weather does.
		holder.SetActive(false);
		WeatherManager manager = new GameObject("Weather").AddComponent<WeatherManager>();
		manager.weathers = System.Array.ConvertAll(types, type => {
			GameObject drops = new GameObject(type + " drops");
			drops.transform.parent = holder.transform;
			drops.AddComponent<PrecipitationBehavior>();
			Weather w = new GameObject(type.ToString()).AddComponent<Weather>();
			w.type = type;
			w.visualEffects = new[] { new VisualEffect { effect = drops } };
			// 44100 samples at 44100 Hz make the clip one second long.
			w.soundEffects = new[] { new SoundEffect { effect = AudioClip.Create("hiss", 44100, 1, 44100, false), volume = 1 } };
			return w;
		});
		return manager;
	}

	[Fact]
	public void PlayedWeatherFollowsTheTargetUntilAnotherPlays()
	{
		WeatherManager manager = Manager(WeatherType.Clear, WeatherType.Rain);
		Weather clear = manager.weathers[0], rain = manager.weathers[1];
		manager.SetWeather(WeatherType.Rain);
		manager.PlayWeather();
		EngineHost.Step(2);
		PrecipitationBehavior drops = rain.GetComponentInChildren<PrecipitationBehavior>();
		AudioSource hiss = rain.GetComponentInChildren<AudioSource>();
		Assert.Equal(new Vector3(1, 0, 0), drops.transform.position);
		Assert.True(hiss.isPlaying && hiss.loop);
		Transform target = new GameObject("Target").transform;
		manager.SetTarget = target.gameObject;
		target.position = new Vector3(5, 0, 5);
		EngineHost.Step();
		Assert.Equal(target.position, drops.transform.position);
		manager.SetWeather(WeatherType.Clear);
		manager.PlayWeather();
		EngineHost.Step();
		Assert.True(drops == null && hiss == null);
		Assert.Equal(0, rain.transform.childCount);
		// Clear's two children match its one visual effect and one sound effect.
		Assert.Equal(2, clear.transform.childCount);
	}

	[Fact]
	public void UnknownWeatherStopsThePlayingOneAndPlaysNothing()
	{
		WeatherManager manager = Manager(WeatherType.Rain);
		foreach (WeatherType type in new[] { WeatherType.Rain, WeatherType.Clear }) {
			manager.SetWeather(type);
			manager.PlayWeather();
			EngineHost.Step();
		}
		// Setting a target while nothing plays must not throw.
		manager.SetTarget = manager.gameObject;
		Assert.Equal(0, manager.weathers[0].transform.childCount);
	}
}
