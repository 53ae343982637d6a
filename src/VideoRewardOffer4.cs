/// <summary>
/// Shows when the base check passes and the play count matches a timesCanShow entry, or passes the
/// last entry on a multiple of ten; with {3,5}, plays 3, 5, 10 and 20 qualify. timesCanShow must
/// not be empty.
/// </summary>
public class VideoRewardOffer4 : DataVideoReward {
    public int[] timesCanShow;

    public override bool CanShow()
    {
        if (!base.CanShow())
        {
            return false;
        }
        
        int amountPlayed = DataController.instance.UserProfile.dataPlayer.numberPlayInGame;
        for (int i = 0; i < timesCanShow.Length; i++) {
            if (amountPlayed == timesCanShow[i]) {
                return true;
            }
        }

        return amountPlayed > timesCanShow[timesCanShow.Length - 1] && amountPlayed % 10 == 0;
    }
}
