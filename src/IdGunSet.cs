/// <summary>
/// Gun set ids fixed at 1500 to 1503: RAPID, PIERCING, AOE and HOMING.
/// </summary>
public enum IdGunSet
{
    RAPID=1500,
    PIERCING=1501,
    AOE=1502,
    HOMING=1503
}
