/*
 * Weapon that initialises every wave in listWave and fires them all together on each Shoot.
 */
using System.Collections.Generic;

public class GunWeaponController : AbsWeaponController
{
    public List<UbhBaseShot> listWave;
    protected int countWave;
    
    public override void InitBullet(UnityEngine.Object character)
    {
        // The count is fixed here, so Shoot only covers the waves present when InitBullet ran;
        // each wave receives its list position as its index.
        countWave = listWave.Count;
        for (int i = 0; i < countWave; i++)
        {
            listWave[i].Init(character, i);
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
