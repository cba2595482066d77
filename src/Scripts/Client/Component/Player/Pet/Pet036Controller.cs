/*
 * When a player exists, InstallMore lengthens the player's speed-up time by this pet's level
 * entry. For example, level 2 adds element 1, and repeated calls stack.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pet036Controller : PetControler
{
    public List<float> timeBonusUseHyperDashItem;
    public void InstallMore()
    {
        if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null)
        {
            PcPlayerManager.GetInstance().GetControlerOfPlayer().timeUseSpeedUp += this.timeBonusUseHyperDashItem[level - 1];
        }
    }

    void Awake()
    {
        base.Awake();
    }
}
