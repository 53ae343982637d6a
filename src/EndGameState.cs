/// <summary>
/// End-of-game state whose Init caches the scene controllers and marks the state initialized. Its
/// start, update and end steps do nothing.
/// </summary>
public class EndGameState : StateFsm
{
	private ScenePlayStateController stateController;

	private ScenePlayController sceneController;

	public override void EndState()
	{
	}

	public override void Init(StateControllerFsm stateController)
	{
		// The cast throws if the controller given is not a ScenePlayStateController.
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
