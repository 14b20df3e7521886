/*
 * Serializable container pairing a level's info with its factory.
 */
using UnityEngine;

[System.Serializable]
public class LevelOut {
	public LevelInfo info;
	public Factory factory;
}
