using UnityEngine;

/// <summary>
/// Stores each level's status and points in PlayerPrefs under its id.
/// </summary>
public class SaveLoader {

	public static void SaveLevelStatus(int id, CourseStatus status) {
		PlayerPrefs.SetInt("Level" + id + "Status", (int)status);
	}

	/// <summary>
	/// A level never saved is 0, not yet available.
	/// </summary>
	public static CourseStatus LoadLevelStatus(int id) {
		return (CourseStatus)PlayerPrefs.GetInt("Level" + id + "Status", 0);
	}

	public static void SaveLevelPoints(int id, int points) {
		PlayerPrefs.SetInt("Level" + id + "Points", points);
	}
}
