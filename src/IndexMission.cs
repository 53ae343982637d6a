/// <summary>
/// Mission item slots; their implicit values run from zero to three.
/// </summary>
public enum IndexMission
{
    ITEM_0,
    ITEM_1,
    ITEM_2,
    ITEM_3
}
