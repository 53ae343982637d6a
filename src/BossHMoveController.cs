/*
 * ActiveMoveInState stores the move list and starts its first move. UpdateMove, called each frame,
 * steps the current move, and BeginMove resets the point index and angle for the next one. After
 * the last move isMoving turns false and UpdateMove does nothing until a new list is given.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the moves of a boss attack state one after another, relative to the position the boss
/// stood at when they were given: to points and back, or round an ellipse whose top is that
/// position.
/// </summary>
public class BossHMoveController : MonoBehaviour
{
    private Transform mTrans;
    private Vector3 posHome;
    private List<InfoMoveInState> listMove;
    private int indexMove;
    private int indexPoint;
    private float angle;
    private float angleEnd;
    private bool isMoving;

    public void Init(AbsBossHController boss)
    {
        mTrans = boss.mTrans;
        listMove = null;
        isMoving = false;
    }

    public void ActiveMoveInState(List<InfoMoveInState> movesInState)
    {
        if (movesInState == null || movesInState.Count == 0)
        {
            return;
        }

        // A list given in the middle of a move keeps the old home, so later moves stay relative to
        // the same spot instead of drifting.
        if (!isMoving)
        {
            posHome = mTrans.position;
        }
        listMove = movesInState;
        indexMove = 0;
        isMoving = true;
        BeginMove();
    }

    public void UpdateMove()
    {
        if (!isMoving)
        {
            return;
        }

        InfoMoveInState move = listMove[indexMove];
        // Any move type other than MoveToPoint runs as an ellipse.
        bool isDone = move.typeMove == TypeMoveBossH.MoveToPoint ? UpdateMoveToPoint(move) : UpdateMoveEllipse(move);
        if (isDone)
        {
            indexMove++;
            BeginMove();
        }
    }

    private void BeginMove()
    {
        if (indexMove >= listMove.Count)
        {
            isMoving = false;
            return;
        }

        InfoMoveInState move = listMove[indexMove];
        indexPoint = 0;
        angle = 0;
        // Each round is 2π, with at least one round: numberRound 0 or 1 gives 2π, and numberRound
        // 3 gives 6π.
        angleEnd = move.moveEllipse != null ? 2 * Mathf.PI * Mathf.Max(1, move.moveEllipse.numberRound) : 0;
    }

    private bool UpdateMoveToPoint(InfoMoveInState move)
    {
        if (move.moveToPoint == null)
        {
            return true;
        }

        List<PositionMove> listPoint = move.moveToPoint.listPoint;
        // Returning to start adds one more target, posHome itself: two points plus the return make
        // 3 targets.
        int countTarget = listPoint.Count + (move.moveToPoint.isBackToStart ? 1 : 0);
        if (indexPoint >= countTarget)
        {
            return true;
        }

        Vector3 target = posHome;
        if (indexPoint < listPoint.Count)
        {
            target.x += listPoint[indexPoint].position.x;
            target.y += listPoint[indexPoint].position.y;
        }

        mTrans.position = Vector3.MoveTowards(mTrans.position, target, move.speedMove * Time.deltaTime);
        // The exact comparison works because MoveTowards returns the target itself once it is
        // within one step.
        if (mTrans.position == target)
        {
            indexPoint++;
        }
        return indexPoint >= countTarget;
    }

    private bool UpdateMoveEllipse(InfoMoveInState move)
    {
        MoveEllipse ellipse = move.moveEllipse;
        if (ellipse == null)
        {
            return true;
        }

        float radius = Mathf.Max(ellipse.radiusX, ellipse.radiusY, 0.01f);
        // Angular speed is speedMove divided by the larger radius, so motion along the path never
        // exceeds speedMove. For example, speed 2 with radius 4 gives 0.5 rad/s, about 12.6 s per
        // round. The 0.01 floor prevents division by zero.
        angle = Mathf.Min(angle + move.speedMove / radius * Time.deltaTime, angleEnd);
        float direction = ellipse.isClockwise ? 1 : -1;

        Vector3 pos = posHome;
        // At angle 0 the offset is (0, 0), the top of the ellipse. Clockwise moves +x first, and
        // angle π reaches the bottom at -2·radiusY. Clamping angle to angleEnd makes the move
        // finish exactly at home.
        pos.x += direction * Mathf.Sin(angle) * ellipse.radiusX;
        pos.y += (Mathf.Cos(angle) - 1) * ellipse.radiusY;
        mTrans.position = pos;
        return angle >= angleEnd;
    }
}
