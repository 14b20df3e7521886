using UnityEngine;

/// <summary>
/// Upgrade state of a showroom car. The level is kept in PlayerPrefs under the car type's name
/// plus "Level", starting at 1; every level above 1 adds hpPerLevel to baseHp.
/// </summary>
public class UpgradeUnitImposter : MonoBehaviour {

	public bool locked;
	public SpawnType type;
	public int baseHp = 100;
	public int hpPerLevel = 20;

	public int hp { get; private set; }
	public int level { get; private set; }

	public void UpdateUnit() {
		level = PlayerPrefs.GetInt(LevelKey, 1);
		hp = baseHp + hpPerLevel * (level - 1);
	}

	public void Upgrade() {
		PlayerPrefs.SetInt(LevelKey, PlayerPrefs.GetInt(LevelKey, 1) + 1);
		UpdateUnit();
	}

	private string LevelKey {
		get { return type.ToString() + "Level"; }
	}
}
