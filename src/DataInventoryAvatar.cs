/// <summary>
/// Avatar inventory item that adds nothing to AbsItemInventory.
/// </summary>
public class DataInventoryAvatar : AbsItemInventory
{
}
