/*
 * Switches its GameObject off once the particle system has finished. Init caches the
 * ParticleSystem, and each UpdateFrame checks IsAlive.
 */
using UnityEngine;

public class DeactiveParticle : AbsObjectController
{
    protected ParticleSystem ps;

    public override void Init(Vector3 posStart)
    {
        base.Init(posStart);
        ps = GetComponent<ParticleSystem>();
    }
    public override void UpdateFrame()
    {
        if (ps && !ps.IsAlive())
        {
            gameObject.SetActive(false);
        }
    }
}
