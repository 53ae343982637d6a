public class VideoRewardOffer1 : DataVideoReward {
     
    /// <summary>
    /// Also needs at least two plays recorded in numberPlayWithLevelExp.
    /// </summary>
    public override bool CanShow() {
        bool numberCounter = base.CanShow();
        return numberCounter && DataController.instance.UserProfile.dataPlayer.numberPlayWithLevelExp >= 2;
    }
}
