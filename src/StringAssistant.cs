/// <summary>
/// Object pool keys of vehicle effects (IdObjIngame values).
/// </summary>
public static class StringAssistant
{
    public const int VFX_ENEMY_DIE = (int)IdObjIngame.EXPLODE;
}
