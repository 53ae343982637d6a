using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily-login calendar. DayRewardedIndex is the last claimed day (-1 before the first claim)
/// and is kept in PlayerPrefs.
/// </summary>
[Serializable]
public class DataDailyLogin
{
    private const string KEY_DAY_REWARDED_INDEX = "KEY_DAY_REWARDED_INDEX";

    public List<DataDailyGift> lsDailyGift;

    public int DayRewardedIndex
    {
        get { return PlayerPrefs.GetInt(KEY_DAY_REWARDED_INDEX, -1); }
        set { PlayerPrefs.SetInt(KEY_DAY_REWARDED_INDEX, value); }
    }

    public DataDailyGift GetGiftInfo(int index)
    {
        return lsDailyGift[index];
    }

    public bool CanShowPopUp()
    {
        return DayRewardedIndex < lsDailyGift.Count - 1;
    }
}
