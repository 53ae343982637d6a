using UnityEngine;

/// <summary>
/// Pooled hit spark where a bullet struck; it switches itself off, back to its pool, after
/// timeLife seconds.
/// </summary>
public class PSBulletCollider : AbsObjectController
{
    [SerializeField] private float timeLife = 0.3f;

    private float counterLife;

    public override void Init(Vector3 posStart)
    {
        base.Init(posStart);
        counterLife = timeLife;
    }

    public override void UpdateFrame()
    {
        counterLife -= Time.deltaTime;
        if (counterLife <= 0)
        {
            mObj.SetActive(false);
        }
    }
}
