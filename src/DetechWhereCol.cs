using UnityEngine;

/// <summary>
/// Tells which of the five lanes an x position lies in.
/// </summary>
public class DetechWhereCol : MonoBehaviour
{
    private LaneRacingController laneRacingController;

    public void Init(ScenePlayController scenePlayController)
    {
        laneRacingController = scenePlayController.laneRacingController;
    }

    /// <returns>0 to 4, left to right.</returns>
    public int DetectWhereLane(float x)
    {
        return laneRacingController.GetIndexLane(x);
    }
}
