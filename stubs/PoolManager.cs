// Stand-in for PoolManager (PathologicalGames): pools that reuse the copies of a prefab that were
// despawned, and spawn a new copy when none is free.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames {
	public static class PoolManager {
		public static Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool : MonoBehaviour {
		public string poolName;
		Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

		void Awake() {
			PoolManager.Pools[poolName] = this;
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) {
			Transform item = prefabOf.Keys.FirstOrDefault(t => prefabOf[t] == prefab && !t.gameObject.activeSelf);
			if (item == null) {
				item = ((GameObject)Instantiate(prefab.gameObject)).transform;
				item.parent = transform;
				prefabOf[item] = prefab;
			} else {
				item.gameObject.SetActive(true);
			}
			item.position = pos;
			return item;
		}

		public void Despawn(Transform item) {
			item.gameObject.SetActive(false);
		}
	}
}
