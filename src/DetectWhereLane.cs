using UnityEngine;

/// <summary>
/// Times how long the ship drives in the left, middle and right lanes, and hands the whole seconds
/// to the lane jobs when the ship dies.
/// </summary>
public class DetectWhereLane : MonoBehaviour
{
    private const int ID_JOB_MIDDLE_LANE = (int)IdJobBase.SECOND_IN_MIDDLE_LANE_1_RACE;
    private const int ID_JOB_LEFT_LANE = (int)IdJobBase.SECOND_IN_LEFT_LANE_1_RACE;
    private const int ID_JOB_RIGHT_LANE = (int)IdJobBase.SECOND_IN_RIGHT_LANE_1_RACE;

    private AbsVehicleController vehicleController;
    private ScenePlayController scenePlayController;
    private float timeInLeftLane;
    private float timeInMiddleLane;
    private float timeInRightLane;

    public void Init(AbsVehicleController vehicleController)
    {
        this.vehicleController = vehicleController;
        scenePlayController = vehicleController.scenePlayController;
        timeInLeftLane = 0;
        timeInMiddleLane = 0;
        timeInRightLane = 0;
    }

    public void Detect()
    {
        if (vehicleController.stateParameterShip.isDie)
        {
            return;
        }

        switch ((Lane)scenePlayController.detechWhereCol.DetectWhereLane(vehicleController.mtrans.position.x))
        {
            case Lane.LANE_1:
                timeInLeftLane += Time.deltaTime;
                break;
            case Lane.LANE_3:
                timeInMiddleLane += Time.deltaTime;
                break;
            case Lane.LANE_5:
                timeInRightLane += Time.deltaTime;
                break;
        }
    }

    /// <summary>
    /// The part of a second not yet handed over is kept for the next call.
    /// </summary>
    public void UpdateDataJob()
    {
        timeInLeftLane = SendTime(ID_JOB_LEFT_LANE, timeInLeftLane);
        timeInMiddleLane = SendTime(ID_JOB_MIDDLE_LANE, timeInMiddleLane);
        timeInRightLane = SendTime(ID_JOB_RIGHT_LANE, timeInRightLane);
    }

    private float SendTime(int idJob, float time)
    {
        int seconds = Mathf.FloorToInt(time);
        if (seconds > 0)
        {
            scenePlayController.evenGamePlayManager.UpdateJobDataWithQuantity(idJob, seconds);
        }
        return time - seconds;
    }
}
