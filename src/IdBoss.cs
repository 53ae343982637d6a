/// <summary>
/// NONE is -1; MINI_BOSS_1 is 100, BOSS_TUT is 106 and BOSS_9 is 110.
/// </summary>
public enum IdBoss
{
    NONE =-1,
    MINI_BOSS_1 = 100,
    BOSS_1,
    BOSS_2,
    BOSS_3,
    BOSS_4,
    BOSS_5,
    BOSS_TUT,
    BOSS_6,
    BOSS_7,
    BOSS_8,
    BOSS_9,
}
