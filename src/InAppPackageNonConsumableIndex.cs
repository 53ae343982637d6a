/// <summary>
/// Non-consumable store package indexes numbered 0 to 13, with no none member.
/// </summary>
public enum InAppPackageNonConsumableIndex
{
    unlimited_fuel01 = 0,
    unlimited_fuel02,
    unlimited_fuel03,
    unlimited_fuel04,
    piggyupgrade01,
    piggyupgrade02,
    xmas2018,
    car8,
    car8_Bonus,
    crewPack1,
    gunpack01,
    gunpack02,
    gunpack03,
    x2_coin
}
