using UnityEngine;

public class PatrolWaypoint : MonoBehaviour
{
    // Probability to stop or not on the waypoint 
    public float StopProbability = 0.5f;

    // Minimum time to stop on the waypoint
    public float StopDuration = 3f;

    // Maximum variation of the stop duration
    public float StopDurationVariation = 2f;
}
