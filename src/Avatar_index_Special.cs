/// <summary>
/// Two named indexes, 0 and 1, in declaration order.
/// </summary>
public enum Avatar_index_Special
{
    UNLIMITED_ENERGY,
    CREW_COLLECTOR,
}
