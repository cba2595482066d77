/*
 * Serializable holder of five float bonus values, editable in the Unity Inspector.
 */
using UnityEngine;

[System.Serializable]
public class PetBonusToPc
{
    public float criticalChanceBonus;
    public float powerUpDurationTimeBonus;
    public float damageBonus;
    public float goldBonus;
    public float powerUpRateBonus;
}
