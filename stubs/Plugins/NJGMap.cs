// Stands in for the NJG MiniMap asset: the map over the level's marked items, and a minimap that turns with its target.
using UnityEngine;

public class NJGMap : MonoBehaviour {
	public static NJGMap instance;
	public NJGMiniMap miniMap;
	public NJGMapItem[] items = new NJGMapItem[0];
	public Bounds bounds;

	void Awake() {
		instance = this;
		if (miniMap == null) miniMap = GetComponentInChildren<NJGMiniMap>();
		if (miniMap == null) miniMap = gameObject.AddComponent<NJGMiniMap>();
	}

	// Gathers the level's map items and the world area they span.
	public void GenerateMap() {
		items = FindObjectsOfType<NJGMapItem>();
		for (int i = 0; i < items.Length; i++) {
			if (i == 0) bounds = new Bounds(items[i].transform.position, Vector3.zero);
			else bounds.Encapsulate(items[i].transform.position);
		}
		Debug.Log("NJGMap > map generated with " + items.Length + " items");
	}
}

public class NJGMiniMap : MonoBehaviour {
	public Transform target;
	public bool rotateWithPlayer;

	void LateUpdate() {
		if (target != null && rotateWithPlayer) transform.localRotation = Quaternion.Euler(0f, 0f, target.eulerAngles.y);
	}
}

// Marks an object on the map; type picks its icon (0 none).
public class NJGMapItem : MonoBehaviour {
	public int type;
}
