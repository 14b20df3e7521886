using UnityEngine;

/// <summary>
/// Picks the level's Weather by type and plays it, one at a time.
/// </summary>
public class WeatherManager : MonoBehaviour {

	public static WeatherManager instance;

	public Weather[] weathers;

	private Weather _selected;
	private Weather _playing;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// The first Weather of that type; on a miss nothing is selected.
	/// </summary>
	public void SetWeather (WeatherType type) {
		_selected = null;
		foreach (Weather weather in weathers) {
			if (weather.type == type) {
				_selected = weather;
				return;
			}
		}
		Debug.LogError("WeatherManager > no weather " + type);
	}

	/// <summary>
	/// Stops the weather playing before and plays the selected one.
	/// </summary>
	public void PlayWeather () {
		if (_playing != null) {
			_playing.Stop();
		}
		_playing = _selected;
		if (_playing != null) {
			_playing.Play();
		}
	}

	public GameObject SetTarget {
		set {
			if (_playing != null) {
				_playing.SetTarget = value;
			}
		}
	}
}
