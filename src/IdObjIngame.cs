/// <summary>
/// Pooled object ids numbered from 0. The int value goes to the pool manager's SpawnGameObj, as
/// X2ScoreItem does with TEXT_X2_SCORE (8), so inserting a member shifts every later value.
/// </summary>
public enum IdObjIngame
{
    EXPLODE,
    TEMPEST,
    FIRE_COLLIDER,
    WARNING_MISSILE,
    SCORE_ENEMY,
    FX_BOX_EXPLO_FEVER1,
    FX_BOX_EXPLO_FEVER2,
    TEXT_ADD_1_BULLET,
    TEXT_X2_SCORE,
    EXPLODE_BOSS,
    WARNING_ROCKET_BOSS,
    EXPLOSION_ROCKET_BOSS,
    EXPLODE_ACID,
    FX_TRAP_EXPLODE,
    FX_TRAP_EXPLODE_2,
    FX_HIT_NOT_DAMAGED,
    FX_DRONE_FREEZE,
    FX_DRONE_FREEZE_ENEMY,
    FX_VOLCANO,
    ROCK_1,
    ROCK_2,
    ROCK_3,
    ROCK_4,
    ROCK_5,
    ROCK_6,
}
