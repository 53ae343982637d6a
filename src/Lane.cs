/// <summary>
/// LANE_1 to LANE_5 are 0 to 4, the lane indices of LaneRacingController and DetechWhereCol;
/// OUT_LEFT lies beside LANE_1.
/// </summary>
public enum Lane
{
    OUT_LEFT = -1,
    LANE_1,
    LANE_2,
    LANE_3,
    LANE_4,
    LANE_5
}
