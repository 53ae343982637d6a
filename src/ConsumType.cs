/// <summary>
/// Two purchase kinds: CONSUMABLE is 0 and NON_CONSUMABLE follows as 1.
/// </summary>
public enum ConsumType
{
    CONSUMABLE = 0,
    NON_CONSUMABLE
}
