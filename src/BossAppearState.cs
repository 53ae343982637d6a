using UnityEngine;

/// <summary>
/// Moves the boss straight down from its spawn point at the data's appear speed until it stands
/// distanceStandFromTop below the top of the camera, then hands over to the attack state.
/// </summary>
public class BossAppearState : AbsEnemyState
{
    private const float SPEED_APPEAR_DEFAULT = 2f;

    private AbsBossController boss;
    private Vector3 posStand;
    private float speedAppear;

    public override void Init(StateControllerFsm stateController)
    {
        base.Init(stateController);
        boss = (AbsBossController)enemyController;
    }

    public override void StartState()
    {
        base.StartState();
        posStand = boss.mTrans.position;
        posStand.y = boss.sceneController.cameraFollow.orthographicSize - boss.distanceStandFromTop;
        speedAppear = boss.dataBossMove != null && boss.dataBossMove.speedAppear > 0 ? boss.dataBossMove.speedAppear : SPEED_APPEAR_DEFAULT;
    }

    public override void UpdateState()
    {
        boss.mTrans.position = Vector3.MoveTowards(boss.mTrans.position, posStand, speedAppear * Time.deltaTime);
        if (boss.mTrans.position == posStand)
        {
            stateController.ChangeState(((StateBossController)stateController).attackState);
        }
    }
}
