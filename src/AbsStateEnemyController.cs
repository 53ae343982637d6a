/*
 * Enemy state machine base. UpdateState forwards to the current state only after Init sets isInit,
 * and StopStateController clears the flag so updates stop.
 */
using UnityEngine;

public class AbsStateEnemyController : StateControllerFsm
{
    public AbsEnemyController enemyController;
    public IntroEnemyState introState;

    public virtual void InitFisrt() { }

    public override void Init()
    {
        isInit = true;
    }

    public override void UpdateState()
    {
        if (!isInit) { return; }
        currentState.UpdateState();
    }

    public virtual void ColliderWithBullet() { }

    public virtual void StopStateController()
    {
        isInit = false;
    }
}
