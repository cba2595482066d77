/*
 * Keeps session data in a hidden object that survives scene loads: the login response, the
 * achievements completed during the run and the weekly leaderboard end date. It also applies new
 * progress values to achievements.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NOVAStrikers;

public class TempDataManager : MonoBehaviour
{
    static TempDataManager instance;

    public static TempDataManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("TempDataManager");
                obj.hideFlags |= HideFlags.HideInHierarchy;
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<TempDataManager>();
            }
            return instance;
        }
    }

    public WSLoginResponse loginResponse;
    public List<AchievementDetailInfo> listAchievementCompleteInGamePlay;
    public DateTime weeklyLeaderboardEndDate;

    // _value is the new running count; achievements that it completes are queued to be shown at the end of the run
    public void SetValueToAchivement(AchievementValueInfo.AchivementValueType _type, int _value)
    {
        foreach (AchievementDetailInfo achievement in PlayerSetting.Instance.achievementDetailInfo)
        {
            if (achievement.valueInfo.type != _type)
                continue;
            // Completion is compared before and after the write, so each achievement is queued
            // once, on the call that first completes it. Nothing is queued while the list is null.
            bool wasComplete = achievement.IsComplete();
            achievement.valueInfo.currentValue = _value;
            if (!wasComplete && achievement.IsComplete() && listAchievementCompleteInGamePlay != null)
                listAchievementCompleteInGamePlay.Add(achievement);
        }
    }
}
