/// <summary>
/// Two goods kinds numbered 0 and 1 in declaration order.
/// </summary>
public enum GoodType
{
    SIMPLE_DATA,
    UNLOCK_DRONE_RANK
}
