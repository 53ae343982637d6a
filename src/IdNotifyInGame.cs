/// <summary>
/// In-game notice ids: NONE is 0 and JOB_AND_MISSION is 5.
/// </summary>
public enum IdNotifyInGame
{
    NONE,
    STATE_COMPLETED,
    FOE_APPEAR,
    BOSS_APPEAR,
    HOLD_TO_STATR,
    JOB_AND_MISSION
}
