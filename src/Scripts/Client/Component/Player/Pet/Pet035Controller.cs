/*
 * When a player exists, InstallMore lengthens the player's magnet time by the list entry for the
 * pet's level. For example, level 1 adds element 0, and repeated calls stack.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pet035Controller : PetControler
{
    public List<float> timeBonusUseMagnetItem;

    public void InstallMore()
    {
        if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null)
        {
            PcPlayerManager.GetInstance().GetControlerOfPlayer().timeUseMagnet += this.timeBonusUseMagnetItem[level - 1];
        }
    }

    void Awake()
    {
        base.Awake();
    }
}
