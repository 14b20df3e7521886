/*
 * Serializable per-level data. timeLimit defaults to 120 seconds and difficulty defaults to
 * Medium.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfo
{
	public int id;
	public string name;
	public int score;
	public bool complete;
	public int scene;
	public WeatherType weather;

	public float timeLimit = 2 * 60.0f;

	public DifficultType difficult = DifficultType.Medium; 
}
