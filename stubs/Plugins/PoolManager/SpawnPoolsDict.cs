// Stand-in for PathologicalGames.SpawnPoolsDict (PoolManager plug-in): PoolManager.Pools[name] gives the named pool,
// made on first use in the current scene (as the scene's SpawnPool would be) and made again after a scene change.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPoolsDict
	{
		Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string poolName] {
			get {
				SpawnPool pool;
				// An unknown name makes a pool here; PoolManager's throws.
				if (!pools.TryGetValue(poolName, out pool) || pool == null) {
					pool = new GameObject(poolName).AddComponent<SpawnPool>();
					pools[poolName] = pool;
				}
				return pool;
			}
		}
	}
}
