/*
 * Chooses which rewarded ad to offer, and resets every reward's counter once a configured number
 * of hours has passed, keeping the last reset time in PlayerPrefs. Init runs the reset check, and
 * AdsCanShow then picks a type from the reward list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VideoRewardController : MonoBehaviour {
    const string LAST_TIME_RESET_VIDEO_REWARD = "LAST_TIME_RESET_VIDEO_REWARD";

    internal static DateTime LastTimeResetVideoReward {
        get {
            // Stored as DateTime.ToBinary text. With no key yet it reports a time exactly one
            // reset period ago, so the first ResetCounter call treats the period as over.
            if (PlayerPrefs.HasKey(LAST_TIME_RESET_VIDEO_REWARD)) {
                return DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(LAST_TIME_RESET_VIDEO_REWARD)));
            } else
                return UnbiasedTime.Instance.Now.AddHours(-DataConfig.HOUR_TO_RESET_SESSION_VIDEO_REWARD);
        }
        set {
            PlayerPrefs.SetString(LAST_TIME_RESET_VIDEO_REWARD, value.ToBinary().ToString());
            PlayerPrefs.Save();
        }
    }

    public void Init() {
        ResetCounter();
    }

    public AdsType AdsCanShow() {
        // The offer4 bonus wins over every other choice and needs no result.
        if (CanBonusOffer4()) {
            return AdsType.offer4;
        }

        if (!ResultCollection.Instance.isHasResult)
            return AdsType.none;

        List<DataVideoReward> listDataVideoReward = DataController.instance.dataInput.listDataReward;
        DataVideoReward dataVdReturn = null;
        // Starts at index 1, so the first list entry is never picked. The highest PercentLike
        // wins, a tie goes to the lower priority value, and among full ties the earlier entry
        // stays.
        for (int i = 1; i < listDataVideoReward.Count; i++) {
            if (listDataVideoReward[i].CanShow()) {
                if (dataVdReturn == null ||
                    dataVdReturn.PercentLike() < listDataVideoReward[i].PercentLike() ||
                    (dataVdReturn.PercentLike() == listDataVideoReward[i].PercentLike() && listDataVideoReward[i].priority < dataVdReturn.priority)) {
                    dataVdReturn = listDataVideoReward[i];
                }
            }
        }

        if (dataVdReturn == null)
            return AdsType.none;
        else
            return dataVdReturn.adType;
    }

    public bool CanBonusOffer4()
    {
        // True once more than HOUR_TO_BONUS_OFFER_4 hours have passed since DayNearestOutGame.
        return PlayerPrefManager.DayNearestOutGame.AddHours(DataConfig.HOUR_TO_BONUS_OFFER_4).Ticks -  UnbiasedTime.Instance.Now.Ticks < 0;
    }

    public void ResetCounter() {
        bool resetNow = LastTimeResetVideoReward.AddHours(DataConfig.HOUR_TO_RESET_SESSION_VIDEO_REWARD).Ticks - UnbiasedTime.Instance.Now.Ticks <= 0;
        if (resetNow) {
            List<DataVideoReward> listDataVideoReward = DataController.instance.dataInput.listDataReward;
            for (int i = 0; i < listDataVideoReward.Count; i++) {
                listDataVideoReward[i].ResetCounter();
                // Written on each pass of the loop, so an empty list leaves the stored time
                // unchanged.
                LastTimeResetVideoReward = UnbiasedTime.Instance.Now;
            }
        }
    }
}
