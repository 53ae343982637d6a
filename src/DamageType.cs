/// <summary>
/// Three damage modes numbered 0 to 2 in declaration order.
/// </summary>
public enum DamageType
{
    MAXIMUM,
    DEPENDENCE,
    NORMAL
}
