/// <summary>
/// Pool keys: object keys are IdObjIngame values, enemy keys IdEnemy values, weapon keys IdWeapon
/// values and item keys IdItemInGame values.
/// </summary>
public static class PoolGameObjectCf
{
    /// <summary>
    /// Keys come from four different enums, so two keys here can share a number; each key only has
    /// meaning within the pool of its own kind.
    /// </summary>
    public const int KEY_BONUS = (int)IdObjIngame.TEMPEST;

    public const int KEY_BUOY = (int)IdEnemy.Obstacle01;
    public const int KEY_ROCK = (int)IdEnemy.Obstacle02;
    public const int KEY_ROCK_2 = (int)IdEnemy.Obstacle03;
    public const int KEY_OIL_DRUM = (int)IdEnemy.Obstacle04;
    public const int KEY_OUTDOOR_GENERATOR = (int)IdEnemy.Obstacle05;
    public const int KEY_POLICE_CAR = (int)IdEnemy.Obstacle06;
    public const int KEY_MINI_TANK = (int)IdEnemy.Obstacle07;

    /// <summary>
    /// The two traps are pooled as enemies, while their explosion effects below are pooled as
    /// objects.
    /// </summary>
    public const int KEY_MINE = (int)IdEnemy.ENEMY_TRAP1;
    public const int KEY_ROCKET_DFA_ALERTATE = (int)IdEnemy.ENEMY_TRAP2;

    public const int KEY_EFFECT_MINE = (int)IdObjIngame.FX_TRAP_EXPLODE;
    public const int KEY_EFFECT_ROCKET_DFA_IN_ALERTATE = (int)IdObjIngame.FX_TRAP_EXPLODE_2;
    public const int KEY_FLASH = (int)IdObjIngame.SCORE_ENEMY;
    public const int KEY_EFFECT_ENEMY_COLLIDER_WITHOUT_DAMAGED = (int)IdObjIngame.FX_HIT_NOT_DAMAGED;

    /// <summary>
    /// Both rocket keys are weapon ids, not enemy ids, even though the second shares the DFA name
    /// with a trap effect.
    /// </summary>
    public const int KEY_ROCKET = (int)IdWeapon.HOMING_ROCKET_DRONE;
    public const int KEY_ROCKET_DFA = (int)IdWeapon.ROCKET_DFA;

    public const int KEY_CURE = (int)IdItemInGame.HP;
    public const int KEY_NITRO = (int)IdItemInGame.BOOSTER_NITRO;
}
