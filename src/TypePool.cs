/// <summary>
/// Object pool keys of enemy effects (IdObjIngame values).
/// </summary>
public static class TypePool
{
    public const int PS_ENEMY_EXPLODE = (int)IdObjIngame.EXPLODE;
    public const int PS_FREEZE_SHIP = (int)IdObjIngame.FX_DRONE_FREEZE_ENEMY;
}
