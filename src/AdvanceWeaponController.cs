/*
 * Weapon made of shot patterns: InitBullet gives each pattern the owner and its list index, and
 * Shoot fires them all in list order.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdvanceWeaponController : AbsWeaponController
{
    public List<UbhBaseShot> listWave;
    protected int countWave;

    public override void InitBullet(Object character)
    {
        // The count is cached here, so Shoot only covers the patterns present when InitBullet last
        // ran.
        countWave = listWave.Count;
        for (int i = 0; i < countWave; i++)
        {
            listWave[i].Init(character, i);
            listWave[i].index = i;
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
