using UnityEngine;

/// <summary>
/// Base of every bullet wave: holds the bullet id, count, speed and angle, and launches pooled
/// bullets. Angles are in degrees, 0 straight up, counter-clockwise positive.
/// </summary>
public class UbhBaseShot : MonoBehaviour
{
    public IdWeapon idWeapon;
    public int m_bulletNum = 1;
    public float m_bulletSpeed = 10f;
    public float m_angle;

    [HideInInspector]
    public int index;

    protected bool isInit;
    protected bool m_shooting;

    /// <summary>
    /// character is the owner of the wave: the vehicle, drone, enemy or boss that fires it.
    /// </summary>
    public virtual void Init(Object character, int index)
    {
        this.index = index;
        m_shooting = false;
        isInit = true;
    }

    public virtual void Shoot()
    {
    }

    protected void ShotBullet(UbhBullet bullet, float speed, float angle, bool homing = false, Transform homingTarget = null,
        float homingAngleSpeed = 0, bool wave = false, float waveSpeed = 0, float waveRangeSize = 0)
    {
        if (bullet == null)
        {
            return;
        }

        bullet.Shot(speed, angle, homing, homingTarget, homingAngleSpeed, wave, waveSpeed, waveRangeSize);
    }

    protected void FinishedShot()
    {
        m_shooting = false;
    }
}
