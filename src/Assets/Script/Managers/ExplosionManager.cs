/*
 * Spawns an explosion from the "Explosions" pool at a given position under this manager, sets up
 * its controller, optionally copies damage fields from a source BulletInfo, then starts its
 * movement; a static instance gives global access.
 */
using UnityEngine;
using PathologicalGames;

public class ExplosionManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so GetInstance returns null before Awake or after
    /// this object is destroyed.
    /// </summary>
    private static ExplosionManager ins;

    void Awake()
    {
        ins = this;
    }

    public static ExplosionManager GetInstance()
    {
        return ins;
    }

	public void CreateExplosion(GameObject _explosionPrefab, Vector3 _pos, float _sp = 0, BulletInfo _bulletInfo = null, AudioClip _soundSfx = null)
	{
		// A null prefab makes the call do nothing.
		if(_explosionPrefab != null)
		{
            var obj = PoolManager.Pools["Explosions"].Spawn(_explosionPrefab.transform);
            obj.gameObject.transform.position = _pos;
            obj.gameObject.transform.SetParent(this.gameObject.transform);
            
            ExplosionControler contraller = obj.GetComponent<ExplosionControler>();

            contraller.Install(_sp, _soundSfx);

            BulletInfo bulletInfoOfObj = obj.GetComponent<BulletInfo>();
            
            // Fields are copied only when both the spawned object and the caller supply a
            // BulletInfo; otherwise the spawned object's existing values are left unchanged.
            if (bulletInfoOfObj != null && _bulletInfo != null)
            {
                bulletInfoOfObj.damageBasic = _bulletInfo.damageBasic;
                bulletInfoOfObj.element = _bulletInfo.element;
                bulletInfoOfObj.slowRatio = _bulletInfo.slowRatio;
                bulletInfoOfObj.armorPierceDamage = _bulletInfo.armorPierceDamage;
                bulletInfoOfObj.criticalChance = _bulletInfo.criticalChance;

                bulletInfoOfObj.canDestroyMeteor = _bulletInfo.canDestroyMeteor;
                bulletInfoOfObj.canDamageToBoss = _bulletInfo.canDamageToBoss;
                bulletInfoOfObj.canPenetrated = _bulletInfo.canPenetrated;
            }
            contraller.SetUpMove();
		}
	}

    void OnDestroy()
    {
        ins = null;
    }
}
