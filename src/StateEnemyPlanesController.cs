/// <summary>
/// State machine of a bonus-level plane: it only has the fly-along-path state, entered on every
/// spawn.
/// </summary>
public class StateEnemyPlanesController : AbsStateEnemyController
{
    private MovePlaneEnemyState flyState;

    public override void InitFisrt()
    {
        flyState = gameObject.AddComponent<MovePlaneEnemyState>();
        flyState.Init(this);
    }

    public override void Init()
    {
        base.Init();
        currentState = flyState;
        currentState.StartState();
    }
}
