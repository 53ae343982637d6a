/// <summary>
/// Needs the base check and a player level above 15, so level 16 onward.
/// </summary>
public class VideoRewardOffer3 : DataVideoReward {
    public const int LEVEL_EXP_CAN_SHOW = 15;

    public override bool CanShow() {
        return base.CanShow() && DataController.instance.UserProfile.dataPlayer.level > LEVEL_EXP_CAN_SHOW;
    }
}
