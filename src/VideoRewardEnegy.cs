/// <summary>
/// Offered only while fuel is exactly zero, without the base class check.
/// </summary>
public class VideoRewardEnegy : DataVideoReward
{
    public override bool CanShow()
    {
        return DataController.instance.UserProfile.dataPlayer.fuel == 0;
    }
}
