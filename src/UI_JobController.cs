/*
 * Hides the job panel while the player swipes and shows it again when the swipe ends,
 * re-initialising its state through InitState; death hides it too. Both swipe handlers do nothing
 * once the ship has won or died, so the panel stays hidden after the run ends.
 */
using UnityEngine;

public class UI_JobController : JobController , IListenObserver
{
    protected ScenePlayController scenePlayController;

    public override void InitConstant()
    {
        base.InitConstant();
        scenePlayController = ScenePlayController.instance;
        InitListenObserver();
        // The panel starts hidden, and the first finished swipe shows it.
        SetActivePanel(false);
    }

    public void InitListenObserver()
    {
        scenePlayController.playerInput.OnSwipeStarted += OnSwipeStarted;
        scenePlayController.playerInput.OnSwipeEnded += OnSwipeEnded;
        scenePlayController.evenGamePlayManager.OnDie += OnDie;
    }

    private void OnSwipeStarted ( Vector3 pos)
    {
        StateParameterVehicle parameterShip = scenePlayController.shipController.stateParameterShip;
        if (parameterShip.isWin ||parameterShip.isDie )
        {
            return;
        }
        SetActivePanel(false);
    }

    private void OnSwipeEnded(Vector3 pos)
    {
        StateParameterVehicle parameterShip = scenePlayController.shipController.stateParameterShip;
        if (parameterShip.isWin || parameterShip.isDie)
        {
            return;
        }
        SetActivePanel(true);
        InitState();
    }

    private void OnDie()
    {
        SetActivePanel(false);
    }
}
