/// <summary>
/// Mission type ids; USE_ENEMY reuses the COLLIDE_ENEMIES job value.
/// </summary>
public static class TypeMission
{
    public const int USE_ENEMY = (int)IdJobBase.COLLIDE_ENEMIES;
}
