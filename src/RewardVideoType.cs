/// <summary>
/// Why a rewarded video is watched; FREE_DIAMOND is 0 and the rest follow in order.
/// </summary>
public enum RewardVideoType
{
    FREE_DIAMOND = 0,
    Continue,
    Reward,
    Daily
}
