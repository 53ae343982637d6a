/*
 * Shows the hold-to-start panel at setup and then changes it with touch input. The panel is hidden
 * while a swipe is in progress, shown again when the swipe ends, and hidden when the player dies.
 * InitConstant subscribes to the input and death events.
 */
using Sirenix.OdinInspector;

public class HoldToStartController : AbsSceneGamePlayController, IListenObserver
{
    public override void InitConstant()
    {
        base.InitConstant();
        InitListenObserver();
        SetActivePanel(true);
    }

    public void InitListenObserver()
    {
        scenePlayController.playerInput.OnSwipeStarted += OnSwipeStarted;
        scenePlayController.playerInput.OnSwipeEnded += OnSwipeEnded;
        scenePlayController.evenGamePlayManager.OnDie += OnDie;
    }

    private void OnSwipeStarted(UnityEngine.Vector3 pos)
    {
        // After the ship has won or died, swipes no longer change the panel, so it keeps its last
        // state.
        if (scenePlayController.shipController.stateParameterShip.isWin || scenePlayController.shipController.stateParameterShip.isDie)
        {
            return;
        }
        SetActivePanel(false);
    }

    private void OnSwipeEnded(UnityEngine.Vector3 pos)
    {
        if (scenePlayController.shipController.stateParameterShip.isWin || scenePlayController.shipController.stateParameterShip.isDie)
        {
            return;
        }
        SetActivePanel(true);
    }

    private void OnDie()
    {
        SetActivePanel(false);
    }
}
