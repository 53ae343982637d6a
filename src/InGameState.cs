/*
 * Main gameplay state of the scene's state machine: Init caches the scene controller taken from
 * the state controller and enables updating, and each UpdateState call runs one frame of gameplay
 * by calling the scene controller's update steps in a fixed order. UpdateState does nothing until
 * Init has run.
 */
using UnityEngine;

public class InGameState : StateFsm
{
    private bool isStart = false;
    public ScenePlayStateController stateController { get; set; }
    public ScenePlayController sceneController { get; set; }

    public override void Init(StateControllerFsm stateController)
    {
        // The cast throws if the state machine passes any controller type other than
        // ScenePlayStateController.
        this.stateController = (ScenePlayStateController)stateController;
        sceneController = this.stateController.gamePlayController;
        isStart = true;
        isInit = true;
    }

    public override void StartState()
    {
    }

    public override void UpdateState()
    {
        if (!isStart) return;
        // Distance and player update before enemies spawn, so spawning sees this frame's values.
        sceneController.UpdateDistanceMove();
        sceneController.UpdatePlayer();
        sceneController.UpdateBonus();
        sceneController.UpdateEnemy();
        sceneController.UpdateDrone();
        sceneController.UpdateItem();
        sceneController.UpdateObject();
        sceneController.SpawnEnemy();
        sceneController.UpdateDecorate();
        sceneController.UpdateBackground();
        sceneController.UpdateViewController();
    }
  

    public override void EndState()
    {
    }
}
