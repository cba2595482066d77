// Stand-in for PathologicalGames.SpawnPool (PoolManager plug-in): Spawn reuses a despawned copy of the same prefab
// (or instantiates one) and sends OnSpawned to its whole tree; Despawn sends OnDespawned to the tree and deactivates it.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
		Dictionary<Transform, Transform> prefabOfInstance = new Dictionary<Transform, Transform>();
		List<Transform> spawned = new List<Transform>();
		List<Transform> despawned = new List<Transform>();

		public Transform Spawn(Transform prefab)
		{
			return Spawn(prefab, Vector3.zero, Quaternion.identity, null);
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			return Spawn(prefab, pos, rot, null);
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
		{
			Transform instance = despawned.Find(i => i != null && prefabOfInstance[i] == prefab);
			if (instance != null) {
				despawned.Remove(instance);
				instance.position = pos;
				instance.rotation = rot;
				instance.gameObject.SetActive(true);
			} else {
				instance = (Transform)Instantiate(prefab, pos, rot);
				prefabOfInstance[instance] = prefab;
			}
			instance.parent = parent != null ? parent : transform;
			spawned.Add(instance);
			instance.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
			return instance;
		}

		// By name: the pool's prefab of that name (loaded from Resources, where the scene's pool would hold it).
		public Transform Spawn(string prefabName)
		{
			return Spawn(prefabName, Vector3.zero, Quaternion.identity, null);
		}

		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot, Transform parent)
		{
			if (!prefabs.ContainsKey(prefabName))
				prefabs[prefabName] = Resources.Load<GameObject>(prefabName).transform;
			return Spawn(prefabs[prefabName], pos, rot, parent);
		}

		public void Despawn(Transform instance)
		{
			if (!spawned.Remove(instance)) {
				Debug.LogError("SpawnPool " + name + ": " + instance.name + " is not spawned by this pool");
				return;
			}
			despawned.Add(instance);
			instance.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
			instance.gameObject.SetActive(false);
		}
	}
}
