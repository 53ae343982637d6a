/// <summary>
/// Kinds of bonus that a level-up can unlock; NONE means no bonus.
/// </summary>
public enum LevelUpRewardType
{
    NONE,
    VEHICLE,
    DRONE,
    PICK_UP,
    GUN_SET,
    AVATAR
}
