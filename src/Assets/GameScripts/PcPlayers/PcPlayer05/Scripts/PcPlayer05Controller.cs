/*
 * Player ship variant that raises its super bullet damage by 30 percent at setup and can destroy
 * itself.
 */
using UnityEngine;

public class PcPlayer05Controller : PcPlayerControler
{
    public void InstallMore()
    {
        //Tang dame dan
        GetGunControler().superBullet.damage += (GetGunControler().superBullet.damage * 30) / 100;
    }

    #region Private method

    public void SelfDestruction()
    {
        Destroy(gameObject);
    }

    #endregion
}
