/*
 * Fires the ship's advance gun in one burst. SetBullet takes the bullet type and speed from the
 * ship's advance-gun setting, and ShotCoroutine guards and runs the positioning and spawning at
 * once. Homing bullets are each aimed at a random enemy.
 */
using UnityEngine;

public class SideGunAdvanceWave : MainGunBulletWave
{
    public override void SetBullet()
    {
        // The advance gun id is mapped through CONVERT_GUN_ADVANCE_TO_BULLET to the id the pool
        // spawns.
        idWeapon = DataConfig.CONVERT_GUN_ADVANCE_TO_BULLET[ship.infoParameterShip.idGunAdvance];
        m_bulletSpeed = ship.infoParameterShip.speedAdvanceBullet;
    }

    public override void ShotCoroutine()
    {
        // Does nothing when there are no bullets, when the speed is not positive, or while a shot
        // is already marked as running.
        if (m_bulletNum <= 0 || m_bulletSpeed <= 0 || m_shooting) return;

        m_shooting = true;
        SetUpPositionBullet();
        SetUpBullet();
        FinishedShot();
    }

    public override void SetUpBullet()
    {
        for (int i = 0; i < m_bulletNum; i++)
        {
            UbhBullet r_bullet = Singleton<ObjectPoolManager>.Instance.SpawnBullet((int)idWeapon);

            // If the pool returns no bullet, the rest of the burst is skipped.
            if (r_bullet == null) break;

            r_bullet.gameObject.SetActive(true);
            r_bullet.transform.rotation = this.transform.rotation;
            r_bullet.transform.position = listPos[i].position;

            if(ship.infoParameterShip.idGunAdvance == IndexGunSet.HOMING)
            {
                Transform randomEnemy = ScenePlayController.instance.GetRandomEnemy();
                // Only homing shots pass a target and the extra arguments to ShotBullet; other
                // guns fire straight at m_angle.
                ShotBullet(r_bullet, m_bulletSpeed, m_angle, true, randomEnemy, 210);
            }
            else
            {
                ShotBullet(r_bullet, m_bulletSpeed, m_angle);
            }

            // Damage is set after ShotBullet, from the wave's current m_damage.
            r_bullet.damage = m_damage;
            FinishedShot();
        }
    }
}
