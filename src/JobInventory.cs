/// <summary>
/// An AbsItemInventory type for jobs that adds no members of its own.
/// </summary>
public class JobInventory : AbsItemInventory
{
}
