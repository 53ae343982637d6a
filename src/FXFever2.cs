/*
 * Pooled effect that, once Init has run, moves straight down every frame by the road's step speed
 * and hides itself after dropping well below the camera view. UpdateFrame does nothing until Init,
 * because stepMoveEnemyManager and the lower limit are only set there.
 */
using UnityEngine;

public class FXFever2 : AbsObjectController
{
    protected StepMoveEnemyManager stepMoveEnemyManager;
    protected SpriteRenderer mSpriteRender;
    protected Vector3 tempVector3;

    protected bool isInit;

    private float f_TempTimeCount;

    protected float zoneLimitedDown;

    public override void InitFisrt(int id, ObjectPoolManager poolManager)
    {
        base.InitFisrt(id, poolManager);
        mSpriteRender = gameObject.GetComponent<SpriteRenderer>();
    }

    public override void Init(Vector3 v3PosSpawn)
    {
        base.Init(v3PosSpawn);
        stepMoveEnemyManager = scenePlayController.stepMoveEnemyManager;
        // The cutoff sits 10 units past the view's half-height, so an orthographicSize of 8 gives
        // y = -18.
        zoneLimitedDown = -scenePlayController.cameraFollow.orthographicSize - 10;

        isInit = true;
    }

    public override void UpdateFrame()
    {
        if (!isInit)
            return;

        Move();
        CheckOverZone();

        f_TempTimeCount += Time.deltaTime;
    }

    public virtual void Move()
    {
        tempVector3 = mTrans.position;
        // The step is applied per frame and is not scaled by Time.deltaTime.
        tempVector3.y -= stepMoveEnemyManager.stepRoadSpeed;
        mTrans.position = tempVector3;
    }

    protected virtual void CheckOverZone()
    {
        if (mTrans.position.y < zoneLimitedDown)
        {
            gameObject.SetActive(false);
        }
    }

}
