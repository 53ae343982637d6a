/// <summary>
/// Decoration ids: NONE is -1, then SEWER_LEFT is 0 up to BRIDGE at 8.
/// </summary>
public enum IdDecorate
{
    NONE = -1,
    SEWER_LEFT,
    SEWER_MID,
    SEWER_RIGHT,
    CROSS_ROAD,
    KEEP_DISTANCE,
    DECO_1,
    DECO_2,
    ZONE,
    BRIDGE
}
