/*
 * Pairs a special skill type with a bonus amount; the parameterless constructor gives type none
 * with a bonus of zero.
 */
using UnityEngine;

[System.Serializable]
public class SpecialSkill
{
    [SerializeField] public SpecialSkillType type;
    [SerializeField] public float bonus;

    public SpecialSkill ()
    {
        type = SpecialSkillType.none;
        bonus = 0;
    }

    public SpecialSkill (SpecialSkillType type,float bonus)
    {
        this.type = type;
        this.bonus = bonus;
    }
}
