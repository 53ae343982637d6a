/*
 * Drone that slows the game while it is alive. Init raises the freeze speed event, spawns the
 * freeze background effect, flags the ship as freeze-boosted and adds the freeze effect to the
 * current enemies. Each frame then steps gameSpeedWithFreezeDrone down toward speedLimit, and once
 * the countdown in UpdateDestroy runs out it steps the value back up toward 1. Die undoes each of
 * these: speed reset to 1, flag cleared, effect hidden and enemy effects removed.
 */
using UnityEngine;

public class FreezeDroneController : BaseDroneController
{

    [SerializeField]
    RotateItem rotateItem;

    private enum SPEED_DIRECTION {
        INCREASE,
        DECREASE
    }
    private SPEED_DIRECTION speedDirection;

    public const float timeStepUpdate = 0.01f;
    private float speedLimit;
    
    private float counterToStartIncreaseSpeed;
    private GameObject goFreezeDrone;
    private FxDroneFreeze fxDroneFreeze;
    private float alphaBgFx;

    public override void InitConstant(int id, ObjectPoolManager pool)
    {
        base.InitConstant(id, pool);
        rotateItem.Init();
        // Lowest freeze speed, read once per pooled instance.
        this.speedLimit = DataController.instance.dataInput.speedWithDroneFreeze;
    }

    public override void Init(ScenePlayController scenePlayController, int levelBullet, int index, ShopDataDrone dataDrone)
    {
        base.Init(scenePlayController, levelBullet, index, dataDrone);
        // This call is paired with the 1 / 1.2 call in Die, so listeners end up where they
        // started.
        scenePlayController.evenGamePlayManager.OnDroneFreezeChangeSpeed.Invoke(1.2f);

        speedDirection = SPEED_DIRECTION.DECREASE;
        // Number of 0.01 steps from 1 down to speedLimit, times 0.02 per step; a speedLimit of 0.5
        // gives 50 steps and 1.0 s.
        float timeDelayToStartIncreaseSpeed = (1 - speedLimit) / timeStepUpdate * 0.02f;
        // Lifetime grows by one ramp down plus one ramp up (2.0 s in that example), and the climb
        // starts one ramp time before death, so speed is back near 1 when Die resets it.
        inforParameterDrone.timeToDie += 2 * timeDelayToStartIncreaseSpeed;
        counterToStartIncreaseSpeed = inforParameterDrone.timeToDie - timeDelayToStartIncreaseSpeed;
        counterToDie = inforParameterDrone.timeToDie;

        // The FX_DRONE_FREEZE pool object is the freeze background effect; FxDroneFreeze is read
        // from the spawned object.
        goFreezeDrone = scenePlayController.poolManager.SpawnGameObj((int)IdObjIngame.FX_DRONE_FREEZE);
        scenePlayController.listObjectController.Add(goFreezeDrone.GetComponent<AbsObjectController>());
        
        fxDroneFreeze = goFreezeDrone.GetComponent<FxDroneFreeze>();
        // FxDroneFreeze.Init hands its material to the scrolling background, and hiding the object
        // in Die triggers its OnDisable, which removes it.
        fxDroneFreeze.Init(Vector3.zero);

        
        goFreezeDrone.SetActive(true);
        InitAllEffectEnemy();
        scenePlayController.shipController.stateParameterShip.isBoostingFreeze = true;
        AudioAssistant.Shot("drone_freeze");
    }

    private void InitAllEffectEnemy()
    {
        for (int i = 0; i < scenePlayController.listEnemyController.Count; i++)
        {
            scenePlayController.listEnemyController[i].AddEffectDroneFreeze();
        }
    }

    public override void UpdateFrame()
    {
        base.UpdateFrame();
        rotateItem.Rotate();
        UpdateSpeedGameWithDrone();
    }

    protected void UpdateSpeedGameWithDrone()
    {

        if (speedDirection == SPEED_DIRECTION.DECREASE)
        {
            // The limit is checked before stepping, so the value can end up to one step past it,
            // e.g. 0.505 becomes 0.495 with a 0.5 limit.
            if (scenePlayController.gameSpeedWithFreezeDrone > speedLimit)
            {
                scenePlayController.gameSpeedWithFreezeDrone -= timeStepUpdate;
            }
        }
        else if (speedDirection == SPEED_DIRECTION.INCREASE)
        {
            if (scenePlayController.gameSpeedWithFreezeDrone < 1)
            {
                scenePlayController.gameSpeedWithFreezeDrone += timeStepUpdate;
            }
        }
    }

    protected override void UpdateDestroy()
    {
        base.UpdateDestroy();
        counterToStartIncreaseSpeed -= Time.deltaTime;
        // Once the countdown passes zero, the direction stays INCREASE for the rest of the drone's
        // life.
        if (counterToStartIncreaseSpeed <= 0)
        {
            speedDirection = SPEED_DIRECTION.INCREASE;
        }
    }

    public override void Die()
    {
        base.Die();
        scenePlayController.shipController.stateParameterShip.isBoostingFreeze = false;
        scenePlayController.gameSpeedWithFreezeDrone = 1;
        goFreezeDrone.SetActive(false);
        scenePlayController.evenGamePlayManager.OnDroneFreezeChangeSpeed.Invoke(1f / 1.2f);

        for (int i = 0; i < scenePlayController.listEnemyController.Count; i++)
        {
            scenePlayController.listEnemyController[i].RemoveEffectDroneFreeze();
        }

    }

}
