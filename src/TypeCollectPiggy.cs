/// <summary>
/// Four collectable kinds, valued 0 to 3 in declared order.
/// </summary>
public enum TypeCollectPiggy
{
    Coin,
    Diamod,
    Fuel,
    GoldCash
}
