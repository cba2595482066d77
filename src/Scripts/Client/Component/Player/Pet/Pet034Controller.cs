/*
 * When a player exists, InstallMore lengthens the player's double-score time by the list entry for
 * the pet's level. For example, level 3 adds element 2, and repeated calls stack.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pet034Controller : PetControler
{
    public List<float> timeBonusUseDoubleScoreItem;

    public void InstallMore()
    {
        if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null)
        {
            PcPlayerManager.GetInstance().GetControlerOfPlayer().timeUseDoubleScore += this.timeBonusUseDoubleScoreItem[level - 1];
        }
    }

    void Awake()
    {
        base.Awake();
    }
}
