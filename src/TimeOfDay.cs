using UnityEngine;

/// <summary>
/// Lighting of one time of day, applied by LevelOutController.
/// </summary>
[System.Serializable]
public class TimeOfDay {

	public TimeOfDayType type;
	public Color skyColor;
	public Color equatorColor;
	public Color groundColor;
	public Color fogColor;
	public Material skyBox;
	public Light directionalLight;
}
