/// <summary>
/// In-game item ids: NONE is -1, then BASE_ITEM at 0 through GEM at 11.
/// </summary>
public enum IdItemInGame
{
    NONE=-1,
    BASE_ITEM,
    POWER_UP,
    DRONE,
    DOUBLE_COIN,
    MAGNET,
    BOOSTER_NITRO,
    XP,
    HP,
    MONEY,
    MORE_MONEY,
    FEVER,
    GEM,
}
