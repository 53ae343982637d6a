/*
 * Moves pooled scenery objects down the screen and returns them to their pool. InitFisrt runs once
 * with the pool id, and Init runs on each spawn to place and arm the object. UpdateFrame then
 * shifts it down by the road step on each call and disables it below the camera; OnDisable stores
 * it and removes it from the scene list.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class AbsDecorateController : MonoBehaviour
{
    protected bool isInit;
    public EDGE_SPAWN edgeSpawn;
    public float offsizeX;

    public int id { get; set; }
    public GameObject mGameObj { get; set; }
    public Transform mTrans { get; set; }
    public ScenePlayController sceneController { get; set; }

    protected ObjectPoolManager poolManager;
    protected StepMoveEnemyManager stepMoveEnemyManager;
    protected float zoneLimitedDown;
    protected Vector3 tempVector3;

    protected virtual void OnDisable()
    {
        // Guarded by isInit, so a disable before the first Init neither stores nor removes
        // anything.
        if (!isInit)
            return;

        this.poolManager.dicDecorate[id].Store(this);

        sceneController.listDecorate.Remove(this);
    }

    public virtual void InitFisrt(int id, ObjectPoolManager poolManager)
    {
        this.id = id;
        this.poolManager = poolManager;

        mGameObj = this.gameObject;
        mTrans = this.transform;
    }

    public virtual void Init(ScenePlayController scenePlayController, Vector3 v3PosSpawn)
    {
        this.sceneController = scenePlayController;
        stepMoveEnemyManager = sceneController.stepMoveEnemyManager;
        // The limit is five units below the bottom of the camera: an orthographic size of 10 gives
        // -15.
        zoneLimitedDown = -sceneController.cameraFollow.orthographicSize - 5f;

        InitPosition(v3PosSpawn);

        InitSound();
        isInit = true;
    }

    public virtual void InitSound()
    {
    }

    public virtual void InitPosition(Vector3 v3PosSpawn)
    {
        // Example: x = -2 with offset 1 gives -3 and x = 2 gives 3; x = 0 takes the right-hand
        // branch.
        tempVector3 = v3PosSpawn;
        // The offset pushes the object away from the centre on its own side.
        if (v3PosSpawn.x < 0)
        {
            tempVector3.x = tempVector3.x - offsizeX;
        }
        else
        {
            tempVector3.x = tempVector3.x + offsizeX;
        }

        mTrans.position = tempVector3;
    }

    public virtual void UpdateFrame()
    {
        if (!isInit)
            return;

        Move();
        CheckOverZone();
    }

    public virtual void Move()
    {
        // The step is applied per call, not scaled by frame time; tempVector3 holds the position,
        // so changes made directly to the transform are overwritten.
        tempVector3.y = tempVector3.y - stepMoveEnemyManager.stepRoadSpeed;
        mTrans.position = tempVector3;
    }

    protected virtual void CheckOverZone()
    {
        if (mTrans.position.y < zoneLimitedDown)
        {
            this.gameObject.SetActive(false);
        }
    }
}
