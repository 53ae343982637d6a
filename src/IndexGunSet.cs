/// <summary>
/// Gun set kinds with fixed values from zero to three.
/// </summary>
public enum IndexGunSet
{
    RAPID = 0,
    PIERCING = 1,
    AOE = 2,
    HOMING = 3
}
