/*
 * Spawns effects from the "Effects" pool under this object and starts each one either following an
 * object or moving to a destination; Awake and OnDestroy set and clear the static instance.
 */
using UnityEngine;
using PathologicalGames;

public class EffectManager : MonoBehaviour
{
		private static EffectManager ins;
	
		void Awake ()
		{
				ins = this;
		}

		public static EffectManager GetInstance ()
		{
				return ins;
		}

		public void CreateEffect (GameObject _effectPrefab, Vector3 _pos, GameObject _objFollow, float _sp, Vector2 _des)
		{
				if (_effectPrefab != null) {
						GameObject _eff = PoolManager.Pools ["Effects"].Spawn (_effectPrefab.transform, _pos, Quaternion.identity, transform).gameObject;
						// A null follow target means the effect travels to _des on its own instead
						// of tracking an object.
						if (_objFollow != null) {
								_eff.GetComponent<EffectControler> ().SetUpFollowObj (_objFollow, _sp, _des);
						} else {
								_eff.GetComponent<EffectControler> ().SetUpMove (_sp, _des);
						}
				}
		}

		void OnDestroy ()
		{
				ins = null;
		}
}
