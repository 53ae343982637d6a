/// <summary>
/// Entered when play comes back from a pause: the finger is taken as lifted, and play goes on in
/// the in-game state from the next frame.
/// </summary>
public class ResumeGameState : StateFsm
{
    private ScenePlayStateController stateController;
    private ScenePlayController sceneController;

    public override void Init(StateControllerFsm stateController)
    {
        this.stateController = (ScenePlayStateController)stateController;
        sceneController = this.stateController.gamePlayController;
        isInit = true;
    }

    public override void StartState()
    {
        base.StartState();
        sceneController.playerInput.StartGameNotTouchDown();
    }

    public override void UpdateState()
    {
        stateController.ChangeState(stateController.ingameState);
    }
}
