/*
 * Pause state of the play scene. Init keeps the cast controller and its gamePlayController; the
 * other state hooks do nothing.
 */
using UnityEngine;


public class PauseGameState : StateFsm
{
    private ScenePlayStateController stateController;
    private ScenePlayController sceneController;

    public override void EndState()
    {
    }

    public override void Init(StateControllerFsm stateController)
    {
        this.stateController = (ScenePlayStateController)stateController;
        sceneController = this.stateController.gamePlayController;
        isInit = true;
    }

    public override void StartState()
    {
    }

    public override void UpdateState()
    {
    }
}
