using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gun wave of the player's vehicle. The wave with index 0 is the main gun; other waves of the
/// normal weapon use the side gun count, and a wave listed in the advance weapon fires the advance
/// gun's count and damage. Bullets leave from the shot points picked by SetUpPositionBullet.
/// </summary>
public class MainGunBulletWave : UbhBaseShot
{
    public List<Transform> listPosShot;
    public GameObject[] effectGuns;

    protected AbsVehicleController ship;
    protected float m_damage;
    protected Transform[] listPos = new Transform[7];
    protected Vector3 v3_Position;
    private bool isAdvanceWave;

    public override void Init(Object character, int index)
    {
        ship = (AbsVehicleController)character;
        AdvanceWeaponController advanceWeapon = ship.weaponAdvanceController as AdvanceWeaponController;
        isAdvanceWave = advanceWeapon != null && advanceWeapon.listWave != null && advanceWeapon.listWave.Contains(this);
        base.Init(character, index);
    }

    public override void Shoot()
    {
        if (!isInit)
        {
            return;
        }

        if (isAdvanceWave)
        {
            m_bulletNum = ship.infoParameterShip.advanceMainGunCount;
            m_damage = ship.infoParameterShip.advanceMainGunDamage;
        }
        else
        {
            m_bulletNum = ship.infoParameterShip.GetNumberBullet(index);
            m_damage = ship.infoParameterShip.damageMainGun;
        }

        SetBullet();
        ShotCoroutine();
    }

    public virtual void SetBullet()
    {
        idWeapon = ship.infoParameterShip.GetBulletId(0);
        m_bulletSpeed = ship.infoParameterShip.speedBullet;
        m_angle = 0;
    }

    public virtual void ShotCoroutine()
    {
        if (m_bulletNum <= 0 || m_bulletSpeed <= 0 || m_shooting)
        {
            return;
        }

        m_shooting = true;
        SetUpPositionBullet();
        SetUpBullet();
        FinishedShot();
    }

    public virtual void SetUpBullet()
    {
        for (int i = 0; i < m_bulletNum; i++)
        {
            UbhBullet r_bullet = Singleton<ObjectPoolManager>.Instance.SpawnBullet((int)idWeapon);
            if (r_bullet == null)
            {
                break;
            }

            r_bullet.gameObject.SetActive(true);
            r_bullet.transform.rotation = this.transform.rotation;
            v3_Position = listPos[i].position;
            r_bullet.transform.position = v3_Position;
            ShotBullet(r_bullet, m_bulletSpeed, m_angle);
            r_bullet.damage = m_damage;
            FinishedShot();
        }

        if (effectGuns != null && effectGuns.Length > 0)
        {
            effectGuns[0].SetActive(false);
            if (m_bulletNum > 0)
            {
                effectGuns[0].SetActive(true);
            }
        }
    }

    /// <summary>
    /// One and three bullets leave from points 4 to 6, two and four from points 0 to 3; larger
    /// counts reuse the points in turn.
    /// </summary>
    public void SetUpPositionBullet()
    {
        if (listPos.Length < m_bulletNum)
        {
            listPos = new Transform[m_bulletNum];
        }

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
            default:
                for (int i = 0; i < m_bulletNum; i++)
                {
                    listPos[i] = listPosShot[i % listPosShot.Count];
                }
                break;
        }
    }

    /// <summary>
    /// Offset of bullet index in a fan of m_bulletNum bullets spaced step degrees apart, centred on
    /// zero. For example, three bullets with step 8 get -8, 0 and 8.
    /// </summary>
    public float CalculateAngle(int index, float step)
    {
        return (index - (m_bulletNum - 1) * 0.5f) * step;
    }
}
