using UnityEngine;

/// <summary>
/// Boss FSM: the boss first flies in to its stand position, then attacks with the current pattern.
/// </summary>
public class StateBossController : AbsStateEnemyController
{
    [HideInInspector]
    public BossAppearState appearState;
    [HideInInspector]
    public BossAttackState attackState;

    public TypePattern indexPattern { get; private set; }

    public override void InitFisrt()
    {
        appearState = gameObject.AddComponent<BossAppearState>();
        attackState = gameObject.AddComponent<BossAttackState>();
        appearState.Init(this);
        attackState.Init(this);
    }

    public override void Init()
    {
        indexPattern = TypePattern.Pattern1;
        currentState = null;
        ChangeState(appearState);
        base.Init();
    }

    public void SetIndexPattern(TypePattern typePattern)
    {
        indexPattern = typePattern;
    }
}
