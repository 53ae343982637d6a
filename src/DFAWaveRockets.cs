using System.Collections;
using UnityEngine;

/// <summary>
/// Boss straight-rocket skill: the launcher (RocketDFAFake) of this gun position is asked from the
/// boss through GET_ROCKET_DFA_FAKE and comes back through SET_ROCKET_DFA_FAKE; it then fires
/// numSpawn rockets.
/// </summary>
public class DFAWaveRockets : AbsHBaseUbh
{
    /// <summary>
    /// One launcher cycle: down 1 unit at 3 units/s, then back up from 0.5 at 1 unit/s.
    /// </summary>
    private const float TIME_ONE_ROCKET = 1f / 3f + 0.5f;

    private InfoDFAWaveRocket infoUbh;
    private RocketDFAFake rocketFake;
    private bool isListening;
    private bool isShooting;

    public void InitOverride(InfoDFAWaveRocket info, int indexPosGun, AbsBossHController boss)
    {
        infoUbh = info;
        this.boss = boss;
        idWeapon = IdWeapon.ROCKET_DFA;

        if (!isListening)
        {
            this.RegisterListener(EventID.SET_ROCKET_DFA_FAKE, OnSetRocketFake);
            isListening = true;
        }
        rocketFake = null;
        this.PostEvent(EventID.GET_ROCKET_DFA_FAKE, new DataSendRocketFake { sender = this, indexPosGun = indexPosGun });
    }

    private void OnSetRocketFake(object param)
    {
        DataSendRocketFake data = (DataSendRocketFake)param;
        if (data.sender == this)
        {
            rocketFake = data.rocketFake;
        }
    }

    private void OnDestroy()
    {
        if (isListening)
        {
            this.RemoveListener(EventID.SET_ROCKET_DFA_FAKE, OnSetRocketFake);
        }
    }

    protected override IEnumerator ShootHandle()
    {
        if (rocketFake == null || isShooting)
        {
            yield break;
        }

        isShooting = true;
        boss.RocketStraightDFA_Animation(TIME_ONE_ROCKET);
        rocketFake.ChangeSkin(infoUbh.typeRocket);
        rocketFake.PlayAnimShark(true);
        rocketFake.SpawnRockeReal(infoUbh, () => { isShooting = false; });
        yield return new WaitWhile(() => isShooting);
        FinishedShot();
    }
}
