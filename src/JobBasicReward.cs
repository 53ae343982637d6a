/*
 * One job reward whose type and amount are adjusted at read time from the player's profile.
 */
using UnityEngine;
using System;

[Serializable]
public struct JobBasicReward
{
	public TypeGift typeReward;
    public int quantity;
    public float[] factorFollowLevel;

    /// <summary>
    /// FUEL is paid as DIAMOND while the player has unlimited energy.
    /// </summary>
    public TypeGift TypeReward {
        get {
            if (DataController.instance.UserProfile.dataPlayer.isUnlimitedEnergy &&
                typeReward == TypeGift.FUEL) { 
                return TypeGift.DIAMOND;
            }else
                return typeReward;
        }
    }

    /// <summary>
    /// An empty factor table returns quantity unchanged, and level 0 gives 1. Otherwise the factor
    /// at level−1, or the last factor beyond the table, is rounded to one decimal and the product
    /// truncated: quantity 10 with factor 1.26 gives 13.
    /// </summary>
    public int Quantity {
        get {
            if (factorFollowLevel.Length == 0) {
                return quantity;
            }
            var level = DataController.instance.UserProfile.dataPlayer.level;
            if (level == 0)
                return 1;
            if (level >= factorFollowLevel.Length) {
                return (int)(quantity * Math.Round(factorFollowLevel[factorFollowLevel.Length - 1], 1));
            } else
                return (int)(quantity * Math.Round(factorFollowLevel[level - 1], 1));
        }
    }
        
}
