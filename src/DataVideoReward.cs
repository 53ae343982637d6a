/*
 * Describes one rewarded-video offer: a localized title and description, ad type, priority,
 * rewards and per-level reward multipliers. Its show, close and finish counters live in
 * PlayerPrefs under keys built from adType, so every asset with the same adType shares them.
 * GetFactorReward picks a multiplier by gift type and level, and PercentLike turns the counters
 * into a finish ratio. CanShow is a virtual hook that returns false in this class.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

[Serializable]
public class DataVideoReward : ScriptableObject
{
    /// <summary>
    /// The {0} is filled with adType, which string.Format writes as the enum's name, giving one key
    /// per ad type.
    /// </summary>
    public static string KEY_ADS_COUNT_SHOW = "ADS_COUNT_SHOW_{0}";
    public static string KEY_ADS_COUNT_CLOSE = "ADS_COUNT_CLOSE_{0}";
    public static string KEY_ADS_COUNT_FINISH = "ADS_COUNT_FINISH_{0}";

    public KeyLocalizationConfig keyLocalizationTit;
    public KeyLocalizationConfig keyLocalizationDes;

    public string adsTitle
    {
        get { return Localization.Get(keyLocalizationTit.ToString()); }
        private set { }
    }

    public string adDescription
    {
        get { return Localization.Get(keyLocalizationDes.ToString()); }
        private set { }
    }


    /// <summary>
    /// Each read and write goes to PlayerPrefs at once; nothing is cached in the asset.
    /// </summary>
    public int CountShowPopUp
    {
        get => PlayerPrefs.GetInt(string.Format(KEY_ADS_COUNT_SHOW, adType), 0);
        set => PlayerPrefs.SetInt(string.Format(KEY_ADS_COUNT_SHOW, adType), value);
    }

    public int CountClosePopUp
    {
        get => PlayerPrefs.GetInt(string.Format(KEY_ADS_COUNT_CLOSE, adType), 0);
        set => PlayerPrefs.SetInt(string.Format(KEY_ADS_COUNT_CLOSE, adType), value);
    }

    public int CountFinishPopUp
    {
        get => PlayerPrefs.GetInt(string.Format(KEY_ADS_COUNT_FINISH, adType), 0);
        set => PlayerPrefs.SetInt(string.Format(KEY_ADS_COUNT_FINISH, adType), value);
    }

    public AdsType adType;
    public int priority;
    public RewardtDictionary reward;
    public float[] coinRewardMultiple;
    public float[] diamondRewardMultiple;
    public float[] fuelRewardMultiple;
    public float[] expRewardMultiple;
    public float[] gold_cashRewardMultiple;

    /// <summary>
    /// The chosen array is indexed by levelExp, clamped to its last entry: with 3 coin multipliers,
    /// levels 2, 3 and 9 all return coinRewardMultiple[2]. levelExp must not be negative, and each
    /// array needs at least one entry.
    /// </summary>
    public float GetFactorReward(TypeGift typeGift, int levelExp)
    {
        switch (typeGift)
        {
            case TypeGift.COIN:
            {
                if (levelExp >= coinRewardMultiple.Length)
                {
                    return coinRewardMultiple[coinRewardMultiple.Length - 1];
                }

                return coinRewardMultiple[levelExp];
            }
            case TypeGift.DIAMOND:
            {
                if (levelExp >= diamondRewardMultiple.Length)
                {
                    return diamondRewardMultiple[diamondRewardMultiple.Length - 1];
                }

                return diamondRewardMultiple[levelExp];
            }
            case TypeGift.FUEL:
            {
                if (levelExp >= fuelRewardMultiple.Length)
                {
                    return fuelRewardMultiple[fuelRewardMultiple.Length - 1];
                }

                return fuelRewardMultiple[levelExp];
            }
            case TypeGift.EXP:
            {
                if (levelExp >= expRewardMultiple.Length)
                {
                    return expRewardMultiple[expRewardMultiple.Length - 1];
                }

                return expRewardMultiple[levelExp];
            }
            case TypeGift.GOLD_CASH:
            {
                if (levelExp >= gold_cashRewardMultiple.Length)
                {
                    return gold_cashRewardMultiple[gold_cashRewardMultiple.Length - 1];
                }

                return gold_cashRewardMultiple[levelExp];
            }
            // A gift type with no multiplier array gets a neutral factor of 1.
            default:
            {
                return 1f;
            }
        }
    }

    public virtual bool CanShow()
    {
        return false;
    }

    /// <summary>
    /// Below 5 shows this returns 1. After that it returns finishes over shows: 4 finishes in 10
    /// shows gives 0.4.
    /// </summary>
    public float PercentLike()
    {
        if (CountShowPopUp < 5)
        {
            return 1f;
        }

        return (float)CountFinishPopUp / CountShowPopUp;
    }

    /// <summary>
    /// Zeroes all three saved counters for this adType, which also resets them for any other asset
    /// sharing that ad type.
    /// </summary>
    public void ResetCounter()
    {
        CountShowPopUp = 0;
        CountFinishPopUp = 0;
        CountClosePopUp = 0;
    }
}
