/// <summary>
/// Kinds of ad placement, with none = -1 meaning no placement.
/// </summary>
public enum AdsType
{
    none = -1,
    offer1,
    offer2,
    offer3,
    energy,
    play_continue,
    watch_ads_daily,
    Daily_Video,
    watch_box,
    offer4,
}
