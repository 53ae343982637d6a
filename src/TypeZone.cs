/// <summary>
/// Three zones with explicit values 0 to 2.
/// </summary>
public enum TypeZone
{
    ZONE_1 = 0,
    ZONE_2 = 1,
    ZONE_3 = 2
}
