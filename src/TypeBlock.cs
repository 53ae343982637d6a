/// <summary>
/// Three block difficulties, valued 0 to 2 in declared order.
/// </summary>
public enum TypeBlock
{
    EASY,
    MEDIUM,
    HARD
}
