/*
 * Asset listing the rewards granted by the watch box chest. Each entry swaps fuel for diamonds
 * when the player has unlimited energy, and rolls its quantity with an optional per-level factor.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "DataWatchBox.asset", menuName = "DataShop/DataWatchBox")]
public class WatchBoxData : ScriptableObject
{
    public WatchBoxReward[] listReward;
}

[Serializable]
public struct WatchBoxReward
{
    public TypeGift typeReward;
    public int quantityMin;
    public int quantityMax;
    public float[] factorFollowLevel;

    public TypeGift TypeReward
    {
        get
        {
            if (DataController.instance.UserProfile.dataPlayer.isUnlimitedEnergy && typeReward == TypeGift.FUEL)
            {
                return TypeGift.DIAMOND;
            }

            return typeReward;
        }
    }

    /// <summary>
    /// Rolled again on every read, from quantityMin to quantityMax inclusive.
    /// </summary>
    public int Quantity
    {
        get
        {
            if (factorFollowLevel.Length == 0)
            {
                return UnityEngine.Random.Range(quantityMin, quantityMax + 1);
            }
            else
            {
                int level = DataController.instance.UserProfile.dataPlayer.level;
                // Factors are indexed by level minus one, so level 1 uses the first factor. At or
                // above the array length the last factor applies, and level must be at least 1
                // here.
                if (level >= factorFollowLevel.Length)
                {
                    // The factor is rounded to one decimal and the product truncated: a roll of 15
                    // with factor 1.26 gives 15 times 1.3, so 19.
                    return (int) (UnityEngine.Random.Range(quantityMin, quantityMax + 1) * Math.Round(factorFollowLevel[factorFollowLevel.Length - 1], 1));
                }
                else
                {
                    return (int) (UnityEngine.Random.Range(quantityMin, quantityMax + 1) * Math.Round(factorFollowLevel[level - 1], 1));
                }
            }
        }
    }
}
