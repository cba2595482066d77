/*
 * Serializable holder of pet skill bonuses: four timed item extensions and five percentage
 * bonuses. It also has seven flags, each marking a damage bonus for one numbered Pc, 00 through
 * 06.
 */
using UnityEngine;

[System.Serializable]
public class SpecialSkillPetBonusToPc
{
	public float timeBonusUseDoubleBullet;
	public float timeBonusUsePowerShot;
	public float timeBonusUseMagnet;
	public float timeBonusUseDoubleScore;
    public float percentDamageBonus;
    public float percentCriticalBonus;
    public float percentCollectGoldBonus;
    public float percentGoldBonus;
    public float percentScoreBonus;

    public bool hasBonusDamageToPc00;
    public bool hasBonusDamageToPc01;
    public bool hasBonusDamageToPc02;
    public bool hasBonusDamageToPc03;
    public bool hasBonusDamageToPc04;
    public bool hasBonusDamageToPc05;
    public bool hasBonusDamageToPc06;
}
