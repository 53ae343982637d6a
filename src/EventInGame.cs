using UnityEngine;

/// <summary>
/// Holds play in the pause state while the application is in the background, and resumes it when
/// the application comes back.
/// </summary>
public class EventInGame : MonoBehaviour
{
    private bool isInit;

    public void Init()
    {
        isInit = true;
    }

    private void OnApplicationPause(bool pause)
    {
        ScenePlayController scenePlayController = ScenePlayController.instance;
        if (!isInit || scenePlayController == null || !scenePlayController.isInit)
        {
            return;
        }

        ScenePlayStateController stateController = scenePlayController.gamePlayStateController;
        if (pause && stateController.currentState == stateController.ingameState)
        {
            stateController.ChangeState(stateController.pauseState);
        }
        else if (!pause && stateController.currentState == stateController.pauseState)
        {
            stateController.ChangeState(stateController.resumeState);
        }
    }
}
