/*
 * Boss weapon whose Shoot fires only the rocket wave; the normal bullet waves fire through
 * ShootBulletNormal instead.
 */
using UnityEngine;

public class HeliosWeaponController : BossWeaponController
{
    public UbhBaseShot waveRocket;

    public override void InitBullet(Object character)
    {
        base.InitBullet(character);
        // The rocket wave is optional when the weapon is set up, and when present it always gets
        // index 0.
        if (waveRocket != null)
        {
            waveRocket.Init(character, 0);
            waveRocket.index = 0;
        }
    }

    public override void Shoot()
    {
        ShootRocket();
    }

    public virtual void ShootRocket()
    {
        waveRocket.Shoot();
    }

    public virtual void ShootBulletNormal()
    {
        for (int i = 0; i < listWave.Count; i++)
        {
            listWave[i].Shoot();
        }
    }
}
