using UnityEngine;

/// <summary>
/// The spawn keepers of one level: the targets, and the player vehicle of playerType that the
/// rescue trip switches to.
/// </summary>
public class SpawnKeeperController : MonoBehaviour {

	public SpawnKeeper targetKeeper;
	public SpawnKeeper playerKeeper;
	public SpawnType playerType;

	public SpawnKeeper GetTargetKeeper {
		get { return targetKeeper; }
	}

	public Transform GetPlayer {
		get { return playerKeeper.GetSpawnByType(playerType); }
	}

	public SpawnType GetPlayerType {
		get { return playerType; }
	}

	public void Dispose() {
		targetKeeper.Dispose();
		playerKeeper.Dispose();
	}
}
