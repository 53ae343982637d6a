using UnityEngine;

/// <summary>
/// Pooled particle effect (explosion, freeze). It switches itself off, back to its pool, after
/// timeLife seconds; a timeLife of 0 or less keeps it until something else switches it off.
/// </summary>
public class PS_Enemy : AbsObjectController
{
    [SerializeField] private float timeLife = 1f;

    private float counterLife;

    public override void Init(Vector3 posStart)
    {
        base.Init(posStart);
        counterLife = timeLife;
    }

    /// <summary>
    /// The effect sits offsetDie above the dying enemy's position.
    /// </summary>
    public void Init(Vector3 posStart, DataEnemy dataEnemy)
    {
        if (dataEnemy != null)
        {
            posStart.y += dataEnemy.offsetDie;
        }
        Init(posStart);
    }

    public override void UpdateFrame()
    {
        if (timeLife <= 0)
        {
            return;
        }

        counterLife -= Time.deltaTime;
        if (counterLife <= 0)
        {
            mObj.SetActive(false);
        }
    }
}
