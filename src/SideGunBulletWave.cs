/*
 * Fires a side gun wave for the left or right side. SetBullet takes the bullet id, damage and
 * speed from the ship and mirrors the angle by side. SetUpBullet spawns and launches each bullet,
 * and with the AOE advance gun it also spreads them out. It then restarts the muzzle effect.
 */
using UnityEngine;

public class SideGunBulletWave : MainGunBulletWave
{
    public TypeSideGun typeSideGun;
    /// <summary>
    /// Spacing passed to CalculateAngle to fan the bullets when the AOE advance gun is equipped.
    /// </summary>
    private readonly float DISTANCE_TWO_ANGLE = 8f;//fix cứng theo style mới

    public override void SetBullet()
    {
        idWeapon = ship.infoParameterShip.GetBulletId(1);

        m_damage = ship.infoParameterShip.damageSideGun;
        m_bulletSpeed = ship.infoParameterShip.speedBullet;

        if (typeSideGun == TypeSideGun.LEFT)
        {
            // Left uses the ship's side-gun angle and right uses its negative, so the two sides
            // are mirror images.
            m_angle = ship.infoParameterShip.angleSideGun;
        }
        else
        {
            m_angle = -ship.infoParameterShip.angleSideGun;
        }
    }

    public override void SetUpBullet()
    {
        for (int i = 0; i < m_bulletNum; i++)
        {
            UbhBullet r_bullet = Singleton<ObjectPoolManager>.Instance.SpawnBullet((int)idWeapon);
            if (r_bullet == null) break;

            r_bullet.gameObject.SetActive(true);
            r_bullet.transform.rotation = this.transform.rotation;
            v3_Position = listPos[i].position;
            r_bullet.transform.position = v3_Position;
            if(ship.infoParameterShip.idGunAdvance == IndexGunSet.AOE)
            {
                // With AOE, every bullet starts from the x of listPosShot[6] but keeps the y of
                // its own listPos entry.
                v3_Position.x = listPosShot[6].position.x;
                r_bullet.transform.position = v3_Position;
                ShotBullet(r_bullet, m_bulletSpeed, m_angle + CalculateAngle(i, DISTANCE_TWO_ANGLE));//cộng góc
            }
            else
            {
                ShotBullet(r_bullet, m_bulletSpeed, m_angle);
            }

            r_bullet.damage = m_damage;
            FinishedShot();
        }
        // Turning the effect off and then on restarts it for each wave that has bullets; with no
        // bullets it stays off.
        effectGuns[0].SetActive(false);
        if (m_bulletNum > 0) effectGuns[0].SetActive(true);
    }
}
