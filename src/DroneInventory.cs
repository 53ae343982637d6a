/// <summary>
/// Drone inventory entry with five levels per rank. For example, level 12 gives rank 2, level 2
/// within that rank.
/// </summary>
public class DroneInventory : AbsItemInventory
{
	public int level;

	public int rankMax;

	public int GetCurrentRank => level / 5;

	public int GetCurrentLevelAtRank => level % 5;
}
