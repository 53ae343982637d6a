using UnityEngine;

/// <summary>
/// Bonus-level plane flying its path (lineMove) from where it spawned at speedMove units a second;
/// without a path it flies straight to the left. It is put away, without dying, at the path's end
/// or once it has left the view.
/// </summary>
public class MovePlaneEnemyState : AbsEnemyState
{
    private const float LIMIT_X = 14f;

    private Spline lineMove;
    private float lengthLine;
    private float progress;
    private Vector3 posStart;

    public override void StartState()
    {
        base.StartState();
        lineMove = enemyController.lineMove;
        lengthLine = lineMove != null ? lineMove.GetLength() : 0;
        progress = 0;
        posStart = enemyController.mTrans.position;
    }

    public override void UpdateState()
    {
        if (!enemyController.stateParameter.playedSound)
        {
            enemyController.PlaySoundAppear();
        }

        float distance = enemyController.infoParameter.speedMove * Time.deltaTime;
        if (lengthLine > 0)
        {
            progress += distance / lengthLine;
            enemyController.mTrans.position = posStart + lineMove.GetPoint(progress) - lineMove.GetPoint(0);
            if (progress >= 1f)
            {
                enemyController.DisactiveEnemy();
            }
            return;
        }

        Vector3 pos = enemyController.mTrans.position;
        pos.x -= distance;
        enemyController.mTrans.position = pos;
        if (pos.x < -LIMIT_X)
        {
            enemyController.DisactiveEnemy();
        }
    }
}
