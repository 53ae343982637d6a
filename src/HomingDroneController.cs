/*
 * Drone that fires on a timer: each Shoot call adds the frame time, and once the total exceeds
 * distTimeShoot it resets and fires every wave of its weapon.
 */
using UnityEngine;

public class HomingDroneController : BaseDroneController
{
    public override void InitConstant(int id, ObjectPoolManager pool)
    {
        base.InitConstant(id, pool);
        // The weapon binds each of its shots to this drone before the first Shoot.
        weaponController.InitBullet(this);
    }

    public override void UpdateFrame()
    {
        base.UpdateFrame();
    }

    private float tempTimeCount;

    public override void Shoot()
    {
        tempTimeCount += Time.deltaTime;
        // Strictly greater, and any leftover time past the interval is dropped on reset rather
        // than carried over.
        if (tempTimeCount > inforParameterDrone.distTimeShoot)
        {
            tempTimeCount = 0;
            weaponController.Shoot();
        }
    }
}
