/// <summary>
/// Drone stats set by Init from shop data: the fire interval, the bullet speed, the lifetime for
/// the level, and the damage at index levelDrone - 1 of damageOverLevel. Level 1 therefore reads
/// entry 0, and the level must be at least 1.
/// </summary>
public class InforParameterDrone
{
    private BaseDroneController Controller;
    public float distTimeShoot = 0.2f;
    public float speedBullet = 8;
    public float damage = 1f;
    public int levelMainGun = 3;
    public float timeToDie = 10f;
    public void Init(BaseDroneController Controller, int levelDrone, ShopDataDrone dataDrone)
    {
        levelMainGun = levelDrone;
        distTimeShoot = dataDrone.fireRate;
        speedBullet = dataDrone.speedBullet;
        this.Controller = Controller;
        timeToDie = dataDrone.GetDuration(levelDrone);
        damage = dataDrone.damageOverLevel[levelDrone - 1];
    }
}
