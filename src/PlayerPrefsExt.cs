using UnityEngine;
using System;

/// <summary>
/// Typed PlayerPrefs access under the names of PrefKeys. Values are written through at once;
/// SavePrefs flushes them to disk.
/// </summary>
public static class PlayerPrefsExt {

	public enum PrefKeys {
		firstStart,
		daytimeLevelsComplete,
		eveningLevelsComplete,
		timeSpent,
		timeSpentPoints,
		missionPoints,
		totalScorePoints,
		pedestriansHit,
		pedestriansHitPoints,
		carsHit,
		carsHitPoints,
		trafficOutlaw,
		carName,
		selectedCarHitPoints,
		selectedCarSpeed,
		selectedCarLevel,
		selectedCarUpgradeCost,
		collectedCollectables
	}

	public static bool GetBool(PrefKeys key, bool defaultValue) {
		return PlayerPrefs.GetInt(key.ToString(), defaultValue ? 1 : 0) != 0;
	}

	public static void SetBool(PrefKeys key, bool value) {
		PlayerPrefs.SetInt(key.ToString(), value ? 1 : 0);
	}

	public static float GetFloat(PrefKeys key, float defaultValue) {
		return PlayerPrefs.GetFloat(key.ToString(), defaultValue);
	}

	public static void SetFloat(PrefKeys key, float value) {
		PlayerPrefs.SetFloat(key.ToString(), value);
	}

	public static void SetInt(PrefKeys key, int value) {
		PlayerPrefs.SetInt(key.ToString(), value);
	}

	public static void Set(PrefKeys key, string value) {
		PlayerPrefs.SetString(key.ToString(), value);
	}

	/// <summary>
	/// The array is stored as its value names joined by commas; a missing key gives defaultValue.
	/// </summary>
	public static T[] GetEnumArray<T>(string key, T[] defaultValue) where T : struct {
		string stored = PlayerPrefs.GetString(key, string.Empty);
		if (stored.Length == 0) {
			return defaultValue;
		}
		string[] names = stored.Split(',');
		T[] values = new T[names.Length];
		for (int i = 0; i < names.Length; i++) {
			values[i] = (T)Enum.Parse(typeof(T), names[i]);
		}
		return values;
	}

	public static void SetEnumArray<T>(string key, T[] values) where T : struct {
		PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(values, v => v.ToString())));
	}

	public static void LoadPrefs() {
		// Every getter reads PlayerPrefs itself, so there is no copy to refresh here.
	}

	public static void SavePrefs() {
		PlayerPrefs.Save();
	}
}
