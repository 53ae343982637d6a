/// <summary>
/// Needs the base check and a player level above 1, so level 2 onward.
/// </summary>
public class VideoRewardOffer2 : DataVideoReward {
    public const int LEVEL_EXP_CAN_SHOW = 1;

    public override bool CanShow() {
        return base.CanShow() && DataController.instance.UserProfile.dataPlayer.level > LEVEL_EXP_CAN_SHOW;
    }
}
