/*
 * Holds one achievement's serializable definition and state: display text, an icon resource path,
 * a point value, a progress tracker, a list of rewards and a flag that records whether the rewards
 * were claimed. IsComplete compares the tracker's raw current value with its target. ReceiveReward
 * pays each reward into the player's balances once. For gold and diamond it also logs an analytics
 * event and plays a sound. Afterwards it asks the home screen, if present, to redraw the money
 * display.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AchievementDetailInfo
{
    public enum AchievementDetailType
    {
        games,
        growth,
        other
    }

    public string id;
    public AchievementDetailType type;
    public string imageIconPath;
    public string name;
    public string description;
    public string rewardValue;
    public int point;
    public AchievementValueInfo valueInfo;
    public List<AchievementRewardInfo> listReward;
    public bool isReceived;

    #region Methods

    public AchievementDetailInfo()
    {
    }

    /// <summary>
    /// New entries always start unclaimed, and the reward list is stored by reference rather than
    /// copied.
    /// </summary>
    public AchievementDetailInfo(string _id,AchievementDetailType _type,string _iconPath,string _name,string _description,string _rewardValue,int _point,AchievementValueInfo _valueInfo,List<AchievementRewardInfo> _listReward)
    {
        id = _id;
        type = _type;
        imageIconPath = _iconPath;
        name = _name;
        description = _description;
        rewardValue = _rewardValue;
        point = _point;
        valueInfo = _valueInfo;
        listReward = _listReward;
        isReceived = false;
    }

    /// <summary>
    /// Uses the raw values, not the clamped progress, so a target of 10 with a current value of 12
    /// counts as complete.
    /// </summary>
    public bool IsComplete()
    {
        if (valueInfo.currentValue >= valueInfo.valueTarget)
            return true;

        return false;
    }

    public void ReceiveReward()
    {
        // The flag is set before any grant, so a second call, such as a repeated button press,
        // pays nothing.
        if (isReceived)
            return;
        
        isReceived = true;

        // An empty or missing reward list still leaves the entry marked as claimed.
        if (listReward == null || listReward.Count == 0)
            return;

        for (int i=0;i<listReward.Count;i++)
        {
            // The pet and item reward kinds have no case here, so they grant nothing.
            switch (listReward[i].type)
            {
                case AchievementRewardInfo.AchivementRewardType.ap:
                    PlayerSetting.Instance.AP += listReward[i].value;
                    break;
                case AchievementRewardInfo.AchivementRewardType.gold:
                    PlayerSetting.Instance.gold += listReward[i].value;
                    if (GoogleAnalyticsV3.getInstance() != null)
                    {
                        GoogleAnalyticsV3.getInstance().LogEvent("CashIn", "Achievement", "Mineral", listReward[i].value);
                    }
                    AudioManager.PlayGetGoldSound();
                    break;
                case AchievementRewardInfo.AchivementRewardType.diamond:
                    PlayerSetting.Instance.diamond += listReward[i].value;
                    if (GoogleAnalyticsV3.getInstance() != null)
                    {
                        GoogleAnalyticsV3.getInstance().LogEvent("CashIn", "Achievement", "Diamond", listReward[i].value);
                    }
                    AudioManager.PlayGetDiamondSound();
                    break;
            }
           
        }

        if (HomeScreenController.Instance != null) 
           HomeScreenController.Instance.UpdatePlayerMoney();
    }

    #endregion
}
