/*
 * When a player exists, InstallMore installs the attached shield with the delay for the pet's
 * level. It then adds that shield to the player's shield list and turns on the player's shield
 * aura.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pet032Controller : PetControler
{
    public List<float> timeDelayToCreateShield;
    public GameObject shield;
    private ShieldController shieldController;
    void Awake()
    {
        base.Awake();
    }

    public void InstallMore()
    {
        if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null)
        {
            this.shieldController = shield.GetComponent<ShieldController>();
            // Level counts from 1, so level 1 reads element 0; the list needs at least as many
            // entries as the level.
            this.shieldController.Install(this.timeDelayToCreateShield[level - 1]);
            PcPlayerManager.GetInstance().GetControlerOfPlayer().GetShields().Add(this.shieldController);
            PcPlayerManager.GetInstance().GetControlerOfPlayer().aura.shieldAura.SetActive(true);
        }
    }
}
