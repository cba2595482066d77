/*
 * Holds serializable player and ability detail records that Unity can populate from serialized
 * data. A player detail owns a list of ability details and finds one by ability id. Each ability
 * detail derives its bonus value, upgrade price and display unit for a level from its own fields.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PcPlayerDetail
{
    [SerializeField] public IDPlayer id;
    [SerializeField] public string name;
    [SerializeField] public string description;
    [SerializeField] public string bonus;
    [SerializeField] public string price;
    [SerializeField] public string[] upgradePrices;

    [SerializeField] public List<PcAbilitiesDetail> pcAbilityDetails;

    /// <summary>
    /// Scans the list in order and returns the first entry with a matching id, so with duplicate
    /// ids the earlier entry wins. A missing id logs a warning and returns null, so callers must
    /// check the result.
    /// </summary>
    public PcAbilitiesDetail GetPcAbilitiesDetailWithId (PcPlayerControler.IDAbilityUpgrade id)
    {
        foreach (PcAbilitiesDetail pcAbilitiesDetail in pcAbilityDetails) {
            if (pcAbilitiesDetail.id == id)
                return pcAbilitiesDetail;
        }
        Debug.LogWarning ("Can't find PcAbilitiesDetail with Id:" + id);
        return null;
    }
}

[System.Serializable]
public class PcAbilitiesDetail
{
    [SerializeField] public PcPlayerControler.IDAbilityUpgrade id;
    [SerializeField] public string name;
    [SerializeField] public string description;
    [SerializeField] public string maxLevel;
    [SerializeField] public float baseValue;
    [SerializeField] public float dChangeValue;

    public float BonusValueForLevel (int level)
    {
        // The value grows linearly with level. For example, baseValue 5 and dChangeValue 2 at
        // level 3 give 5 + 3 * 2 = 11.
        return baseValue + (level * dChangeValue);
    }

    public int UpgradePriceForLevel (int level)
    {
        int[] upgradePrices = new int[] {
            2000,
            4000,
            6000,
            8000,
            10000,
            12000,
            14000,
            16000,
            18000,
            20000,
            0
        };
        // The level is used directly as the index. Level 0 costs 2000, level 9 costs 20000 and
        // level 10 costs 0. A level outside 0 to 10 throws IndexOutOfRangeException.
        return upgradePrices [level];
    }

    public PcAbilitiesDetail Copy ()
    {
        // Builds a new instance with the same field values, so assigning fields on the copy leaves
        // the source unchanged.
        return new PcAbilitiesDetail () {
            id = this.id,
            name = this.name,
            description = this.description,
            maxLevel = this.maxLevel,
            baseValue = this.baseValue,
            dChangeValue = this.dChangeValue
        };
    }

    public string GetValueUnit ()
    {
        // Seconds is the fallback for any id not matched below.
        string unit = "s";

        PcPlayerControler.IDAbilityUpgrade[] percentAbilities = new PcPlayerControler.IDAbilityUpgrade[] {
            PcPlayerControler.IDAbilityUpgrade.criticalBooster,
            PcPlayerControler.IDAbilityUpgrade.jewelDropBooster,
            PcPlayerControler.IDAbilityUpgrade.petPowerBooster,
            PcPlayerControler.IDAbilityUpgrade.slowBooster,
            PcPlayerControler.IDAbilityUpgrade.spiritLifeBooster,
            PcPlayerControler.IDAbilityUpgrade.spiritPowerBooster
        };

        // The inventory booster is checked first and gives "slot". Any of the six ids in
        // percentAbilities gives "%".
        if (id == PcPlayerControler.IDAbilityUpgrade.powerShotInventoryBooster) {
            unit = "slot";
        } else {
            for (int i = 0; i < percentAbilities.Length; i++)
                if (percentAbilities [i] == id) {
                    unit = "%";
                    break;
                }
        }
        return unit;
    }
}
