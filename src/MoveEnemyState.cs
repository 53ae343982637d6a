using UnityEngine;

/// <summary>
/// Road enemy moving down the screen at its step speed. It holds its place for timeDelayMove
/// seconds first, while yPosIfNotDelay keeps the place it would have had without the wait. It
/// plays its appear sound when it enters the view and is put away, without dying, below it.
/// </summary>
public class MoveEnemyState : AbsEnemyState
{
    private const float OFFSET_OUT_OF_VIEW = 3f;

    private float counterDelay;
    private Vector3 tempPos;

    public override void StartState()
    {
        base.StartState();
        counterDelay = enemyController.infoParameter.timeDelayMove;
    }

    public override void UpdateState()
    {
        ScenePlayController scene = enemyController.sceneController;
        float step = GetStepMove(scene);

        enemyController.yPosIfNotDelay -= step;
        tempPos = enemyController.mTrans.position;
        if (counterDelay > 0)
        {
            counterDelay -= Time.deltaTime;
        }
        else
        {
            tempPos.y -= step;
            enemyController.mTrans.position = tempPos;
        }

        if (!enemyController.stateParameter.playedSound && tempPos.y < scene.cameraFollow.orthographicSize)
        {
            enemyController.PlaySoundAppear();
        }

        if (tempPos.y < -scene.cameraController.sizeCamZoomOut - OFFSET_OUT_OF_VIEW)
        {
            enemyController.DisactiveEnemy();
        }
    }

    private float GetStepMove(ScenePlayController scene)
    {
        return scene.stepMoveEnemyManager.GetStepMove(enemyController.dataEnemy.speedMove,
            enemyController.dataEnemy.speedMoveGrowFollowGameSpeed);
    }
}
