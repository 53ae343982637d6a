/// <summary>
/// Enemy ids. NONE is 0 here, whereas several other id enums use -1. No member has 11, 12 or 35 to
/// 37; ENEMY_RIVAL_XP takes 28 implicitly, and ENEMY_LAZER follows ENEMY_ARMORED as 41.
/// </summary>
public enum IdEnemy
{
    NONE = 0,
    ENEMY_NORMAL,
    ENEMY_SHOOTER,
    ENEMY_EXPLODE,
    ENEMY_BANK,
    ENEMY_AMBULANCE,
    ENEMY_XP,
    ENEMY_TRAP1,
    ENEMY_TRAP2,
    ENEMY_MISSION,
    ENEMY_MISSION_MOVE,
    RIVAL = 13,
    BOX_FEVER_1 = 14,
    Obstacle01 = 15,
    Obstacle02 = 16,
    Obstacle03 = 17,
    Obstacle04 = 18,
    Obstacle05 = 19,
    Obstacle06 = 20,
    Obstacle07 = 21,
    Obstacle08 = 22,
    Obstacle09 = 23,
    Obstacle10 = 24,
    ENEMY_NORMAL_2 = 25,
    ENEMY_NORMAL_3 = 26,
    ENEMY_COLLECT_ITEM = 27,
    ENEMY_RIVAL_XP,
    ENEMY_TRAP1_1 = 29,
    ENEMY_TRAP1_2 = 30,
    ENEMY_NORMAL_4 = 31,
    ENEMY_NORMAL_5 = 32,
    ENEMY_NORMAL_6 = 33,
    BOX_FEVER_2 = 34,
    ENEMY_EXPLOSION_TUT = 38,
    ENEMY_TRAP2_1 = 39,
    ENEMY_ARMORED = 40,
    ENEMY_LAZER
}
