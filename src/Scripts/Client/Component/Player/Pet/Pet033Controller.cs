/*
 * When a player exists, InstallMore lengthens the player's double-bullet time by this pet's level
 * entry. For example, level 2 adds element 1, and each call adds again.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pet033Controller : PetControler
{
    public List<float> timeBonusUseDualGunItem;
    public void InstallMore()
    {
        if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null)
        {
            PcPlayerManager.GetInstance().GetControlerOfPlayer().timeUseDoubleBullet += this.timeBonusUseDualGunItem[level - 1];
        }
    }

    void Awake()
    {
        base.Awake();
    }
}
