/// <summary>
/// Two bullet ids: NORMAL00 is 0 and NORMAL01 is 1.
/// </summary>
public enum IdBullet
{
    NORMAL00,
    NORMAL01,
}
