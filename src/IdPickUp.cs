/// <summary>
/// Pick-up ids from REP_BOOST at 100 through FEVER_2 at 106.
/// </summary>
public enum IdPickUp
{
    REP_BOOST = 100,
    NITRO,
    FEVER_1,
    MAGNETIC_FIELD,
    HEALTH_PACK,
    DAMAGE,
    FEVER_2
}
