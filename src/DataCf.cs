/// <summary>
/// Fixed numbers of the play scene.
/// </summary>
public static class DataCf
{
    /// <summary>
    /// Depth the bonus scenery starts at before it closes in to the road at z 0.
    /// </summary>
    public static float ZPositionBonusBegin = 10f;
}
