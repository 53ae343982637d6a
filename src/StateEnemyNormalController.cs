/// <summary>
/// State machine of a road enemy: it only has the move-down state, entered on every spawn.
/// </summary>
public class StateEnemyNormalController : AbsStateEnemyController
{
    private MoveEnemyState moveState;

    public override void InitFisrt()
    {
        moveState = gameObject.AddComponent<MoveEnemyState>();
        moveState.Init(this);
    }

    public override void Init()
    {
        base.Init();
        currentState = moveState;
        currentState.StartState();
    }
}
