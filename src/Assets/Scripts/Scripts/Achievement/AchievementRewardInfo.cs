/*
 * Pairs a reward kind with an amount. ReceiveReward in AchievementDetailInfo adds the amount to
 * the matching player balance, and it handles only gold, diamond and ap.
 */
using UnityEngine;
using System;

[Serializable]
public class AchievementRewardInfo
{
    public enum AchivementRewardType
    {
        gold,
        diamond,
        ap,
        pet,    //Chưa Sử dụng
        item,   //Chưa Sử dụng
    }

    public AchivementRewardType type;
    public int value;

    public AchievementRewardInfo()
    {
        
    }

    public AchievementRewardInfo(AchivementRewardType _type,int _value)
    {
        type = _type;
        value = _value;
    }
}
