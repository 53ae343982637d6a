using UnityEngine;

/// <summary>
/// Geometry of the five lanes: lane 2 (LANE_3) is centred on x 0, the others sit one lane width
/// apart, and enemies enter on a line above the zoomed-out camera view.
/// </summary>
public class LaneRacingController : MonoBehaviour
{
    public const int NUMBER_LANE = 5;

    [SerializeField] private float widthLane = 1.4f;
    [SerializeField] private float offsetYSpawnEnemy = 2f;

    private float ySpawnEnemy;

    public void Init(ScenePlayController scenePlayController)
    {
        ySpawnEnemy = scenePlayController.cameraController.sizeCamZoomOut + offsetYSpawnEnemy;
    }

    public float GetYSpawnEnemy()
    {
        return ySpawnEnemy;
    }

    public float GetWidthLane()
    {
        return widthLane;
    }

    /// <summary>
    /// Centre of the lane on the spawn line; indices outside 0 to 4 continue the same spacing.
    /// </summary>
    public Vector3 GetPosLane(int indexLane)
    {
        return new Vector3((indexLane - NUMBER_LANE / 2) * widthLane, ySpawnEnemy, 0);
    }

    public Vector3 GetPosLane(Lane lane)
    {
        return GetPosLane((int)lane);
    }

    /// <summary>
    /// Index of the lane whose centre is nearest to x, clamped to 0 to 4.
    /// </summary>
    public int GetIndexLane(float x)
    {
        int indexLane = Mathf.RoundToInt(x / widthLane) + NUMBER_LANE / 2;
        return Mathf.Clamp(indexLane, 0, NUMBER_LANE - 1);
    }
}
