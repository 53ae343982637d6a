/// <summary>
/// Nine named indexes numbered 0 to 8 in declaration order.
/// </summary>
public enum Avatar_Index_Mini
{
    FEW_GEM,
    HANDFUL_GEM,
    BOX_GEM,
    BUCKET_GEM,
    SAFE_GEM,
    POND_GEM,
    PILE_CASH,
    BUCKET_GOLD,
    SAFE_CASH
}
