/// <summary>
/// Play before the first touch: the road, the ship on its starting boost, the decorations and the
/// HUD run while the hold prompt waits. The first touch hands over to the in-game state.
/// </summary>
public class PreStartGameState : StateFsm
{
    private ScenePlayStateController stateController;
    private ScenePlayController sceneController;

    public override void Init(StateControllerFsm stateController)
    {
        this.stateController = (ScenePlayStateController)stateController;
        sceneController = this.stateController.gamePlayController;
        sceneController.playerInput.OnFirstTimeSwipe += OnFirstTimeSwipe;
        isInit = true;
    }

    public override void UpdateState()
    {
        sceneController.UpdateDistanceMove();
        sceneController.UpdatePlayer();
        sceneController.UpdateDecorate();
        sceneController.UpdateBackground();
        sceneController.UpdateViewController();
    }

    private void OnFirstTimeSwipe()
    {
        if (stateController.currentState == this)
        {
            stateController.ChangeState(stateController.ingameState);
        }
    }
}
