/*
 * Base for boss waves: Shoot does nothing until isInit is set; otherwise it starts a coroutine
 * that launches the subclass's ShootHandle.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public abstract class AbsHBaseUbh : UbhBaseShot
{
    protected AbsBossHController boss;

    public override void Shoot()
    {
        if (!isInit)
        {
            return;
        }
        StartCoroutine(ShotCoroutine());
    }

    protected virtual IEnumerator ShotCoroutine()
    {
        StartCoroutine(ShootHandle());
        // The skill is reported done right after ShootHandle starts, so the boss may move to its
        // next state's cooldown while this wave is still firing.
        boss.OnSkillInStateAttackDone();
        yield break;
    }

    protected abstract IEnumerator ShootHandle();
}
