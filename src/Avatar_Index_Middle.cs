/// <summary>
/// Two named indexes, 0 and 1, in declaration order.
/// </summary>
public enum Avatar_Index_Middle
{
    SAFE_OF_GEAR,
    BOX_OF_GEAR
}
