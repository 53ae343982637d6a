using UnityEngine;

/// <summary>
/// Gun of a shooting enemy: each Shoot fires m_bulletNum enemy bullets from this point along the
/// enemy's gun angle, fanned m_betweenAngle degrees apart around it.
/// </summary>
public class BulletEnemyWave : UbhBaseShot
{
    public float m_betweenAngle = 10f;

    private AbsEnemyController enemyController;

    public void Init(AbsEnemyController enemyController)
    {
        this.enemyController = enemyController;
        idWeapon = IdWeapon.BULLET_ENEMY;
        base.Init(enemyController, 0);
    }

    public override void Shoot()
    {
        if (!isInit || m_bulletNum <= 0 || m_bulletSpeed <= 0)
        {
            return;
        }

        ObjectPoolManager poolManager = enemyController.sceneController.poolManager;
        for (int i = 0; i < m_bulletNum; i++)
        {
            UbhBullet bullet = poolManager.SpawnBullet((int)idWeapon);
            if (bullet == null)
            {
                break;
            }

            bullet.transform.position = transform.position;
            bullet.Init(enemyController);
            bullet.gameObject.SetActive(true);
            float angle = enemyController.m_AngleGun + m_angle + (i - (m_bulletNum - 1) * 0.5f) * m_betweenAngle;
            ShotBullet(bullet, m_bulletSpeed, angle);
        }

        AudioAssistant.Shot("enemy_shot");
    }
}
