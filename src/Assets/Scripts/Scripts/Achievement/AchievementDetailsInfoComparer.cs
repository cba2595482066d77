/*
 * Orders achievements for the list screen. Unclaimed entries with full progress come first, then
 * unclaimed unfinished ones by ascending numeric id, then claimed ones, and nulls go last. For
 * example, ids "3" (complete), "1" (in progress), "5" (in progress) and "2" (claimed) sort as 3,
 * 1, 5, 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class AchievementDetailsInfoComparer : IComparer<AchievementDetailInfo>
{
    public int Compare(AchievementDetailInfo x, AchievementDetailInfo y)
    {
        if (x == null)
        {
            if (y == null)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
        else
        {
            if (y == null)
            {
                return -1;
            }
            else
            {
                // Claimed entries compare equal to one another, and List.Sort is not stable, so
                // their relative order among themselves is not preserved.
                if (x.isReceived)
                {
                    if (y.isReceived)
                        return 0;
                    else
                        return 1;
                }
                else
                {
                    if (y.isReceived)
                        return -1;
                    else
                    {
                        // Progress is clamped to 0..1, so it equals exactly 1 whenever the current
                        // value is at or above the target.
                        if (x.valueInfo.GetProgess() == 1f)
                        {
                            if (y.valueInfo.GetProgess() == 1f)
                            {
                                return 0;
                            }
                            else
                            {
                                return -1;
                            }
                        }
                        else
                        {
                            if (y.valueInfo.GetProgess() == 1f)
                            {
                                return 1;
                            }
                            else
                            {
                                // Ids are parsed only in this branch. A non-numeric id makes
                                // Convert.ToInt32 throw FormatException, and a null id converts to
                                // 0.
                                int i1 = Convert.ToInt32 (x.id);
                                int i2 = Convert.ToInt32 (y.id);
                                if (i1 < i2)
                                {
                                    return -1;
                                }
                                else if (i1 > i2)
                                {
                                    return 1;
                                }
                                else
                                {
                                    return 0;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
