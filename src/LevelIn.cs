/*
 * Serializable level description that links its LevelInfo, game and cutscene settings, target and
 * expected answers to a SpawnKeeperController. Target keeper lookups and Dispose go through that
 * controller.
 */
using UnityEngine;
using Pathfinding;

[System.Serializable]
public class LevelIn
{
	public LevelInfo info;

	public GameType gameType;
	public Transform cutscene;
	public CutsceneType cutsceneType;
	public Transform target;
	public AnswerType[] correctAnswer;

	public SpawnKeeperController spawnController;

	public void Select()
	{
	}

	public SpawnKeeper GetTargetKeeper
	{
		get {return spawnController.GetTargetKeeper;}
	}

	public void Dispose()
	{
		spawnController.Dispose();
	}

}
