/// <summary>
/// Consumable store package indexes: none is -1, gempack07 sits after gearpack01, and gearpack04
/// ends at 10.
/// </summary>
public enum InAppPackageConsumableIndex
{
    none = -1,
    gempack01 = 0,
    gempack02,
    gempack03,
    gempack04,
    gempack05,
    gempack06,
    gearpack01,
    gempack07,
    gearpack02,
    gearpack03,
    gearpack04
}
