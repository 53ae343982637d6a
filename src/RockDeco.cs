using UnityEngine;

/// <summary>
/// Rock thrown by the volcano in FEVER2: it falls at speedFall on top of the road's scroll and goes
/// back to the pool once it is below the camera.
/// </summary>
public class RockDeco : AbsObjectController
{
    [SerializeField]
    private float speedFall = 4f;

    private float zoneLimitedDown;
    private bool isInit;
    private Vector3 tempPos;

    public override void Init(Vector3 posStart)
    {
        base.Init(posStart);
        zoneLimitedDown = -scenePlayController.cameraFollow.orthographicSize - 2;
        isInit = true;
    }

    public override void UpdateFrame()
    {
        if (!isInit)
        {
            return;
        }

        tempPos = mTrans.position;
        tempPos.y -= scenePlayController.stepMoveEnemyManager.stepRoadSpeed + speedFall * Time.deltaTime;
        mTrans.position = tempPos;
        if (tempPos.y < zoneLimitedDown)
        {
            gameObject.SetActive(false);
        }
    }
}
