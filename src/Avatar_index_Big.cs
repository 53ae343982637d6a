/// <summary>
/// Five named indexes numbered 0 to 4 in declaration order.
/// </summary>
public enum Avatar_index_Big
{
    GOLDEN_PACK,
    REFILL_ENERGY,
    PLUS_1_MAXIMUM_FUEL,
    NEW_COMER_BOOSTER,
    X2_COIN
}
