/*
 * InitOverride copies the burst settings and the boss into the shot. The ShootHandle coroutine
 * then starts the boss animation once and fires one bullet per step, waiting fireRate between
 * steps.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Boss machine-gun skill: a burst of numberBullet bullets, fireRate apart, each aimed at the ship
/// from this slot with a random spread of angleRandom degrees.
/// </summary>
public class DFAWaveMachineGun : AbsHBaseUbh
{
    private InfoDFAWaveMachineGun infoUbh;
    private int indexPosGun;

    public void InitOverride(InfoDFAWaveMachineGun info, int indexPosGun, AbsBossHController boss)
    {
        infoUbh = info;
        this.indexPosGun = indexPosGun;
        this.boss = boss;
        idWeapon = IdWeapon.BULLET_MACHINE_GUN_DFA;
        m_bulletNum = info.numberBullet;
        m_bulletSpeed = info.speedBullet;
    }

    protected override IEnumerator ShootHandle()
    {
        boss.MachineGunDFA_Animation(infoUbh.fireRate, indexPosGun);
        // The ship's transform is fetched once, but its position is read again on every step, so
        // each bullet aims at where the ship is at that moment.
        Transform transShip = boss.sceneController.shipController.mtrans;
        for (int i = 0; i < m_bulletNum; i++)
        {
            UbhBullet bullet = boss.sceneController.poolManager.SpawnBullet((int)idWeapon);
            if (bullet == null)
            {
                // An empty pool ends the burst at once; bullets already fired keep flying.
                yield break;
            }

            bullet.damage = infoUbh.damage;
            bullet.transform.position = transform.position;
            bullet.gameObject.SetActive(true);
            Vector3 direction = transShip.position - transform.position;
            // Atan2(-x, y) measures from straight up with counter-clockwise positive: a ship
            // straight below gives 180 and one to the right gives -90, and the random spread is
            // added to that.
            m_angle = Mathf.Atan2(-direction.x, direction.y) * Mathf.Rad2Deg + Random.Range(-infoUbh.angleRandom, infoUbh.angleRandom);
            ShotBullet(bullet, m_bulletSpeed, m_angle);
            FinishedShot();
            AudioAssistant.Shot("enemy_shot");
            yield return Yielders.Get(infoUbh.fireRate);
        }
    }
}
