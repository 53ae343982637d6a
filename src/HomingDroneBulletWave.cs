/*
 * Drone shot that fires homing bullets from fixed attack points. Init takes the drone and its list
 * of attack points, and UpdateLevelBullet sets how many bullets are fired. Each Shoot runs a
 * coroutine that picks the firing points for that count and spawns pooled bullets aimed at the
 * nearest enemy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class HomingDroneBulletWave : UbhBaseShot
{
    [FormerlySerializedAs("_Angle"), UnityEngine.Range(0, 360)]
    private HomingDroneController ship;

    public List<Transform> listPosShot;
    private Transform[] listPos = new Transform[7];

    public override void Shoot()
    {
        if (!isInit)
            return;
        StartCoroutine(ShotCoroutine());
    }

    public override void Init(Object character, int index)
    {
        // The character must be a HomingDroneController; the attack points are read before
        // base.Init runs.
        ship = (HomingDroneController) character;
        listPosShot = ship.publicInfor.listTransPointAttack;
        base.Init(character, index);
    }

    public void UpdateLevelBullet(int level)
    {
        m_bulletNum = level;
    }

    private System.Collections.IEnumerator ShotCoroutine()
    {
        // Nothing is fired when the bullet count or speed is not positive, or while an earlier
        // shot is still marked as shooting.
        if (m_bulletNum <= 0 || m_bulletSpeed <= 0f)
        {
            yield break;
        }

        if (m_shooting)
        {
            yield break;
        }

        m_shooting = true;
        // The bullet count picks points from listPosShot: 1 uses point 4, 2 uses points 0 and 1, 3
        // uses points 4 to 6, and 4 uses points 0 to 3.
        switch (m_bulletNum)
        {
            case 1:
                listPos[0] = listPosShot[4];
                break;
            case 2:
                listPos[0] = listPosShot[0];
                listPos[1] = listPosShot[1];
                break;
            case 3:
                listPos[0] = listPosShot[4];
                listPos[1] = listPosShot[5];
                listPos[2] = listPosShot[6];
                break;
            case 4:
                listPos[0] = listPosShot[0];
                listPos[1] = listPosShot[1];
                listPos[2] = listPosShot[2];
                listPos[3] = listPosShot[3];
                break;
        }

        for (int i = 0; i < m_bulletNum; i++)
        {
            UbhBullet bullet = ScenePlayController.instance.poolManager.SpawnBullet((int) idWeapon);
            if (bullet == null)
                break;

            bullet.damage = ship.inforParameterDrone.damage;
            bullet.gameObject.SetActive(true);
            bullet.transform.rotation = transform.rotation;
            bullet.transform.position = listPos[i].position;
            // Each bullet gets its own random angle between -10 and 10.
            m_angle = Random.Range(-10, 10f);
            ShotBullet(bullet, m_bulletSpeed, m_angle, true, ScenePlayController.instance.GetNearestEnemy(transform), 210,
                true, 20, 5);
            FinishedShot();
        }
        FinishedShot();
    }
}
