/// <summary>
/// Five patterns valued 0 to 4; the boss controller resets to Pattern1 in Init.
/// </summary>
public enum TypePattern
{
    Pattern1 = 0,
    Pattern2,
    Pattern3,
    Pattern4,
    Pattern5
}
