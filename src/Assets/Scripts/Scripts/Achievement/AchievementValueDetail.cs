/*
 * Serializable set of integer counters for gameplay events, such as kills, collected items,
 * logins, games played and uses of each power-up, grouped into nested regions. The class only
 * stores these numbers; it has no methods and no link to AchievementValueInfo targets.
 */
using UnityEngine;
using System;

[Serializable]
public class AchievementValueDetail
{
    #region Properties

    public int countMonsterKilled;
    public int countBossKilled;
    public int countTimeCantKillFirstBoss;
    public int countTreasureMonsterKilled;
    public int count20xKilling;

    #region Property

    public int countJewelCollected;
    public int countPowerUpCollected;
    public int countLoginGame;
    public int countPlayGame;

    #endregion

    #region Property

    public int countMeteorDestroyed;

    #endregion

    #region Property

    public int countKillWholeRow;

    #endregion

    #region Property

    public int countTimeUsePowerShot;
    public int countTimeUseSlow;
    public int countTimeUseHyperDash;
    public int countTimeUseMagnet;
    public int countTimeUseDualShot;
    public int countTimeUseDoubleScore;
    public int countTimeUseRandomEffect;
    public int countTimeUseSuperHyperDash;
    public int countTimeUseFinalDash;

    #endregion

    // Use for [bullet level] , [get 5 sss rating in a game]
    public int levelOfBullet;
    public int countTimeGet5SSSRatingInAGame;

    #endregion
}
