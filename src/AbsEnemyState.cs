/*
 * Base state for enemy state machines: Init casts the controller to AbsStateEnemyController, which
 * throws for any other type, and keeps its enemy; StartState and EndState only toggle
 * isStartState.
 */
using UnityEngine;

public class AbsEnemyState : StateFsm
{
    protected AbsEnemyController enemyController;
    protected AbsStateEnemyController stateController;

    public override void Init(StateControllerFsm stateController)
    {
        this.stateController = (AbsStateEnemyController)stateController;
        enemyController = this.stateController.enemyController;

        isInit = true;
    }

    public override void StartState()
    {
        isStartState = true;
    }

    public override void EndState()
    {
        isStartState = false;
    }

    public override void UpdateState()
    {
    }
}
