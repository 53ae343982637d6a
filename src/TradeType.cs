/// <summary>
/// Three ways to pay: gems, real money or a video ad.
/// </summary>
public enum TradeType
{
    GEM,
    REAL_MONEY,
    VIDEO_AD
}
