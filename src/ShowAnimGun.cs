/// <summary>
/// Which gun animation to show: none, the main gun or the side gun.
/// </summary>
public enum ShowAnimGun
{
    NONE,
    MAIN_GUN,
    SIDE_GUN
}
