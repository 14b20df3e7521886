// Stands in for the PoolManager asset: named spawn pools, made on first use, that instantiate prefabs under them.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames {
	public static class PoolManager {
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict {
		private readonly Dictionary<string, SpawnPool> _pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string poolName] {
			get {
				SpawnPool pool;
				if (!_pools.TryGetValue(poolName, out pool) || pool == null) {
					pool = new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
					pool.poolName = poolName;
					_pools[poolName] = pool;
				}
				return pool;
			}
		}
	}

	public class SpawnPool : MonoBehaviour {
		public string poolName;

		/// <summary>
		/// Each call instantiates a new copy in this stub, unlike PoolManager, which reuses
		/// despawned instances.
		/// </summary>
		public Transform Spawn(Transform prefab) {
			Transform instance = (Transform)Object.Instantiate(prefab);
			instance.name = prefab.name;
			instance.parent = transform;
			return instance;
		}
	}
}
