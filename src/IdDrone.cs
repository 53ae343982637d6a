/// <summary>
/// Drone ids: NONE is -1, DRONE_NORMAL is 50 and DRONE_SHIELD reaches 60.
/// </summary>
public enum IdDrone
{
    NONE = -1,
    DRONE_NORMAL = 50,
    DRONE_REPAIR,
    DRONE_HOMING,
    DRONE_PLASMA,
    DRONE_LAZER,
    DRONE_FREEZE,
    DRONE_NITRO,
    DRONE_REP,
    DRONE_MISSILE,
    DRONE_SAW,
    DRONE_SHIELD,
}
