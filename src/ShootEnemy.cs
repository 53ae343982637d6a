/*
 * Runs an enemy that fires its bullet waves in volleys while it is inside a vertical band of the
 * camera view. Init prepares every wave and works out the band from the follow camera's
 * orthographic size. Each UpdateState runs the base update, aims the gun and then calls Shoot.
 * Shoot fires only inside the band, and the timer only advances there.
 */
using UnityEngine;

public class ShootEnemy : AbsEnemyController
{
    private float tempTimeCount;

    [SerializeField]
    protected BulletEnemyWave[] bulletEnemyWaves;
    private float yStartShoot;
    private float yEndShoot;

    public override void Init(ScenePlayController sceneController, Vector3 posStart)
    {
        base.Init(sceneController, posStart);

        for (int i = 0; i < bulletEnemyWaves.Length; i++)
        {
            bulletEnemyWaves[i].Init(this);
            // Set after the wave's own Init, so the enemy data's bullet speed replaces whatever
            // Init left in the wave.
            bulletEnemyWaves[i].m_bulletSpeed = dataEnemy.speedBullet;
        }

        // Starts at the 4-second threshold, so the first frame inside the band pushes it past 4
        // and fires at once.
        tempTimeCount = 4f;
        // With an orthographic size of 5, shooting is allowed for y between -2 and 4.
        yStartShoot = sceneController.cameraFollow.orthographicSize - 1f;
        yEndShoot = -sceneController.cameraFollow.orthographicSize + 3f;
    }

    public override void UpdateState()
    {
        base.UpdateState();
        HanderGunDirection();

        Shoot();
    }

    public override void Shoot()
    {
        if (!GetConditionShoot()) return;

        tempTimeCount += Time.deltaTime;
        // After a volley the timer restarts from 0, so volleys are just over 4 seconds apart while
        // the enemy stays in the band.
        if (tempTimeCount > 4f)
        {
            tempTimeCount = 0;
            for (int i = 0; i < bulletEnemyWaves.Length; i++)
            {
                bulletEnemyWaves[i].Shoot();
            }
        }
    }

    public virtual bool GetConditionShoot()
    {
        if ((mTrans.position.y > yStartShoot || mTrans.position.y < yEndShoot)) return false;

        return true;
    }
}
