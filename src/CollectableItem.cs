using UnityEngine;

/// <summary>
/// A one-time pickup: the player touching it records its id in collectedCollectables, which
/// SpawnAreaDisposable reads so the item is not placed again.
/// </summary>
public class CollectableItem : MonoBehaviour {

	public Collectables id;

	void OnTriggerEnter(Collider trigger) {
		if (trigger.GetComponent<Player>() == null) {
			return;
		}
		string key = PlayerPrefsExt.PrefKeys.collectedCollectables.ToString();
		Collectables[] ids = PlayerPrefsExt.GetEnumArray<Collectables>(key, new Collectables[0]);
		System.Array.Resize(ref ids, ids.Length + 1);
		ids[ids.Length - 1] = id;
		PlayerPrefsExt.SetEnumArray<Collectables>(key, ids);

		Debug.Log("CollectableItem > collected " + id);
		Destroy(gameObject);
	}
}
