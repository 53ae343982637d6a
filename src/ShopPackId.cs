/// <summary>
/// Id of a shop pack; its number keys the pack's purchase count and is the id of a sale.
/// </summary>
public enum ShopPackId
{
    MINI_COIN_1 = 0,
    MINI_GEAR_1 = 1,
    MINI_COIN_2 = 2,
    MINI_GEM_1 = 3,
    MINI_GEM_2 = 4,
    MINI_GEM_3 = 5,
    MIDDLE_GEAR_1 = 6,
    MIDDLE_GEAR_2 = 7,
    BIG_REFILL_ENERGY = 8,
    BIG_MAX_FUEL = 9,
    BIG_GOLDEN = 10,
    BIG_X2_COIN = 11,
    SPECIAL_UNLIMITED_ENERGY = 12,
    SPECIAL_CREW_COLLECTOR = 13
}
