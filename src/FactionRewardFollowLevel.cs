/*
 * Serializable pair of a reward type and a float named faction.
 */
using System;

[Serializable]
public struct FactionRewardFollowLevel
{
    public TypeGift typeReward;
    public float faction;
}
