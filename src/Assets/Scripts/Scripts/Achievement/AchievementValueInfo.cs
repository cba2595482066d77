/*
 * Tracks one achievement's progress as a current value against a target, tagged with the kind of
 * event being counted.
 */
using UnityEngine;
using System;

[Serializable]
public class AchievementValueInfo
{
    public enum AchivementValueType
    {
        killTreasureMonster,
        killWholeRow,
        get20xKilling,
        destroyMeteor,
        cantKillFirstBoss,
        collectJewels,
        collectPowerUp,
        timePlayGame,
        get5SSSRatingInAGame,
        levelOfBullet,
        usePowerShot,
        useSlow,
        useHyperDash,
        useMagnet,
        useDualShot,
        useDoubleScore,
        useRandomEffectItem,
        useSuperHyperDash,
        useFinalDash,
    }

    public AchivementValueType type;
    public float currentValue;
    public float valueTarget;

    #region Method

    public AchievementValueInfo()
    {
        
    }

    public AchievementValueInfo(AchievementValueInfo.AchivementValueType _type,float _valueTarget)
    {
        type = _type;
        currentValue = 0;
        valueTarget = _valueTarget;
      
    }

    /// <summary>
    /// Returns current over target, clamped to 0..1. For example, 3 of 4 gives 0.75, and 6 of 4
    /// gives 1.5, which is clamped to 1, the exact value the list and the comparer test for
    /// completion.
    /// </summary>
    public float GetProgess()
    {
        float value =  currentValue / valueTarget;

        value = Mathf.Clamp01(value);

        return value;
    }

    #endregion
}
