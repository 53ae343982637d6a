/// <summary>
/// Three bonus level ids, FEVER1 to FEVER3, numbered 0 to 2.
/// </summary>
public enum IdBonusLevel
{
    FEVER1,FEVER2,FEVER3
}
