/*
 * Declares serializable data holders for the player: per-ability upgrade entries, aura
 * configuration paired with runtime aura objects, and hit, death and shield-break effect prefabs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Serializable lets Unity show and save these entries in the Inspector when they are fields of a
/// component.
/// </summary>
[Serializable]
public class PcAbilityUpgradeDetail
{
    public PcPlayerControler.IDAbilityUpgrade id;
    public int level;
    public float baseValue;
    public float dChangeValue;
}

[Serializable]
public class AuraOfPcPlayer
{
    public AuraInfo speedUpAuraInfo;
    public AuraInfo magnetAuraInfo;
    public AuraInfo doubleScoreAuraInfo;
    public AuraInfo powerShotAuraInfo;
    public AuraInfo finalDashAuraInfo; 
    public AuraInfo shieldAuraInfo;
    public AuraInfo deviationAuraInfo;
    public AuraInfo dualShotAuraInfo;

    /// <summary>
    /// Auto-properties are not serialized by Unity, so these aura objects are only set at runtime
    /// and do not appear in the Inspector, unlike the AuraInfo fields above.
    /// </summary>
    public GameObject speedUpAura { get; set; }
    public GameObject magnetAura { get; set; }
    public GameObject doubleScoreAura { get; set; }
    public GameObject finalDashAura { get; set; }
    public GameObject powerShotAura { get; set; }
    public GameObject shieldAura { get; set; }
    public GameObject deviationAura { get; set; }
    public GameObject dualShotAura { get; set; }
}

[Serializable]
public class EffectOfPcPlayer
{
    public GameObject effHitPrefab;
    public GameObject effDiePrefab;
    public GameObject effBreakShieldPrefab;
}
