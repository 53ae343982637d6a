/// <summary>
/// Plain value struct grouping bullet count, damage and fire rate.
/// </summary>
public struct DataDroneBoss
{
    public int numberBullet;
    public float damage;
    public float firerate;
}
