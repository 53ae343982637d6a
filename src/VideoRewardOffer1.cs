/// <summary>
/// Needs the base check plus a numberPlayWithLevelExp of at least two.
/// </summary>
public class VideoRewardOffer1 : DataVideoReward {
     
    public override bool CanShow() {
        return base.CanShow() && DataController.instance.UserProfile.dataPlayer.numberPlayWithLevelExp >= 2;
    }
}
