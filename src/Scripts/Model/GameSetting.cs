/*
 * Holds global play settings in static fields, serializable records of a player's bullet level,
 * element and per-ability upgrade levels, and pet records.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameSetting : MonoBehaviour {
    public static bool isTestMode = true;
}

public class GamePlaySetting
{
    public enum GameMode
    {
        Normal,
        Test
    }

    public static int level = 1;

    public static GameMode gameMode;

    public static float sensitive = 1f;
}

public class PetSetting
{
    
}

[System.Serializable]
public class PcAbilityUpgrade
{
    public PcPlayerControler.IDAbilityUpgrade id;

    public int level;

    public PcAbilityUpgrade()
    {
        
    }

    public PcAbilityUpgrade(PcPlayerControler.IDAbilityUpgrade id)
    {
        this.id = id;
        level = 0;
    }

}

[System.Serializable]
public class PcPlayerInfo
{
    public IDPlayer id;

    public int lvBullet;

    public BulletElement bulletElement;

    public List<PcAbilityUpgrade> abilitiesUpgrade;

    public PcPlayerInfo()
    {
        
    }

    /// <summary>
    /// Builds a fresh record with bullet level 1, the normal element and one level-0 entry for each
    /// ability GameInformationManager lists for this id, so its Instance must exist here.
    /// </summary>
    public PcPlayerInfo(IDPlayer id)
    {
        this.id = id;
        lvBullet = 1;
        bulletElement = BulletElement.normal;
        abilitiesUpgrade = new List<PcAbilityUpgrade>();
        PcAbilityUpgrade pc;
        var abilityUpgrades = GameInformationManager.Instance.GetUpgradableAbilitiesForPc(id);
        foreach (var e in abilityUpgrades)
        {
            pc = new PcAbilityUpgrade(e);
            abilitiesUpgrade.Add(pc);
        }
    }

    /// <summary>
    /// Returns the first entry whose id matches, or null. It needs abilitiesUpgrade to be set,
    /// which the parameterless constructor does not do.
    /// </summary>
    public PcAbilityUpgrade GetPcAbilityUpgradeWithId(PcPlayerControler.IDAbilityUpgrade id)
    {
        foreach (var e in abilitiesUpgrade)
        {
            if(e.id == id)
            {
                return e;
            }
        }
        return null;
    }

}

[System.Serializable]
public class PetInfo
{
    public NameOfPet nameOfPet;

    public string id;

    public int level;

    public string exp;

    public SpecialSkill specialSkill;
}
