/*
 * Weapon that fires several shot patterns at once: InitBullet binds each shot in listWave to the
 * owning character and its index and records how many there are, then Shoot triggers shots 0 to
 * countWave - 1 in order. InitBullet must run first, because countWave starts at zero and Shoot
 * would otherwise fire nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomingDroneWeaponController : AbsWeaponController
{
    public List<UbhBaseShot> listWave;
    public List<TypeWaveBullet> ListWaveBulletType;
    public List<Transform> listPoint;
    protected int countWave;
    public override void InitBullet(Object character)
    {
        if (listWave == null)
        {
            countWave = ListWaveBulletType.Count;
            listWave = new List<UbhBaseShot>(countWave);
            for (int i = 0; i < countWave; i++)
            {
            }
        }
        else
        {
            // With a filled list, its length sets the wave count and each shot learns its
            // position.
            countWave = listWave.Count;

            for (int i = 0; i < countWave; i++)
            {
                listWave[i].Init(character, i);
                listWave[i].index = i;
            }
        }
    }
    public override void Shoot()
    {
        for (int i = 0; i < countWave; i++)
        {
            listWave[i].Shoot();
        }
    }
}
